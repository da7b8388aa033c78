// Stand-in for NGUI's UILabel: text, font settings and a fixed-pitch text layout for sizes; draws nothing.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	public enum Crispness { Never, OnDesktop, Always }

	static readonly char[] mSeparators = { ' ', ',', '.', '\n', '\t', '\r' };

	public Crispness keepCrispWhenShrunk = Crispness.OnDesktop;
	UIFont mFont;
	Font mTrueTypeFont;
	string mText = "";
	int mFontSize = 16;
	FontStyle mFontStyle = FontStyle.Normal;
	NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
	bool mEncoding = true;
	int mMaxLineCount = 0;
	Effect mEffectStyle = Effect.None;
	Color mEffectColor = Color.black;
	NGUIText.SymbolStyle mSymbols = NGUIText.SymbolStyle.Normal;
	Vector2 mEffectDistance = Vector2.one;
	Overflow mOverflow = Overflow.ShrinkContent;
	bool mApplyGradient = false;
	Color mGradientTop = Color.white;
	Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);
	int mSpacingX = 0;
	int mSpacingY = 0;
	bool mShouldBeProcessed = true;
	string mProcessedText;
	Vector2 mCalculatedSize = Vector2.zero;

	public override Material material
	{
		get
		{
			if (mMat != null)
				return mMat;
			if (mFont != null)
				return mFont.material;
			return mTrueTypeFont != null ? mTrueTypeFont.material : null;
		}
		set { if (mMat != value) { mMat = value; MarkAsChanged(); } }
	}

	public UIFont font { get { return bitmapFont; } set { bitmapFont = value; } }

	public UIFont bitmapFont
	{
		get { return mFont; }
		set
		{
			if (mFont != value)
			{
				mFont = value;
				mTrueTypeFont = null;
				MarkAsChanged();
			}
		}
	}

	public Font trueTypeFont
	{
		get { return mTrueTypeFont != null ? mTrueTypeFont : (mFont != null ? mFont.dynamicFont : null); }
		set
		{
			if (mTrueTypeFont != value)
			{
				mTrueTypeFont = value;
				mFont = null;
				MarkAsChanged();
			}
		}
	}

	public Object ambigiousFont
	{
		get { return mFont != null ? mFont : mTrueTypeFont; }
		set
		{
			UIFont bf = value as UIFont;
			if (bf != null)
				bitmapFont = bf;
			else
				trueTypeFont = value as Font;
		}
	}

	public string text
	{
		get { return mText; }
		set
		{
			if (mText == value)
				return;
			mText = value ?? "";
			MarkAsChanged();
		}
	}

	public Color textColor { get { return color; } set { color = value; } }

	public int defaultFontSize { get { return trueTypeFont != null ? mFontSize : (mFont != null ? mFont.defaultSize : mFontSize); } }

	public int fontSize
	{
		get { return mFontSize; }
		set
		{
			value = Mathf.Clamp(value, 0, 256);
			if (mFontSize != value)
			{
				mFontSize = value;
				MarkAsChanged();
			}
		}
	}

	public FontStyle fontStyle { get { return mFontStyle; } set { if (mFontStyle != value) { mFontStyle = value; MarkAsChanged(); } } }

	public NGUIText.Alignment alignment
	{
		get { return mAlignment; }
		set { if (mAlignment != value) { mAlignment = value; MarkAsChanged(); } }
	}

	public bool applyGradient
	{
		get { return mApplyGradient; }
		set { if (mApplyGradient != value) { mApplyGradient = value; MarkAsChanged(); } }
	}

	public Color gradientTop { get { return mGradientTop; } set { if (mGradientTop != value) { mGradientTop = value; MarkAsChanged(); } } }

	public Color gradientBottom
	{
		get { return mGradientBottom; }
		set { if (mGradientBottom != value) { mGradientBottom = value; MarkAsChanged(); } }
	}

	public int spacingX { get { return mSpacingX; } set { if (mSpacingX != value) { mSpacingX = value; MarkAsChanged(); } } }

	public int spacingY { get { return mSpacingY; } set { if (mSpacingY != value) { mSpacingY = value; MarkAsChanged(); } } }

	public bool supportEncoding { get { return mEncoding; } set { if (mEncoding != value) { mEncoding = value; MarkAsChanged(); } } }

	public NGUIText.SymbolStyle symbolStyle
	{
		get { return mSymbols; }
		set { if (mSymbols != value) { mSymbols = value; MarkAsChanged(); } }
	}

	public Overflow overflowMethod { get { return mOverflow; } set { if (mOverflow != value) { mOverflow = value; MarkAsChanged(); } } }

	public int lineWidth { get { return width; } set { width = value; } }

	public int lineHeight { get { return height; } set { height = value; } }

	public bool multiLine
	{
		get { return mMaxLineCount != 1; }
		set { if ((mMaxLineCount != 1) != value) { mMaxLineCount = value ? 0 : 1; MarkAsChanged(); } }
	}

	public int maxLineCount
	{
		get { return mMaxLineCount; }
		set { if (mMaxLineCount != value) { mMaxLineCount = Mathf.Max(value, 0); MarkAsChanged(); } }
	}

	public Effect effectStyle { get { return mEffectStyle; } set { if (mEffectStyle != value) { mEffectStyle = value; MarkAsChanged(); } } }

	public Color effectColor { get { return mEffectColor; } set { if (mEffectColor != value) { mEffectColor = value; MarkAsChanged(); } } }

	public Vector2 effectDistance
	{
		get { return mEffectDistance; }
		set { if (mEffectDistance != value) { mEffectDistance = value; MarkAsChanged(); } }
	}

	public bool shrinkToFit
	{
		get { return mOverflow == Overflow.ShrinkContent; }
		set { if (value) overflowMethod = Overflow.ShrinkContent; }
	}

	public override bool isAnchoredHorizontally { get { return base.isAnchoredHorizontally || mOverflow == Overflow.ResizeFreely; } }

	public override bool isAnchoredVertically
	{
		get { return base.isAnchoredVertically || mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight; }
	}

	public string processedText
	{
		get
		{
			if (mShouldBeProcessed)
				ProcessText();
			return mProcessedText;
		}
	}

	public Vector2 printedSize
	{
		get
		{
			if (mShouldBeProcessed)
				ProcessText();
			return mCalculatedSize;
		}
	}

	public override Vector2 localSize
	{
		get
		{
			if (mShouldBeProcessed)
				ProcessText();
			return base.localSize;
		}
	}

	public override void MarkAsChanged()
	{
		mShouldBeProcessed = true;
		base.MarkAsChanged();
		if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight)
			ProcessText();
	}

	public void ProcessText()
	{
		mShouldBeProcessed = false;
		mChanged = true;
		UpdateNGUIText();
		if (mOverflow == Overflow.ResizeFreely)
			NGUIText.rectWidth = 1000000;
		if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight)
			NGUIText.rectHeight = 1000000;
		// ShrinkContent never lowers the font size here, so the text only wraps; NGUI shrinks the
		// printed size step by step until the text fits the rectangle.
		NGUIText.WrapText(mText, out mProcessedText);
		mCalculatedSize = NGUIText.CalculatePrintedSize(mProcessedText);
		if (mOverflow == Overflow.ResizeFreely)
			mWidth = Even(Mathf.Max(minWidth, Mathf.RoundToInt(mCalculatedSize.x)));
		if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight)
			mHeight = Even(Mathf.Max(minHeight, Mathf.RoundToInt(mCalculatedSize.y)));
	}

	static int Even(int v) { return (v & 1) == 1 ? v + 1 : v; }

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mOverflow == Overflow.ResizeFreely)
		{
			AssumeNaturalSize();
			return;
		}
		int w = mWidth, h = mHeight;
		Overflow over = mOverflow;
		if (over != Overflow.ResizeHeight)
			mWidth = 100000;
		mHeight = 100000;
		mOverflow = Overflow.ShrinkContent;
		ProcessText();
		mOverflow = over;
		mWidth = Mathf.Max(w, Mathf.Max(base.minWidth, Mathf.RoundToInt(mCalculatedSize.x)));
		mHeight = Mathf.Max(h, Mathf.Max(base.minHeight, Mathf.RoundToInt(mCalculatedSize.y)));
		MarkAsChanged();
	}

	public void AssumeNaturalSize()
	{
		mWidth = 100000;
		mHeight = 100000;
		ProcessText();
		mWidth = Even(Mathf.RoundToInt(mCalculatedSize.x));
		mHeight = Even(Mathf.RoundToInt(mCalculatedSize.y));
		MarkAsChanged();
	}

	public int GetCharacterIndexAtPosition(Vector3 worldPos)
	{
		return GetCharacterIndexAtPosition((Vector2)cachedTransform.InverseTransformPoint(worldPos));
	}

	public int GetCharacterIndexAtPosition(Vector2 localPos)
	{
		string text = processedText;
		if (string.IsNullOrEmpty(text))
			return 0;
		Vector3[] corners = localCorners;
		int line = Mathf.FloorToInt((corners[1].y - localPos.y) / Mathf.Max(1f, NGUIText.finalLineHeight));
		int index = 0;
		for (; line > 0 && index < text.Length; ++index)
			if (text[index] == '\n')
				--line;
		// The walk starts at the left edge and adds glyph widths, ignoring alignment; NGUI
		// searches the positions of the glyphs as actually printed.
		float x = corners[0].x;
		for (; index < text.Length && text[index] != '\n'; ++index)
		{
			x += NGUIText.GetGlyphWidth(text[index], 0) + NGUIText.finalSpacingX;
			if (x > localPos.x)
				break;
		}
		return index;
	}

	public string GetWordAtPosition(Vector3 worldPos) { return GetWordAtCharacterIndex(GetCharacterIndexAtPosition(worldPos)); }

	public string GetWordAtPosition(Vector2 localPos) { return GetWordAtCharacterIndex(GetCharacterIndexAtPosition(localPos)); }

	public string GetWordAtCharacterIndex(int characterIndex)
	{
		if (characterIndex != -1 && characterIndex < mText.Length)
		{
			int wordStart = mText.LastIndexOfAny(mSeparators, characterIndex) + 1;
			int wordEnd = mText.IndexOfAny(mSeparators, characterIndex);
			if (wordEnd == -1)
				wordEnd = mText.Length;
			if (wordEnd > wordStart)
				return NGUIText.StripSymbols(mText.Substring(wordStart, wordEnd - wordStart));
		}
		return null;
	}

	public string GetUrlAtPosition(Vector3 worldPos) { return GetUrlAtCharacterIndex(GetCharacterIndexAtPosition(worldPos)); }

	public string GetUrlAtPosition(Vector2 localPos) { return GetUrlAtCharacterIndex(GetCharacterIndexAtPosition(localPos)); }

	public string GetUrlAtCharacterIndex(int characterIndex)
	{
		if (characterIndex != -1 && characterIndex < mText.Length - 6)
		{
			int linkStart = string.CompareOrdinal(mText, characterIndex, "[url=", 0, 5) == 0 ? characterIndex : mText.LastIndexOf("[url=", characterIndex, System.StringComparison.Ordinal);
			if (linkStart == -1)
				return null;
			linkStart += 5;
			int linkEnd = mText.IndexOf(']', linkStart);
			if (linkEnd == -1)
				return null;
			int urlEnd = mText.IndexOf("[/url]", linkEnd, System.StringComparison.Ordinal);
			if (urlEnd == -1 || characterIndex <= urlEnd)
				return mText.Substring(linkStart, linkEnd - linkStart);
		}
		return null;
	}

	public int GetCharacterIndex(Vector3 worldPos) { return GetCharacterIndexAtPosition(worldPos); }

	public int GetCharacterIndex(Vector2 localPos) { return GetCharacterIndexAtPosition(localPos); }

	public int GetCharacterIndex(int currentIndex, KeyCode key)
	{
		string text = processedText;
		if (string.IsNullOrEmpty(text))
			return 0;
		// Up and Home jump to the start of all the text, Down and End to its end; NGUI moves the
		// caret by one line, or to the start or end of the current line.
		if (key == KeyCode.UpArrow || key == KeyCode.Home)
			return 0;
		if (key == KeyCode.DownArrow || key == KeyCode.End)
			return text.Length;
		return currentIndex;
	}

	public void PrintOverlay(int start, int end, UIGeometry caret, UIGeometry highlight, Color caretColor, Color highlightColor)
	{
		// Both overlays are only cleared here; NGUI fills caret with the caret quad and highlight
		// with the selection quads.
		if (caret != null)
			caret.Clear();
		if (highlight != null)
			highlight.Clear();
	}

	public int CalculateOffsetToFit(string text)
	{
		UpdateNGUIText();
		NGUIText.encoding = false;
		NGUIText.symbolStyle = NGUIText.SymbolStyle.None;
		return NGUIText.CalculateOffsetToFit(text);
	}

	public void SetCurrentProgress()
	{
		if (UIProgressBar.current != null)
			text = UIProgressBar.current.value.ToString("F");
	}

	public void SetCurrentPercent()
	{
		if (UIProgressBar.current != null)
			text = Mathf.RoundToInt(UIProgressBar.current.value * 100f) + "%";
	}

	public void SetCurrentSelection()
	{
		if (UIPopupList.current != null)
			text = UIPopupList.current.value;
	}

	public void UpdateNGUIText()
	{
		NGUIText.fontSize = defaultFontSize;
		NGUIText.fontStyle = mFontStyle;
		NGUIText.rectWidth = mWidth;
		NGUIText.rectHeight = mHeight;
		NGUIText.gradient = mApplyGradient;
		NGUIText.gradientTop = mGradientTop;
		NGUIText.gradientBottom = mGradientBottom;
		NGUIText.encoding = mEncoding;
		NGUIText.symbolStyle = mSymbols;
		NGUIText.maxLines = mMaxLineCount;
		NGUIText.spacingX = mSpacingX;
		NGUIText.spacingY = mSpacingY;
		// Scale and pixel density are fixed at 1 here, so keepCrispWhenShrunk has no effect; NGUI
		// derives them from the font sizes, the shrink factor and the root's scale.
		NGUIText.fontScale = 1f;
		NGUIText.bitmapFont = mFont;
		NGUIText.dynamicFont = trueTypeFont;
		NGUIText.pixelDensity = 1f;
		NGUIText.tint = mColor;
		NGUIText.alignment = mAlignment;
		NGUIText.Update(false);
	}
}
