// Stand-in for the Unity player: the frame loop, messages, coroutines, time, screen, touch input, the
// on-screen keyboard, PlayerPrefs and the data folder (UnityEngine.Time, Screen, Application, Debug, Input,
// Touch, TouchScreenKeyboard, PlayerPrefs). Player itself is the host's side: the start and the tests step
// the loop, put fingers down, complete the keyboard and choose the data folder. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Player
	{
		/// <summary>
		/// Every frame advances real time by exactly this amount, whereas Unity's frame time varies
		/// with the device.
		/// </summary>
		public const double frameSeconds = 0.02;
		internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static int frameCount;
		static double fixedTime;
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		// the project's "Script Execution Order": lower runs first, 0 by default
		public static readonly Dictionary<Type, int> executionOrder = new Dictionary<Type, int>();
		// exceptions thrown by scripts: logged and kept, and the frame goes on, as in Unity
		public static readonly List<Exception> errors = new List<Exception>();

		// Empties the scene and the clocks, and puts PlayerPrefs and persistentDataPath under dataFolder.
		public static void NewScene(string dataFolder, int screenWidth = 960, int screenHeight = 640)
		{
			foreach (GameObject g in sceneObjects) g.destroyed = true;
			foreach (MonoBehaviour b in behaviours) b.destroyed = true;
			sceneObjects.Clear(); behaviours.Clear(); coroutines.Clear(); pendingDestroy.Clear(); errors.Clear();
			Time.clock = Time.realClock = fixedTime = 0; Time.timeScale = 1; frameCount = 0;
			Screen.width = screenWidth; Screen.height = screenHeight;
			Input.Clear();
			TouchScreenKeyboard.current = null;
			Application.dataFolder = dataFolder;
			PlayerPrefs.Load();
		}

		public static void Step(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / frameSeconds));
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Frame()
		{
			frameCount++;
			Time.realClock += frameSeconds;
			double step = frameSeconds * Time.timeScale;
			Time.clock += step;
			float dt = (float)step;
			Input.BeginFrame();
			AudioSource.Advance((float)frameSeconds);

			Time.deltaTime = Time.fixedDeltaTime;
			while (Time.timeScale > 0 && fixedTime + Time.fixedDeltaTime <= Time.clock + 1e-5)
			{
				fixedTime += Time.fixedDeltaTime;
				foreach (MonoBehaviour b in Running()) Send(b, "FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				foreach (Coroutine c in coroutines.Where(c => c.waitsForFixedUpdate).ToList()) Resume(c);
			}
			Time.deltaTime = dt;

			// Start is sent after this frame's FixedUpdate steps, so a new behaviour can get
			// FixedUpdate before Start, whereas Unity runs Start ahead of the first FixedUpdate.
			foreach (MonoBehaviour b in Running().Where(b => !b.started).ToList())
			{
				b.started = true;
				Send(b, "Start");
			}
			foreach (MonoBehaviour b in Running()) Send(b, "Update");
			foreach (Coroutine c in coroutines.Where(c => !c.waitsForFixedUpdate && c.startFrame < frameCount && Time.time >= c.resumeAt - 1e-4f).ToList())
				Resume(c);
			foreach (MonoBehaviour b in Running()) Send(b, "LateUpdate");
			DestroyPending();
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			foreach (MonoBehaviour b in behaviours.OrderBy(Order).ToList())
				if (!b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy) yield return b;
		}
		static int Order(MonoBehaviour b)
		{
			for (Type t = b.GetType(); t != null; t = t.BaseType)
			{
				int o;
				if (executionOrder.TryGetValue(t, out o)) return o;
			}
			return 0;
		}

		internal static void Register(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && c.gameObject.inScene) behaviours.Add(b);
		}

		internal static void Awake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.awoken || b.destroyed) return;
			b.awoken = true;
			Send(b, "Awake");
		}
		internal static void AwakeHierarchy(GameObject g)
		{
			if (!g.inScene) return;
			foreach (Component c in g.components.ToList()) Awake(c);
			foreach (Transform child in g.transform.children.ToList())
				if (child.gameObject.activeSelf) AwakeHierarchy(child.gameObject);
		}

		// calls a message method of any visibility, once, on the most derived type that declares it
		internal static void Send(MonoBehaviour b, string message, object argument = null)
		{
			Type type = b.GetType();
			string key = type.FullName + ":" + message;
			MethodInfo method;
			if (!messages.TryGetValue(key, out method))
			{
				for (Type t = type; t != typeof(MonoBehaviour) && method == null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == message && m.GetParameters().Length == (argument == null ? 0 : 1));
				messages[key] = method;
			}
			if (method == null) return;
			try { method.Invoke(b, argument == null ? null : new object[] { argument }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		internal static void Resume(Coroutine c)
		{
			bool more = false;
			if (!c.stopped && !c.owner.destroyed)
			{
				try { more = c.routine.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); }
			}
			if (!more || c.stopped || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
			{
				coroutines.Remove(c);
				return;
			}
			object yielded = c.routine.Current;
			c.waitsForFixedUpdate = yielded is WaitForFixedUpdate;
			// Only WaitForSeconds and WaitForFixedUpdate get their own handling here. Any other
			// yielded value, such as a nested coroutine or WaitForEndOfFrame, resumes in the next
			// frame's Update phase, where Unity would wait for that coroutine to finish or for the
			// end of the frame.
			c.resumeAt = Time.time + (yielded is WaitForSeconds ? ((WaitForSeconds)yielded).seconds : 0);
			c.startFrame = frameCount;
			if (!coroutines.Contains(c)) coroutines.Add(c);
		}

		// the coroutines of behaviours whose objects are no longer active
		internal static void StopInactiveCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList())
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.stopped = true; coroutines.Remove(c); }
		}

		static void DestroyPending()
		{
			// No OnDisable or OnDestroy is sent to the behaviours removed here, unlike Unity.
			foreach (Object o in pendingDestroy.ToList())
			{
				if (o.destroyed) continue;
				GameObject g = o as GameObject;
				if (g != null)
				{
					g.transform.SetParentRaw(null);
					DestroyHierarchy(g);
				}
				else
				{
					Component c = (Component)o;
					c.gameObject.components.Remove(c);
					c.destroyed = true;
				}
			}
			pendingDestroy.Clear();
			behaviours.RemoveAll(b => b.destroyed);
			coroutines.RemoveAll(c => c.owner.destroyed);
		}
		static void DestroyHierarchy(GameObject g)
		{
			g.destroyed = true;
			sceneObjects.Remove(g);
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform child in g.transform.children) DestroyHierarchy(child.gameObject);
		}

		// ---- the host's touchscreen (pixels, origin at the bottom left, as Unity's touches)
		public static void FingerDown(int finger, Vector2 position) { Input.Down(finger, position); }
		public static void FingerMove(int finger, Vector2 position) { Input.Move(finger, position); }
		public static void FingerUp(int finger) { Input.Up(finger); }

		// ---- the on-screen keyboard
		public static bool KeyboardOpen { get { return TouchScreenKeyboard.current != null && !TouchScreenKeyboard.current.done; } }
		public static void FinishKeyboard(string text)
		{
			TouchScreenKeyboard.current.text = text;
			TouchScreenKeyboard.current.done = true;
		}

		// every live scene object, for a host that shows the screen
		public static IEnumerable<GameObject> SceneObjects { get { return sceneObjects.Where(g => g.inScene); } }
	}

	public static class Time
	{
		// kept exact in double, as a float sum of frame steps drifts, and handed out as float
		internal static double clock, realClock;
		public static float time { get { return (float)clock; } }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; internal set; } = 0.02f;
		public static float realtimeSinceStartup { get { return (float)realClock; } }
		public static float timeScale { get; set; } = 1;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 960;
		public static int height { get; internal set; } = 640;
		/// <summary>
		/// The value is only stored and has no effect here, while in Unity it controls whether the
		/// screen dims.
		/// </summary>
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Application
	{
		internal static string dataFolder = Path.Combine(Path.GetTempPath(), "lastlink");
		public static bool isPlaying { get { return true; } }
		// holds only the saved levels
		public static string persistentDataPath
		{
			get { string p = Path.Combine(dataFolder, "levels"); Directory.CreateDirectory(p); return p; }
		}
	}

	public static class Debug
	{
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception e)
		{
			Player.errors.Add(e);
			Console.Error.WriteLine("Exception: " + e);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		class Finger { public int id; public Vector2 position, shown; public bool down, began, up; }
		static readonly List<Finger> fingers = new List<Finger>();
		static Touch[] current = new Touch[0];

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }

		internal static void Clear() { fingers.Clear(); current = new Touch[0]; }
		internal static void Down(int id, Vector2 p)
		{
			fingers.RemoveAll(f => f.id == id);
			fingers.Add(new Finger { id = id, position = p, shown = p, down = true, began = true });
		}
		internal static void Move(int id, Vector2 p) { foreach (Finger f in fingers.Where(f => f.id == id)) f.position = p; }
		internal static void Up(int id) { foreach (Finger f in fingers.Where(f => f.id == id)) f.up = true; }

		// a finger that went down shows Began for one frame, then Moved or Stationary, and Ended for one frame
		internal static void BeginFrame()
		{
			fingers.RemoveAll(f => !f.down);
			var list = new List<Touch>();
			foreach (Finger f in fingers.OrderBy(f => f.id))
			{
				TouchPhase phase;
				if (f.began) { phase = TouchPhase.Began; f.began = false; }
				else if (f.up) { phase = TouchPhase.Ended; f.down = false; }
				else phase = f.position == f.shown ? TouchPhase.Stationary : TouchPhase.Moved;
				f.shown = f.position;
				list.Add(new Touch { position = f.position, phase = phase });
			}
			current = list.ToArray();
		}
	}

	public enum TouchScreenKeyboardType { NamePhonePad }

	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard current;
		public string text { get; set; }
		public bool done { get; internal set; }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline)
		{
			// The keyboard type, autocorrection and multiline arguments are ignored, and nothing
			// appears on screen; input ends only when the host calls Player.FinishKeyboard, which
			// sets done.
			current = new TouchScreenKeyboard { text = text };
			return current;
		}
	}

	// kept in a file under the data folder, written on every Set
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();
		static string FilePath { get { return Path.Combine(Application.dataFolder, "playerprefs.json"); } }

		internal static void Load()
		{
			values = File.Exists(FilePath)
				? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
				: new Dictionary<string, JsonElement>();
		}
		/// <summary>
		/// Each Set rewrites the whole file at once, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save is called or the application quits normally.
		/// </summary>
		static void Set(string key, object value)
		{
			values[key] = JsonSerializer.SerializeToElement(value);
			Directory.CreateDirectory(Application.dataFolder);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}

		public static int GetInt(string key, int defaultValue)
		{
			JsonElement v;
			return values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
		}
		public static void SetInt(string key, int value) { Set(key, value); }
		public static string GetString(string key, string defaultValue)
		{
			JsonElement v;
			return values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		}
		public static void SetString(string key, string value) { Set(key, value); }
	}
}
