// Stand-in for NGUI's NGUIText: text settings of the label being measured, and a simple wrapper.
// Glyphs are measured as half the font size for Latin text and the full size for wide (CJK) text.
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }

	internal static int fontSize = 16;
	public static float fontScale = 1f;
	internal static float spacingX;
	internal static float spacingY;
	internal static int rectWidth = 1000000;
	internal static int rectHeight = 1000000;
	static float finalSize;
	static float finalSpacingX;
	public static float finalLineHeight;

	static readonly Regex s_symbol = new Regex(@"\G\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bius]|/?sub|/?sup|/?c|url=[^\]]*|/url)\]");

	internal static void Update()
	{
		finalSize = fontSize * fontScale;
		finalSpacingX = spacingX * fontScale;
		finalLineHeight = (fontSize + spacingY) * fontScale;
	}

	static float GlyphWidth(char c) { return (c < 0x1100 ? 0.5f : 1f) * finalSize; }

	static int SymbolLength(string text, int index)
	{
		if (text[index] != '[') return 0;
		Match m = s_symbol.Match(text, index);
		return m.Success ? m.Length : 0;
	}

	// Breaks the text into lines of rectWidth and keeps what fits in rectHeight.
	// With keepCharCount no line breaks are added, so the result is a prefix of the text.
	public static bool WrapText(string text, out string finalText, bool keepCharCount = false)
	{
		Update();
		finalText = "";
		if (string.IsNullOrEmpty(text)) return true;
		int allowed = Mathf.Max(1, Mathf.FloorToInt((rectHeight - finalSize) / finalLineHeight) + 1);
		StringBuilder sb = new StringBuilder();
		int lines = 1;
		float x = 0f;
		for (int i = 0; i < text.Length; )
		{
			int n = SymbolLength(text, i);
			if (n > 0) { sb.Append(text, i, n); i += n; continue; }
			char c = text[i];
			if (c == '\n')
			{
				if (++lines > allowed) { finalText = sb.ToString(); return false; }
				sb.Append(c); x = 0f; i++; continue;
			}
			float w = GlyphWidth(c);
			if (x > 0f && x + w > rectWidth)
			{
				if (++lines > allowed) { finalText = sb.ToString(); return false; }
				if (!keepCharCount) sb.Append('\n');
				x = 0f;
			}
			sb.Append(c);
			x += w + finalSpacingX;
			i++;
		}
		finalText = sb.ToString();
		return true;
	}

	internal static Vector2 CalculatePrintedSize(string text)
	{
		Update();
		if (string.IsNullOrEmpty(text)) return Vector2.zero;
		float x = 0f, maxX = 0f;
		int lines = 1;
		for (int i = 0; i < text.Length; )
		{
			int n = SymbolLength(text, i);
			if (n > 0) { i += n; continue; }
			char c = text[i++];
			if (c == '\n') { lines++; x = 0f; continue; }
			x += GlyphWidth(c) + finalSpacingX;
			if (x - finalSpacingX > maxX) maxX = x - finalSpacingX;
		}
		return new Vector2(maxX, lines * finalLineHeight - spacingY * fontScale);
	}
}
