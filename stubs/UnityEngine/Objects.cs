// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour): hierarchy, components, active flags, Instantiate/Destroy and coroutines. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		// destroyed objects compare equal to null, as in Unity
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject;
			if (go != null) return Cloner.Clone(go);
			Component c = (Component)original;
			GameObject clone = Cloner.Clone(c.gameObject);
			return clone.components[c.gameObject.components.IndexOf(c)];
		}

		// takes effect at the end of the frame
		public static void Destroy(Object obj)
		{
			if (!IsNull(obj)) Player.pendingDestroy.Add(obj);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public int layer;
		bool active = true;
		// a template loaded by Resources: never in the scene
		internal bool isAsset;
		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (!isAsset) Player.sceneObjects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		internal bool inScene { get { return !isAsset && !destroyed; } }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) Player.AwakeHierarchy(this);
			if (was && !activeInHierarchy) Player.StopInactiveCoroutines();
		}

		internal void SetActiveRaw(bool value) { active = value; }

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed) return (T)c;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (inScene && activeInHierarchy) Player.Awake(c);
			return c;
		}
		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			Player.Register(c);
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		// active scene objects only, as Unity
		public static GameObject Find(string name)
		{
			// The whole name is compared, so a name containing '/' matches only an object
			// literally named that way. Unity reads such a name as a path down the hierarchy.
			return Player.sceneObjects.FirstOrDefault(g => g.inScene && g.name == name && g.activeInHierarchy);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// Any tag string gives an array, possibly empty. Unity throws for a tag that is not
			// defined in the project.
			return Player.sceneObjects.Where(g => g.inScene && g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		// the engine-side copy made by Instantiate; MonoBehaviours are copied field by field instead
		internal virtual Component CloneComponent() { return (Component)MemberwiseClone(); }
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Vector3 localEuler;
		public Vector3 localScale = Vector3.one;

		internal Quaternion localRotation { get { return Quaternion.Euler(localEuler); } }
		internal Quaternion rotation { get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; } }
		bool ParentUnrotated { get { return parentTransform == null || Math.Abs(parentTransform.rotation.w) > 0.999999f; } }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPos); }
			set
			{
				if (parentTransform == null) { localPos = value; return; }
				Vector3 s = parentTransform.lossyScale;
				Vector3 p = parentTransform.rotation.inverse * (value - parentTransform.position);
				localPos = new Vector3(Div(p.x, s.x), Div(p.y, s.y), Div(p.z, s.z));
			}
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		// degrees in [0,360)
		public Vector3 eulerAngles
		{
			get
			{
				// The stored angles come back only wrapped to [0,360), so x set to 100 reads back
				// as 100. Unity reads them from the rotation and would give (80, 180, 180).
				if (ParentUnrotated) return new Vector3(Wrap(localEuler.x), Wrap(localEuler.y), Wrap(localEuler.z));
				return rotation.eulerAngles;
			}
			set { localEuler = ParentUnrotated ? value : (parentTransform.rotation.inverse * Quaternion.Euler(value)).eulerAngles; }
		}
		static float Wrap(float a) { a %= 360f; return a < 0 ? a + 360f : a; }
		public Vector3 right { get { return rotation * Vector3.right; } }

		// local space
		public void Rotate(float x, float y, float z)
		{
			if (x == 0 && z == 0 && localEuler.x == 0 && localEuler.z == 0) localEuler.y += y;
			else localEuler = (localRotation * Quaternion.Euler(new Vector3(x, y, z))).eulerAngles;
		}

		// keeps the world position, as Unity's parent setter
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position, scale = lossyScale;
				Vector3 euler = eulerAngles;
				SetParentRaw(value);
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				position = world;
				eulerAngles = euler;
			}
		}
		internal void SetParentRaw(Transform p)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
		}
		internal void CopyLocal(Transform from)
		{
			localPos = from.localPos;
			localEuler = from.localEuler;
			localScale = from.localScale;
		}

		// "a/b": one direct child per segment, inactive ones included
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part && !c.destroyed);
				if (t == null) return null;
			}
			return t;
		}
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field, so setting it calls no OnEnable or OnDisable. Unity calls them
		/// for a MonoBehaviour on an active object.
		/// </summary>
		public bool enabled = true;
	}

	public class YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool waitsForFixedUpdate, stopped;
		internal float resumeAt;
		internal int startFrame;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		// the coroutine belongs to this behaviour: it stops when its object is deactivated or destroyed
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Player.Resume(c);
			return c;
		}
	}

	// Instantiate: the hierarchy deep-cloned, engine components copied, MonoBehaviours new with their serialized
	// (public) fields copied, references inside the hierarchy pointed at the clones; then every Awake.
	static class Cloner
	{
		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			GameObject clone = Copy(original, null, map, original.name + "(Clone)");
			foreach (var pair in map)
				if (pair.Key is MonoBehaviour) CopyFields(pair.Key, pair.Value, map);
			if (clone.activeInHierarchy) Player.AwakeHierarchy(clone);
			return clone;
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map, string name)
		{
			GameObject go = new GameObject(name, false);
			go.tag = source.tag;
			go.layer = source.layer;
			go.SetActiveRaw(source.activeSelf);
			map[source] = go;
			go.transform.CopyLocal(source.transform);
			go.transform.SetParentRaw(parent);
			map[source.transform] = go.transform;
			foreach (Component c in source.components.Skip(1))
			{
				if (c.destroyed) continue;
				Component copy = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType(), true) : c.CloneComponent();
				copy.destroyed = false;
				if (c is MonoBehaviour) ((Behaviour)copy).enabled = ((Behaviour)c).enabled;
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, go.transform, map, child.gameObject.name);
			return go;
		}

		static bool IsSerialized(FieldInfo f)
		{
			// Only public fields are copied. Unity also copies private fields marked
			// SerializeField and skips public fields marked NonSerialized, which this stub copies.
			return f.IsPublic && !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !typeof(Delegate).IsAssignableFrom(f.FieldType)
				&& !(f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() != typeof(List<>));
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if (IsSerialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			Object o = v as Object;
			if (o != null) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || t.IsValueType || v is string) return v;
			if (v is Array)
			{
				Array a = (Array)v, copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (v is IList)
			{
				IList l = (IList)v, copy = (IList)Activator.CreateInstance(t);
				foreach (object e in l) copy.Add(CopyValue(e, map));
				return copy;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false))
			{
				object copy = Activator.CreateInstance(t, true);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public))
					f.SetValue(copy, CopyValue(f.GetValue(v), map));
				return copy;
			}
			// An instance of a class without Serializable is returned as is, so the clone shares
			// it with the original. Unity does not serialize such a field, which leaves the clone
			// its own initial value.
			return v;
		}
	}
}
