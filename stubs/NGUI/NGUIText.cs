// Stand-in for NGUI's NGUIText: the text settings, colour/symbol encoding and a fixed-pitch layout (no font rendering).
using System.Text;
using UnityEngine;

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }

	public enum SymbolStyle { None, Normal, Colored }

	public class GlyphInfo
	{
		public Vector2 v0;
		public Vector2 v1;
		public float advance = 0f;
	}

	public static UIFont bitmapFont;
	public static Font dynamicFont;
	public static GlyphInfo glyph = new GlyphInfo();
	public static int fontSize = 16;
	public static float fontScale = 1f;
	public static float pixelDensity = 1f;
	public static FontStyle fontStyle = FontStyle.Normal;
	public static Alignment alignment = Alignment.Left;
	public static Color tint = Color.white;
	public static int rectWidth = 1000000;
	public static int rectHeight = 1000000;
	public static int maxLines = 0;
	public static bool gradient = false;
	public static Color gradientBottom = Color.white;
	public static Color gradientTop = Color.white;
	public static bool encoding = false;
	public static float spacingX = 0f;
	public static float spacingY = 0f;
	public static bool premultiply = false;
	public static SymbolStyle symbolStyle;
	public static int finalSize = 0;
	public static float finalSpacingX = 0f;
	public static float finalLineHeight = 0f;
	public static float baseline = 0f;
	public static bool useSymbols = false;

	public static void Update() { Update(true); }

	/// <summary>
	/// The request argument is ignored, and finalSize is always fontSize divided by pixelDensity,
	/// whereas NGUI divides only for a dynamic font and keeps fontSize for a bitmap font.
	/// </summary>
	public static void Update(bool request)
	{
		finalSize = Mathf.RoundToInt(fontSize / pixelDensity);
		finalSpacingX = spacingX * fontScale;
		finalLineHeight = (fontSize + spacingY) * fontScale;
		useSymbols = bitmapFont != null && bitmapFont.hasSymbols && encoding && symbolStyle != SymbolStyle.None;
	}

	/// <summary>
	/// Does nothing here, whereas NGUI's Prepare asks the dynamic font to render the text's
	/// characters at finalSize so their glyphs exist.
	/// </summary>
	public static void Prepare(string text) { }

	public static BMSymbol GetSymbol(string text, int index, int textLength)
	{
		return bitmapFont != null ? bitmapFont.MatchSymbol(text, index, textLength) : null;
	}

	public static float GetGlyphWidth(int ch, int prev)
	{
		if (ch < ' ')
			return 0f;
		return (ch >= 0x2E80 ? finalSize : Mathf.Round(finalSize * 0.5f)) * fontScale;
	}

	public static GlyphInfo GetGlyph(int ch, int prev)
	{
		float w = GetGlyphWidth(ch, prev);
		if (w == 0f)
			return null;
		glyph.v0 = new Vector2(0f, baseline - finalSize);
		glyph.v1 = new Vector2(w, baseline);
		glyph.advance = w;
		return glyph;
	}

	static int Hex(char ch)
	{
		if (ch >= '0' && ch <= '9')
			return ch - '0';
		if (ch >= 'a' && ch <= 'f')
			return ch - 'a' + 10;
		if (ch >= 'A' && ch <= 'F')
			return ch - 'A' + 10;
		return -1;
	}

	/// <summary>
	/// A character that is not a hex digit counts as 0 in this stub, whereas NGUI's
	/// NGUIMath.HexToDecimal gives 15 for it.
	/// </summary>
	static int HexByte(string text, int index) { return (Mathf.Max(0, Hex(text[index])) << 4) | Mathf.Max(0, Hex(text[index + 1])); }

	public static float ParseAlpha(string text, int index) { return Mathf.Clamp01(HexByte(text, index + 1) / 255f); }

	public static Color ParseColor(string text, int offset) { return ParseColor24(text, offset); }

	public static Color ParseColor24(string text, int offset)
	{
		return new Color(HexByte(text, offset) / 255f, HexByte(text, offset + 2) / 255f, HexByte(text, offset + 4) / 255f);
	}

	public static Color ParseColor32(string text, int offset)
	{
		return new Color(HexByte(text, offset) / 255f, HexByte(text, offset + 2) / 255f, HexByte(text, offset + 4) / 255f, HexByte(text, offset + 6) / 255f);
	}

	static int Byte(float f) { return Mathf.Clamp(Mathf.RoundToInt(f * 255f), 0, 255); }

	public static string EncodeColor(Color c) { return EncodeColor24(c); }

	public static string EncodeAlpha(float a) { return Byte(a).ToString("X2"); }

	public static string EncodeColor24(Color c) { return Byte(c.r).ToString("X2") + Byte(c.g).ToString("X2") + Byte(c.b).ToString("X2"); }

	public static string EncodeColor32(Color c) { return EncodeColor24(c) + Byte(c.a).ToString("X2"); }

	internal static int SymbolLength(string text, int index)
	{
		int close = text.IndexOf(']', index);
		if (text[index] != '[' || close < 0)
			return 0;
		string s = text.Substring(index + 1, close - index - 1);
		switch (s)
		{
			case "-": case "b": case "i": case "u": case "s": case "sub": case "sup": case "c":
			case "/b": case "/i": case "/u": case "/s": case "/sub": case "/sup": case "/c": case "/url":
				return s.Length + 2;
		}
		if (s.StartsWith("url="))
			return s.Length + 2;
		if (s.Length != 2 && s.Length != 6 && s.Length != 8)
			return 0;
		foreach (char ch in s)
			if (Hex(ch) < 0)
				return 0;
		return s.Length + 2;
	}

	public static string StripSymbols(string text)
	{
		if (text != null)
		{
			for (int i = 0; i < text.Length; )
			{
				int len = text[i] == '[' ? SymbolLength(text, i) : 0;
				if (len > 0)
					text = text.Remove(i, len);
				else
					++i;
			}
		}
		return text;
	}

	internal static bool WrapText(string text, out string finalText)
	{
		StringBuilder sb = new StringBuilder();
		int maxLineCount = maxLines > 0 ? maxLines : 1000000;
		if (finalLineHeight > 0f)
			maxLineCount = Mathf.Min(maxLineCount, Mathf.FloorToInt(rectHeight / finalLineHeight + 0.01f));
		int lines = 1;
		float x = 0f;
		for (int i = 0; i < (text ?? "").Length; ++i)
		{
			char ch = text[i];
			int len = encoding && ch == '[' ? SymbolLength(text, i) : 0;
			if (len > 0)
			{
				sb.Append(text, i, len);
				i += len - 1;
				continue;
			}
			float w = GetGlyphWidth(ch, 0);
			// Lines break at the character that overflows, not back at the last space as NGUI's
			// word wrapping does when a space is present.
			if (ch == '\n' || (x > 0f && x + w > rectWidth))
			{
				if (++lines > maxLineCount)
				{
					finalText = sb.ToString();
					return false;
				}
				sb.Append('\n');
				x = 0f;
				if (ch == '\n')
					continue;
			}
			sb.Append(ch);
			if (w > 0f)
				x += w + finalSpacingX;
		}
		finalText = sb.ToString();
		return true;
	}

	public static Vector2 CalculatePrintedSize(string text)
	{
		if (string.IsNullOrEmpty(text))
			return Vector2.zero;
		if (encoding)
			text = StripSymbols(text);
		float x = 0f, maxX = 0f;
		int lines = 1;
		foreach (char ch in text)
		{
			if (ch == '\n')
			{
				maxX = Mathf.Max(maxX, x - finalSpacingX);
				x = 0f;
				++lines;
				continue;
			}
			float w = GetGlyphWidth(ch, 0);
			if (w > 0f)
				x += w + finalSpacingX;
		}
		maxX = Mathf.Max(maxX, x - finalSpacingX);
		return new Vector2(Mathf.Max(0f, maxX), lines * finalLineHeight);
	}

	public static int CalculateOffsetToFit(string text)
	{
		if (string.IsNullOrEmpty(text) || rectWidth < 1)
			return 0;
		float remainingWidth = rectWidth;
		int index = text.Length;
		while (index > 0 && remainingWidth > 0f)
			remainingWidth -= GetGlyphWidth(text[--index], 0) + finalSpacingX;
		if (remainingWidth < 0f)
			++index;
		return index;
	}

	public static string GetEndOfLineThatFits(string text)
	{
		int offset = CalculateOffsetToFit(text);
		return text.Substring(offset, text.Length - offset);
	}
}
