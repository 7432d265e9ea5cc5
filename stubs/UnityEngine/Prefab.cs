// Stand-in for Unity's prefab and material assets: reads the plain XML files of the Resources folder.
//   <GameObject name tag layer active position eulerAngles localScale> components and child GameObjects </GameObject>
// A component element names an engine or game type; its attributes set public fields or properties (numbers, bools,
// strings, enums, vectors and colours as comma lists, assets by Resources name, components by path from the root);
// a child element named after an array field lists its [Serializable] items. Not Unity's code.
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

		internal static GameObject Read(string file)
		{
			var references = new List<Action<GameObject>>();
			bool wasBuilding = Player.buildingAsset;
			Player.buildingAsset = true;
			try
			{
				GameObject root = Build(XElement.Load(file), null, references);
				foreach (var resolve in references) resolve(root);
				return root;
			}
			finally { Player.buildingAsset = wasBuilding; }
		}

		internal static Material ReadMaterial(string file)
		{
			Material m = new Material();
			Set(m, XElement.Load(file), null);
			return m;
		}

		static GameObject Build(XElement e, Transform parent, List<Action<GameObject>> references)
		{
			GameObject go = new GameObject((string)e.Attribute("name") ?? "GameObject", true);
			go.transform.SetParentRaw(parent);
			foreach (XAttribute a in e.Attributes())
			{
				switch (a.Name.LocalName)
				{
					case "tag": go.tag = a.Value; break;
					case "layer": go.layer = LayerMask.NameToLayer(a.Value); break;
					case "active": go.SetActiveRaw(bool.Parse(a.Value)); break;
					case "position": go.transform.localPosition = (Vector3)Parse(a.Value, typeof(Vector3)); break;
					case "eulerAngles": go.transform.eulerAngles = (Vector3)Parse(a.Value, typeof(Vector3)); break;
					case "localScale": go.transform.localScale = (Vector3)Parse(a.Value, typeof(Vector3)); break;
				}
			}
			foreach (XElement child in e.Elements())
			{
				if (child.Name.LocalName == "GameObject") { Build(child, go.transform, references); continue; }
				Component c = (Component)Activator.CreateInstance(TypeNamed(child.Name.LocalName), true);
				go.Attach(c);
				Set(c, child, references);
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

		static void Set(object target, XElement e, List<Action<GameObject>> references)
		{
			Type type = target.GetType();
			foreach (XAttribute a in e.Attributes())
			{
				MemberInfo member = (MemberInfo)type.GetField(a.Name.LocalName) ?? type.GetProperty(a.Name.LocalName);
				if (member == null) throw new InvalidOperationException(type.Name + " has no field " + a.Name.LocalName);
				Type valueType = member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
				string text = a.Value;
				if (typeof(Component).IsAssignableFrom(valueType))
					references.Add(root => Assign(target, member, text == "." ? root.GetComponentOfType(valueType) : root.transform.Find(text).gameObject.GetComponentOfType(valueType)));
				else
					Assign(target, member, Parse(text, valueType));
			}
			foreach (XElement list in e.Elements())
			{
				FieldInfo f = type.GetField(list.Name.LocalName);
				Type item = f.FieldType.GetElementType();
				Array items = Array.CreateInstance(item, list.Elements().Count());
				int i = 0;
				foreach (XElement x in list.Elements())
				{
					object o = Activator.CreateInstance(item, true);
					Set(o, x, references);
					items.SetValue(o, i++);
				}
				f.SetValue(target, items);
			}
		}

		static void Assign(object target, MemberInfo member, object value)
		{
			if (member is FieldInfo) ((FieldInfo)member).SetValue(target, value);
			else ((PropertyInfo)member).SetValue(target, value);
		}

		static float[] Numbers(string s) { return s.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray(); }

		static object Parse(string s, Type t)
		{
			if (t == typeof(string)) return s;
			if (t == typeof(bool)) return bool.Parse(s);
			if (t == typeof(int)) return int.Parse(s, CultureInfo.InvariantCulture);
			if (t == typeof(float)) return float.Parse(s, CultureInfo.InvariantCulture);
			if (t.IsEnum) return Enum.Parse(t, s);
			float[] n;
			if (t == typeof(Vector2)) { n = Numbers(s); return new Vector2(n[0], n[1]); }
			if (t == typeof(Vector3)) { n = Numbers(s); return new Vector3(n[0], n[1], n[2]); }
			if (t == typeof(Color)) { n = Numbers(s); return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1); }
			if (typeof(Object).IsAssignableFrom(t)) return Resources.Load(s, t);
			throw new InvalidOperationException("prefab value of an unknown type: " + t.Name);
		}
	}
}
