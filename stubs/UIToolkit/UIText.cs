// Replacement for the UIToolkit library's text (UIText, UITextInstance and their enums): written from the game's
// calls. There is no font file: every glyph is 16 x 32 pixels at scale 1, so sizes are linear in the scale.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public enum UITextAlignMode { Left, Center }
public enum UITextLineWrapMode { None, MinimumLength }

public class UIText
{
	internal const float GLYPH_WIDTH = 16, LINE_HEIGHT = 32;
	readonly UIToolkit toolkit;
	public UITextAlignMode alignMode;
	public UITextLineWrapMode wrapMode;
	public float lineWrapWidth;

	public UIText(UIToolkit toolkit, string fontName, string fontImageName) { this.toolkit = toolkit; }

	public Vector2 sizeForText(string text) { return sizeForText(text, 1f); }
	public Vector2 sizeForText(string text, float scale) { return Measure(Lines(text, scale, wrapMode, lineWrapWidth), scale); }

	internal static Vector2 Measure(List<string> lines, float scale)
	{
		return new Vector2(lines.Max(l => l.Length) * GLYPH_WIDTH * scale, lines.Count * LINE_HEIGHT * scale);
	}

	// the lines as laid out: split at '\n', and word-wrapped at the rendered wrap width
	internal static List<string> Lines(string text, float scale, UITextLineWrapMode mode, float wrapWidth)
	{
		var lines = new List<string>();
		foreach (string paragraph in (text ?? "").Split('\n'))
		{
			if (mode == UITextLineWrapMode.None || wrapWidth <= 0) { lines.Add(paragraph); continue; }
			string line = "";
			foreach (string word in paragraph.Split(' '))
			{
				string longer = line.Length == 0 ? word : line + " " + word;
				if (line.Length > 0 && longer.Length * GLYPH_WIDTH * scale > wrapWidth) { lines.Add(line); line = word; }
				else line = longer;
			}
			lines.Add(line);
		}
		return lines;
	}

	public UITextInstance addTextInstance(string text, float xPos, float yPos, float scale)
	{
		UITextInstance instance = new UITextInstance(toolkit, alignMode, wrapMode, lineWrapWidth, scale);
		instance.localPosition = new Vector3(xPos, -yPos, 1);
		instance.text = text;
		return instance;
	}

	// the longest beginning of the text that fits the width at that scale
	public string CutTextAtWidth(string text, float maxWidth, float scale)
	{
		int length = Math.Min(text.Length, (int)Math.Floor(maxWidth / (GLYPH_WIDTH * scale)));
		return text.Substring(0, Math.Max(0, length));
	}

	public static bool CheckStringContents_Regex(string input, string pattern)
	{
		return input != null && Regex.IsMatch(input, pattern);
	}
}

public class UITextInstance : UIObject
{
	readonly UITextAlignMode align;
	readonly UITextLineWrapMode wrap;
	readonly float wrapWidth;
	readonly float scale;
	string content = "";

	internal UITextInstance(UIToolkit toolkit, UITextAlignMode align, UITextLineWrapMode wrap, float wrapWidth, float scale) : base(toolkit)
	{
		this.align = align;
		this.wrap = wrap;
		this.wrapWidth = wrapWidth;
		this.scale = scale;
		color = Color.white;
	}

	public float textScale { get { return scale; } }
	public int depth { set { localPosition = new Vector3(localPosition.x, localPosition.y, value); } }

	// exactly the string set; the layout wraps it
	public string text
	{
		get { return content; }
		set
		{
			content = value;
			Vector2 size = UIText.Measure(Lines, scale);
			baseWidth = size.x;
			baseHeight = size.y;
		}
	}
	public List<string> Lines { get { return UIText.Lines(content, scale, wrap, wrapWidth); } }

	public void setColorForAllLetters(Color color) { this.color = color; }

	// a centred text's x is its centre
	protected override Vector2 Origin
	{
		get
		{
			Vector2 o = base.Origin;
			if (align == UITextAlignMode.Center) o.x = width / 2;
			return o;
		}
	}
}
