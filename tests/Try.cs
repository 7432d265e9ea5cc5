using System;
using System.IO;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class TryEditor {
	readonly ITestOutputHelper output;
	public TryEditor(ITestOutputHelper o) { output = o; }
	[Fact] public void Try() {
		string script = Environment.GetEnvironmentVariable("TRY");
		if (script == null) return;
		Game.Start();
		MainMenuUI.SlideOutMainMenu();
		LevelEditorUI.SlideInLevelEditor(0.5f);
		Player.Step(2f);
		foreach (string raw in File.ReadAllLines(script)) {
			string[] w = raw.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			output.WriteLine("> " + raw);
			switch (w[0]) {
				case "tap": Game.Tap(float.Parse(w[1]), float.Parse(w[2]), 0.05f); break;
				case "drag": Game.Drag(float.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[4]), 0.05f); break;
				case "wait": Player.Step(float.Parse(w[1])); break;
				case "type": Player.FinishKeyboard(raw.Substring(5)); Player.Frame(); break;
				case "screen": output.WriteLine(ScreenText.Describe()); break;
				case "pick":
					var m = typeof(UIToolkit).GetMethod("Pick", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
					var picked = (UIObject)m.Invoke(null, new object[] { new Vector2(float.Parse(w[1]), float.Parse(w[2])) });
					output.WriteLine("picked " + (picked == null ? "null" : picked.GetType().Name + " " + picked.ScreenRect.x + "," + picked.ScreenRect.y + " z " + picked.position.z + " tk " + "?"));
					break;
				case "flags":
					foreach (var f in typeof(LevelEditorUI).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
						if (f.FieldType == typeof(bool) || f.FieldType == typeof(string)) output.WriteLine(f.Name + "=" + f.GetValue(f.IsStatic ? null : LevelEditorUI.instance));
					break;
			}
		}
		foreach (var e in Player.errors) output.WriteLine("ERROR " + e);
	}
}
