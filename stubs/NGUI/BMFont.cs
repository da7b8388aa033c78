// Stand-in for NGUI's BMFont: the glyph table of a bitmap font.
using System.Collections.Generic;

/// <summary>
/// Keeps glyphs in a list, indexed by a dictionary that GetGlyph rebuilds whenever the two counts
/// differ; createIfMissing adds a new glyph to both.
/// </summary>
public class BMFont
{
	int mSize = 16;
	int mBase = 0;
	int mWidth = 0;
	int mHeight = 0;
	string mSpriteName;
	List<BMGlyph> mSaved = new List<BMGlyph>();
	Dictionary<int, BMGlyph> mDict = new Dictionary<int, BMGlyph>();

	public bool isValid { get { return mSaved.Count > 0; } }

	public int charSize { get { return mSize; } set { mSize = value; } }

	public int baseOffset { get { return mBase; } set { mBase = value; } }

	public int texWidth { get { return mWidth; } set { mWidth = value; } }

	public int texHeight { get { return mHeight; } set { mHeight = value; } }

	public int glyphCount { get { return isValid ? mSaved.Count : 0; } }

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

	public List<BMGlyph> glyphs { get { return mSaved; } }

	public BMGlyph GetGlyph(int index, bool createIfMissing)
	{
		BMGlyph glyph;
		if (mDict.Count != mSaved.Count)
		{
			mDict.Clear();
			foreach (BMGlyph g in mSaved)
				mDict[g.index] = g;
		}
		if (!mDict.TryGetValue(index, out glyph) && createIfMissing)
		{
			glyph = new BMGlyph();
			glyph.index = index;
			mSaved.Add(glyph);
			mDict.Add(index, glyph);
		}
		return glyph;
	}

	public BMGlyph GetGlyph(int index) { return GetGlyph(index, false); }

	public void Clear()
	{
		mDict.Clear();
		mSaved.Clear();
	}

	public void Trim(int xMin, int yMin, int xMax, int yMax)
	{
		if (isValid)
			foreach (BMGlyph glyph in mSaved)
				if (glyph != null)
					glyph.Trim(xMin, yMin, xMax, yMax);
	}
}
