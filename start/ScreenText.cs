// What the screen shows, as text: the visible UI elements and the active tagged world objects, in screen pixels
// (origin at the top left).
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public static class ScreenText
{
	public static string Describe()
	{
		StringBuilder text = new StringBuilder();
		foreach (string line in UILines()) text.AppendLine(line);
		foreach (string line in WorldLines()) text.AppendLine(line);
		return text.ToString();
	}

	// the viewport's top left corner on the screen
	static Vector2 ViewportCorner()
	{
		Rect r = Camera.main.rect;
		// Rect y counts from the bottom; the top edge in top-left pixels is (1 - y - height) times
		// the screen height, so a full viewport gives (0, 0).
		return new Vector2(r.x * Screen.width, (1 - r.y - r.height) * Screen.height);
	}

	public static IEnumerable<string> UILines()
	{
		Vector2 corner = ViewportCorner();
		// back to front: the nearer (smaller z) later
		var shown = Player.SceneObjects.Select(g => g.GetComponent<UIToolkit>()).Where(t => t != null && t.renderer.enabled)
			.SelectMany(t => t.Elements).Where(e => !e.hidden && e.color.a > 0.01f).OrderByDescending(e => e.position.z);
		// Elements come from enabled toolkits only, skip hidden or nearly transparent ones, and
		// are listed from the farthest to the nearest.
		foreach (UIObject e in shown)
		{
			Rect r = e.ScreenRect;
			float left = r.x + corner.x, top = r.y + corner.y;
			// Only elements wholly off screen are skipped; partly visible ones are listed.
			if (left >= Screen.width || top >= Screen.height || left + r.width <= 0 || top + r.height <= 0) continue;
			UITextInstance text = e as UITextInstance;
			// Text is quoted with newlines escaped; any other element is taken as a sprite and
			// shows its current image, the highlighted one while pressed.
			string content = text != null ? "\"" + text.text.Replace("\n", "\\n") + "\"" : ((UISprite)e).ShownImage;
			UISlice9 slice = e as UISlice9;
			Color c = slice != null ? slice.CenterColor : e.color;
			// A nine-slice reports its centre colour; the colour is left out when the channels add
			// up to more than 2.9, i.e. nearly white.
			string tint = c.r + c.g + c.b > 2.9f ? "" : string.Format(" color {0:0.#},{1:0.#},{2:0.#}", c.r, c.g, c.b);
			yield return string.Format("ui {0} {1} at {2:0},{3:0} size {4:0}x{5:0}{6}", e.GetType().Name, content, left, top, r.width, r.height, tint);
		}
	}

	public static IEnumerable<string> WorldLines()
	{
		// Tagged, active objects only, without the camera; the position is given as world x and z.
		foreach (GameObject g in Player.SceneObjects.Where(g => g.activeInHierarchy && g.tag != "Untagged" && g.tag != "MainCamera"))
		{
			Vector2 pixel = WorldToScreen(g.transform.position);
			yield return string.Format("world {0} at {1:0.#},{2:0.#} pixel {3:0},{4:0}", g.tag, g.transform.position.x, g.transform.position.z, pixel.x, pixel.y);
		}
		// floating texts and the charge nodes' numbers
		foreach (TextMesh t in Player.SceneObjects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<TextMesh>()).Where(t => t != null && t.text != ""))
		{
			// Text whose material has faded out is not listed.
			if (t.renderer != null && t.renderer.material.color.a <= 0.01f) continue;
			Vector2 pixel = WorldToScreen(t.transform.position);
			yield return string.Format("world text \"{0}\" pixel {1:0},{2:0}", t.text, pixel.x, pixel.y);
		}
	}

	// the inverse of TouchManager.GetTouchPositionConvertedToWorldSpace, top-left pixels
	public static Vector2 WorldToScreen(Vector3 world)
	{
		Vector2 disposition = CameraScript.GetCameraDisposition();
		float zoom = CameraScript.GetCameraZoomRatio();
		// The camera shows 150 by 100 world units at zoom 1, so the offset becomes a fraction of
		// the view; with no bezel, zoom 1 and the camera at (0, 0), world x 75 maps to 480 on a
		// 960-pixel screen.
		float x = (world.x - disposition.x) / (150f * zoom);
		float y = (world.z - disposition.y) / (100f * zoom);
		x = (x * (1f - CameraScript.widthBezzel * 2f) + CameraScript.widthBezzel) * Screen.width;
		y = (y * (1f - CameraScript.heightBezzel * 2f) + CameraScript.heightBezzel) * Screen.height;
		// Flipped so pixels count from the top.
		return new Vector2(x, Screen.height - y);
	}
}
