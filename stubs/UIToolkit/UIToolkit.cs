// Replacement for the UIToolkit library's toolkits (UI, UIToolkit, UIAnimation): written from the game's calls.
// A toolkit is a scene object that owns UI elements; the toolkits take the touches from Input.touches each frame,
// before the game's scripts, and fire the element events. Tweens run on game time. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class UI
{
	// the toolkit object of that name in the scene, null if it has none
	public static UIToolkit GetToolkitWithName(string name)
	{
		foreach (GameObject g in Player.SceneObjects)
		{
			UIToolkit toolkit = g.GetComponent<UIToolkit>();
			if (g.name == name && toolkit != null) return toolkit;
		}
		return null;
	}
}

public class UIToolkit : MonoBehaviour
{
	internal readonly List<UIObject> elements = new List<UIObject>();
	static float lastTouchTime = -1;
	static UITouchableSprite touched;
	static int created;

	// the touches reach the UI before every game script
	static UIToolkit() { Player.executionOrder[typeof(UIToolkit)] = -100; }

	// a new scene's toolkits: no finger from an earlier scene is still on an element
	void Awake()
	{
		if (GetComponent<Renderer>() == null) gameObject.AddComponent<MeshRenderer>();
		touched = null;
		lastTouchTime = -1;
	}

	internal void Add(UIObject element)
	{
		element.order = ++created;
		elements.Add(element);
	}

	// every element of this toolkit, for a host that shows the screen
	public IEnumerable<UIObject> Elements { get { return elements; } }
	internal bool Touchable { get { return this && enabled && renderer.enabled && gameObject.activeInHierarchy; } }

	void Update()
	{
		if (lastTouchTime == Time.time) return;
		lastTouchTime = Time.time;
		ProcessTouch();
	}

	static void ProcessTouch()
	{
		bool down = Input.touchCount > 0 && Input.touches[0].phase != TouchPhase.Ended && Input.touches[0].phase != TouchPhase.Canceled;
		Vector2 point = Input.touchCount > 0 ? ToUISpace(Input.touches[0].position) : Vector2.zero;
		if (touched != null && (!down || Input.touches[0].phase == TouchPhase.Began))
		{
			UITouchableSprite released = touched;
			touched = null;
			released.TouchUp(Input.touchCount > 0 && released.hitTest(point));
		}
		if (!down) return;
		if (Input.touches[0].phase == TouchPhase.Began)
		{
			touched = Pick(point);
			if (touched != null) touched.TouchDown(point);
		}
		else if (touched != null && !touched.TouchMoved(point))
		{
			UITouchableSprite left = touched;
			touched = null;
			left.TouchUp(false);
		}
	}

	// the nearest (smallest z, then newest) visible, enabled element under the point; a fully transparent one is not seen
	static UITouchableSprite Pick(Vector2 point)
	{
		UITouchableSprite best = null;
		foreach (GameObject g in Player.SceneObjects.ToList())
		{
			UIToolkit toolkit = g.GetComponent<UIToolkit>();
			if (toolkit == null || !toolkit.Touchable) continue;
			foreach (UITouchableSprite e in toolkit.elements.OfType<UITouchableSprite>())
			{
				if (e.hidden || e.disabled || e.color.a <= 0 || !e.hitTest(point)) continue;
				if (best == null || e.position.z < best.position.z || e.position.z == best.position.z && e.order > best.order) best = e;
			}
		}
		return best;
	}

	// screen pixels (origin bottom left) to UI pixels (origin top left of the main camera's viewport)
	internal static Vector2 ToUISpace(Vector2 screen)
	{
		Rect r = Camera.main.rect;
		return new Vector2(screen.x - r.x * Screen.width, (r.y + r.height) * Screen.height - screen.y);
	}
}

public class UIAnimation
{
	public Action onComplete;
	internal UIObject target;
	internal string property;
	internal float duration, delay, elapsed;
	internal Func<float, float> ease;
	internal Vector3 from, to;
	internal bool started;
	internal Func<Vector3> read;
	internal Action<Vector3> write;
}

// runs the tweens of every toolkit, enabled or not
class UIAnimator : MonoBehaviour
{
	static UIAnimator instance;
	readonly List<UIAnimation> running = new List<UIAnimation>();

	internal static UIAnimation Start(UIObject target, string property, float duration, Vector3 to, Func<float, float> ease, float delay, Func<Vector3> read, Action<Vector3> write)
	{
		if (instance == null) instance = new GameObject("UI Animations").AddComponent<UIAnimator>();
		// the newest tween of a property wins; the replaced one never completes
		instance.running.RemoveAll(a => a.target == target && a.property == property);
		UIAnimation animation = new UIAnimation { target = target, property = property, duration = duration, to = to, ease = ease ?? Easing.Linear.easeInOut, delay = delay, read = read, write = write };
		instance.running.Add(animation);
		return animation;
	}

	void Update()
	{
		foreach (UIAnimation a in running.ToList())
		{
			if (!running.Contains(a)) continue;
			a.elapsed += Time.deltaTime;
			if (a.elapsed < a.delay) continue;
			if (!a.started) { a.from = a.read(); a.started = true; }
			float t = a.duration <= 0 ? 1 : Mathf.Clamp01((a.elapsed - a.delay) / a.duration);
			float e = a.ease(t);
			a.write(e == 1 ? a.to : a.from + (a.to - a.from) * e);
			if (t < 1) continue;
			running.Remove(a);
			if (a.onComplete != null) a.onComplete();
		}
	}
}
