using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// every test drives the one engine stand-in, so they run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The start's scene on a fresh data folder, and a player's fingers in screen pixels (origin top left), as the start takes them
public static class Game
{
	public static string NewData()
	{
		string folder = Path.Combine(Path.GetTempPath(), "lastlink-tests", Path.GetRandomFileName());
		Player.NewScene(folder);
		return folder;
	}

	// the start, on a fresh data folder or an earlier one; the main menu has slid in
	public static string Start(string folder = null)
	{
		folder = folder ?? Path.Combine(Path.GetTempPath(), "lastlink-tests", Path.GetRandomFileName());
		MainScene.Build(folder);
		Player.Step(6f);
		return folder;
	}

	/// <summary>
	/// Flips y, so callers give pixels from the top left and input gets them from the bottom left;
	/// y = 0 becomes Screen.height.
	/// </summary>
	static Vector2 Pixel(float x, float y) { return new Vector2(x, UnityEngine.Screen.height - y); }

	public static void Tap(float x, float y, float wait = 1f, System.Action whileDown = null)
	{
		Player.FingerDown(0, Pixel(x, y));
		// The press gets a frame of its own before anything else happens, and whileDown runs while
		// the finger is still held.
		Player.Frame();
		if (whileDown != null) whileDown();
		Player.FingerUp(0);
		Player.Frame();
		Player.Step(wait);
	}

	public static void Drag(float x1, float y1, float x2, float y2, float wait = 0.5f)
	{
		Player.FingerDown(0, Pixel(x1, y1));
		Player.Frame();
		// Ten even moves, one frame each, ending exactly on (x2, y2); from 690 to 596 each step is
		// 9.4 pixels.
		for (int i = 1; i <= 10; i++)
		{
			Player.FingerMove(0, Pixel(x1 + (x2 - x1) * i / 10, y1 + (y2 - y1) * i / 10));
			Player.Frame();
		}
		Player.FingerUp(0);
		Player.Frame();
		Player.Step(wait);
	}

	// a world position's screen pixel, as the start's screen prints it
	public static Vector2 PixelOf(float x, float z) { return ScreenText.WorldToScreen(new Vector3(x, 0, z)); }
	public static void TapWorld(float x, float z, float wait = 1f) { Vector2 p = PixelOf(x, z); Tap(p.x, p.y, wait); }
	public static void DragWorld(float x1, float z1, float x2, float z2, float wait = 0.5f)
	{
		Vector2 a = PixelOf(x1, z1), b = PixelOf(x2, z2);
		Drag(a.x, a.y, b.x, b.y, wait);
	}

	// taps the middle of the text shown on screen, as a player reads and taps it
	public static void TapText(string text, float wait = 1f, System.Action whileDown = null)
	{
		// The quotes make this match the whole text, so "1-1" does not match "Level 1-1". The last
		// matching line is the one tapped.
		string line = ScreenText.UILines().Last(l => l.Contains("\"" + text + "\""));
		var match = System.Text.RegularExpressions.Regex.Match(line, @"at (-?[0-9]+),(-?[0-9]+) size ([0-9]+)x([0-9]+)");
		// x, y, width and height of the element; a match at 100,40 size 80x20 is tapped at 140,50.
		float[] n = Enumerable.Range(1, 4).Select(i => float.Parse(match.Groups[i].Value)).ToArray();
		Tap(n[0] + n[2] / 2, n[1] + n[3] / 2, wait, whileDown);
	}

	public static bool Shows(string text) { return ScreenText.UILines().Any(l => l.Contains("\"" + text + "\"")); }

	public static void NoErrors() { Assert.Empty(Player.errors); }
}
