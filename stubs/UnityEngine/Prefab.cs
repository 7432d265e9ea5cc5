// Stand-in for Unity's prefab and material assets: reads the plain XML files of the Resources folder.
//   <GameObject name tag layer position eulerAngles localScale> components and child GameObjects </GameObject>
// A component element names an engine or game type; its attributes set public fields or properties (numbers, bools,
// strings, enums, vectors and colours as comma lists, assets by Resources name). Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace UnityEngine
{
	static class Prefab
	{
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal static GameObject Read(string file) { return Build(XElement.Load(file), null); }

		internal static Material ReadMaterial(string file)
		{
			Material m = new Material();
			Set(m, XElement.Load(file));
			return m;
		}

		static GameObject Build(XElement e, Transform parent)
		{
			GameObject go = new GameObject((string)e.Attribute("name") ?? "GameObject", true);
			go.transform.SetParentRaw(parent);
			foreach (XAttribute a in e.Attributes())
			{
				switch (a.Name.LocalName)
				{
					case "tag": go.tag = a.Value; break;
					case "layer": go.layer = LayerMask.NameToLayer(a.Value); break;
					case "position": go.transform.localPosition = (Vector3)Parse(a.Value, typeof(Vector3)); break;
					case "eulerAngles": go.transform.eulerAngles = (Vector3)Parse(a.Value, typeof(Vector3)); break;
					case "localScale": go.transform.localScale = (Vector3)Parse(a.Value, typeof(Vector3)); break;
				}
			}
			foreach (XElement child in e.Elements())
			{
				if (child.Name.LocalName == "GameObject") { Build(child, go.transform); continue; }
				// Components are made by reflection here, and a non-public parameterless
				// constructor is allowed; they are then attached with Attach. Unity makes
				// components only through AddComponent and does not support creating them with
				// new.
				Component c = (Component)Activator.CreateInstance(TypeNamed(child.Name.LocalName), true);
				go.Attach(c);
				Set(c, child);
			}
			return go;
		}

		static Type TypeNamed(string name)
		{
			Type t;
			if (!types.TryGetValue(name, out t))
			{
				t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException x) { return x.Types.Where(y => y != null); } })
					.FirstOrDefault(y => y.Name == name && typeof(Component).IsAssignableFrom(y) && !y.IsAbstract);
				if (t == null) throw new InvalidOperationException("prefab names an unknown type: " + name);
				types[name] = t;
			}
			return t;
		}

		// public fields or properties of the attributes' names
		static void Set(object target, XElement e)
		{
			Type type = target.GetType();
			foreach (XAttribute a in e.Attributes())
			{
				FieldInfo field = type.GetField(a.Name.LocalName);
				PropertyInfo property = type.GetProperty(a.Name.LocalName);
				if (field != null) field.SetValue(target, Parse(a.Value, field.FieldType));
				else if (property != null) property.SetValue(target, Parse(a.Value, property.PropertyType));
				else throw new InvalidOperationException(type.Name + " has no field " + a.Name.LocalName);
			}
		}

		static float[] Numbers(string s) { return s.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray(); }

		static object Parse(string s, Type t)
		{
			if (t == typeof(string)) return s;
			if (t == typeof(bool)) return bool.Parse(s);
			if (t == typeof(int)) return int.Parse(s, CultureInfo.InvariantCulture);
			if (t == typeof(float)) return float.Parse(s, CultureInfo.InvariantCulture);
			if (t.IsEnum) return Enum.Parse(t, s);
			if (typeof(Object).IsAssignableFrom(t)) return Resources.Load(s, t);
			float[] n = Numbers(s);
			if (t == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
			if (t == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
			throw new InvalidOperationException("prefab value of an unknown type: " + t.Name);
		}
	}
}
