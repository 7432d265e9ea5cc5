// Replacement for the easing functions and the MiniJSON helper that shipped with the UIToolkit library:
// written from their callers (each maps t in [0,1] to the eased progress). Not the library's code.
using System;
using System.Collections;
using System.Text.Json;

namespace Easing
{
	public static class Linear
	{
		public static float easeInOut(float t) { return t; }
	}

	public static class Exponential
	{
		public static float easeIn(float t) { return t <= 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1)); }
		public static float easeOut(float t) { return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t); }
		public static float easeInOut(float t) { return t < 0.5f ? easeIn(t * 2) / 2 : 0.5f + easeOut(t * 2 - 1) / 2; }
	}

	public static class Sinusoidal
	{
		public static float easeIn(float t) { return 1 - (float)Math.Cos(t * Math.PI / 2); }
		public static float easeOut(float t) { return (float)Math.Sin(t * Math.PI / 2); }
	}

	// up and back down: 0 -> 1 -> 0
	public static class SemiCircle
	{
		public static float easeInOut(float t) { return (float)Math.Sqrt(Math.Max(0, 1 - (2 * t - 1) * (2 * t - 1))); }
	}
}

public static class MiniJsonExtensions
{
	// JSON objects as Hashtables, arrays as ArrayLists, numbers as doubles
	public static Hashtable hashtableFromJson(this string json)
	{
		using (JsonDocument document = JsonDocument.Parse(json))
			return (Hashtable)Convert(document.RootElement);
	}

	static object Convert(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = Convert(p.Value);
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
				return list;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}
}
