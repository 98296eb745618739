// Stand-in for the NGUI UI library (3.x API): text layout helpers. With no fonts here, a glyph is
// measured as half the font size wide for ASCII and the full size for other characters.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

static public partial class NGUIText
{
	public enum Alignment
	{
		Automatic,
		Left,
		Center,
		Right,
		Justified,
	}

	static readonly Regex mMarkup = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?b|/?i|/?u|/?s|/?sub|/?sup|/?c|url=[^\]]*|/url)\]");

	/// <summary>The text without its colour and style markup.</summary>
	static public string StripSymbols (string text)
	{
		if (string.IsNullOrEmpty(text)) return text;
		return mMarkup.Replace(text, "");
	}

	static public float GlyphWidth (char ch, int fontSize, float spacingX)
	{
		return (ch < 128 ? fontSize * 0.5f : fontSize) + spacingX;
	}

	static public float CalculateWidth (string text, int fontSize, float spacingX)
	{
		float w = 0f;
		if (text != null) foreach (char ch in text) w += GlyphWidth(ch, fontSize, spacingX);
		return w;
	}

	/// <summary>
	/// Breaks the (markup-free) text into lines no wider than maxWidth (0 = no limit) and at most
	/// maxLines lines (0 = no limit). Returns how many characters of the text the lines hold.
	/// </summary>
	static public int WrapText (string text, int fontSize, float spacingX, float maxWidth, int maxLines, List<string> lines)
	{
		lines.Clear();
		if (string.IsNullOrEmpty(text)) return 0;
		StringBuilder sb = new StringBuilder();
		float w = 0f;
		int i = 0;
		for (; i < text.Length; ++i)
		{
			char ch = text[i];
			float gw = GlyphWidth(ch, fontSize, spacingX);
			if (ch == '\n' || (maxWidth > 0f && w + gw > maxWidth && sb.Length > 0))
			{
				if (maxLines > 0 && lines.Count + 1 >= maxLines) break;
				lines.Add(sb.ToString());
				sb.Length = 0;
				w = 0f;
				if (ch == '\n') continue;
			}
			sb.Append(ch);
			w += gw;
		}
		lines.Add(sb.ToString());
		return i;
	}
}
