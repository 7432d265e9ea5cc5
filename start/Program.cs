// The start: builds the main scene, then reads the player's commands, one a line, and runs the frame loop
// between them. Screen pixels have their origin at the top left.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		string data = Environment.GetEnvironmentVariable("LASTLINK_DATA");
		// With no LASTLINK_DATA set, the data folder is .lastlink in the user's home folder.
		if (string.IsNullOrEmpty(data)) data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".lastlink");
		MainScene.Build(data);
		// Advances the scene 0.1 seconds before the first command is read.
		Player.Step(0.1f);

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Empty words are dropped, so "  tap 10  20" gives tap, 10, 20.
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try
			{
				if (words[0] == "quit") return;
				Run(words[0], words.Skip(1).ToArray(), line.Trim());
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				// A bad number or a missing argument prints the usage and the loop goes on; other
				// exceptions are not caught here.
				Console.WriteLine("? tap X Y | down X Y [X2 Y2] | move X Y [X2 Y2] | up | type TEXT | wait S | screen | quit");
			}
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// top-left pixels to Unity's bottom-left ones
	static Vector2 Pixel(string x, string y) { return new Vector2(Number(x), Screen.height - Number(y)); }

	static void Fingers(string[] args, bool down)
	{
		// At most two fingers, one per pair of numbers, with an odd trailing number ignored: "down
		// 10 20 30 40" puts finger 0 at (10, 20) and finger 1 at (30, 40).
		for (int i = 0; i + 1 < args.Length && i < 4; i += 2)
		{
			if (down) Player.FingerDown(i / 2, Pixel(args[i], args[i + 1]));
			else Player.FingerMove(i / 2, Pixel(args[i], args[i + 1]));
		}
		Player.Frame();
	}

	static void Run(string command, string[] args, string line)
	{
		switch (command)
		{
			// Press and release happen in separate frames.
			case "tap":
				Player.FingerDown(0, Pixel(args[0], args[1]));
				Player.Frame();
				Player.FingerUp(0);
				Player.Frame();
				break;
			case "down": Fingers(args, true); break;
			case "move": Fingers(args, false); break;
			case "up":
				Player.FingerUp(0);
				Player.FingerUp(1);
				Player.Frame();
				break;
			case "type":
				if (!Player.KeyboardOpen) { Console.WriteLine("no keyboard is open"); break; }
				// Cutting the four letters of the command from the trimmed line keeps the text's
				// inner spaces.
				Player.FinishKeyboard(line.Substring(4).Trim());
				Player.Frame();
				break;
			case "wait": Player.Step(Number(args[0])); break;
			case "screen": Console.Write(ScreenText.Describe()); break;
			// Reaches the usage message in Main.
			default: throw new FormatException();
		}
	}
}
