// Stand-in for NGUI's UIFont: a bitmap or dynamic font with its atlas sprite, symbols and replacement font.
using System.Collections.Generic;
using UnityEngine;

public class UIFont : MonoBehaviour
{
	Material mMat;
	Rect mUVRect = new Rect(0f, 0f, 1f, 1f);
	BMFont mFont = new BMFont();
	UIAtlas mAtlas;
	UIFont mReplacement;
	List<BMSymbol> mSymbols = new List<BMSymbol>();
	Font mDynamicFont;
	int mDynamicFontSize = 16;
	FontStyle mDynamicFontStyle = FontStyle.Normal;
	UISpriteData mSprite;

	UIFont F
	{
		get
		{
			UIFont f = this;
			while (f.mReplacement != null)
				f = f.mReplacement;
			return f;
		}
	}

	public BMFont bmFont { get { return F.mFont; } set { F.mFont = value; } }

	public int texWidth { get { return F.mFont != null ? F.mFont.texWidth : 1; } set { if (F.mFont != null) F.mFont.texWidth = value; } }

	public int texHeight { get { return F.mFont != null ? F.mFont.texHeight : 1; } set { if (F.mFont != null) F.mFont.texHeight = value; } }

	public bool hasSymbols { get { return F.mSymbols != null && F.mSymbols.Count != 0; } }

	public List<BMSymbol> symbols { get { return F.mSymbols; } }

	public UIAtlas atlas
	{
		get { return F.mAtlas; }
		set
		{
			UIFont f = F;
			if (f.mAtlas != value)
			{
				f.mAtlas = value;
				if (value != null)
					f.mMat = value.spriteMaterial;
				f.mSprite = null;
				MarkAsChanged();
			}
		}
	}

	public Material material
	{
		get
		{
			UIFont f = F;
			if (f.mAtlas != null)
				return f.mAtlas.spriteMaterial;
			if (f.mMat != null)
				return f.mMat;
			return f.mDynamicFont != null ? f.mDynamicFont.material : null;
		}
		set
		{
			UIFont f = F;
			if (f.mMat != value)
			{
				f.mMat = value;
				MarkAsChanged();
			}
		}
	}

	bool ShaderNamed(string part)
	{
		Material mat = material;
		return mat != null && mat.shader != null && mat.shader.name.Contains(part);
	}

	public bool premultipliedAlphaShader { get { return F.mAtlas != null ? F.mAtlas.premultipliedAlpha : ShaderNamed("Premultiplied"); } }

	public bool packedFontShader { get { return F.mAtlas == null && ShaderNamed("Packed"); } }

	public Texture2D texture
	{
		get
		{
			Material mat = material;
			return mat != null ? mat.mainTexture as Texture2D : null;
		}
	}

	public Rect uvRect
	{
		get { return (F.mAtlas != null && sprite != null) ? F.mUVRect : new Rect(0f, 0f, 1f, 1f); }
		set
		{
			UIFont f = F;
			if (f.mUVRect != value)
			{
				f.mUVRect = value;
				MarkAsChanged();
			}
		}
	}

	public string spriteName
	{
		get { return F.mFont.spriteName; }
		set
		{
			UIFont f = F;
			if (f.mFont.spriteName != value)
			{
				f.mFont.spriteName = value;
				f.mSprite = null;
				MarkAsChanged();
			}
		}
	}

	public bool isValid { get { return F.mDynamicFont != null || F.mFont.isValid; } }

	public int size { get { return defaultSize; } set { defaultSize = value; } }

	public int defaultSize
	{
		get
		{
			UIFont f = F;
			return (f.mDynamicFont != null || f.mFont == null) ? f.mDynamicFontSize : f.mFont.charSize;
		}
		set { F.mDynamicFontSize = value; }
	}

	public UISpriteData sprite
	{
		get
		{
			UIFont f = F;
			if (f.mSprite == null && f.mAtlas != null && !string.IsNullOrEmpty(f.mFont.spriteName))
			{
				f.mSprite = f.mAtlas.GetSprite(f.mFont.spriteName);
				if (f.mSprite == null)
					f.mSprite = f.mAtlas.GetSprite(f.name);
				if (f.mSprite != null)
					f.UpdateUVRect();
			}
			return f.mSprite;
		}
	}

	public UIFont replacement
	{
		get { return mReplacement; }
		set
		{
			UIFont rep = value;
			if (rep == this)
				rep = null;
			if (mReplacement != rep)
			{
				if (rep != null && rep.replacement == this)
					rep.replacement = null;
				if (mReplacement != null)
					MarkAsChanged();
				// Setting a replacement keeps this font's own material, BMFont and dynamic font
				// here; NGUI clears them so that only the replacement's data remains.
				mReplacement = rep;
				MarkAsChanged();
			}
		}
	}

	public bool isDynamic { get { return F.mDynamicFont != null; } }

	public Font dynamicFont
	{
		get { return F.mDynamicFont; }
		set
		{
			UIFont f = F;
			if (f.mDynamicFont != value)
			{
				f.mDynamicFont = value;
				MarkAsChanged();
			}
		}
	}

	public FontStyle dynamicFontStyle
	{
		get { return F.mDynamicFontStyle; }
		set
		{
			UIFont f = F;
			if (f.mDynamicFontStyle != value)
			{
				f.mDynamicFontStyle = value;
				MarkAsChanged();
			}
		}
	}

	public static bool CheckIfRelated(UIFont a, UIFont b)
	{
		if (a == null || b == null)
			return false;
		if (a.isDynamic && b.isDynamic && a.dynamicFont == b.dynamicFont)
			return true;
		return a == b || a.References(b) || b.References(a);
	}

	bool References(UIFont font)
	{
		if (font == null)
			return false;
		if (font == this)
			return true;
		return mReplacement != null && mReplacement.References(font);
	}

	public void MarkAsChanged()
	{
		if (mReplacement != null)
			mReplacement.MarkAsChanged();
		mSprite = null;
		foreach (UILabel lbl in Object.FindObjectsOfType<UILabel>())
			if (lbl.enabled && CheckIfRelated(this, lbl.bitmapFont))
				lbl.MarkAsChanged();
		foreach (BMSymbol sym in mSymbols)
			sym.MarkAsChanged();
	}

	public void UpdateUVRect()
	{
		UIFont f = F;
		if (f.mAtlas == null || f.mSprite == null)
			return;
		Texture tex = f.mAtlas.texture;
		if (tex != null)
		{
			UISpriteData sp = f.mSprite;
			f.mUVRect = new Rect((sp.x - sp.paddingLeft) / (float)tex.width, 1f - (sp.y + sp.height + sp.paddingBottom) / (float)tex.height,
				(sp.width + sp.paddingLeft + sp.paddingRight) / (float)tex.width, (sp.height + sp.paddingTop + sp.paddingBottom) / (float)tex.height);
		}
	}

	BMSymbol GetSymbol(string sequence, bool createIfMissing)
	{
		foreach (BMSymbol sym in symbols)
			if (sym.sequence == sequence)
				return sym;
		if (!createIfMissing)
			return null;
		BMSymbol created = new BMSymbol();
		created.sequence = sequence;
		symbols.Add(created);
		return created;
	}

	public BMSymbol MatchSymbol(string text, int offset, int textLength)
	{
		textLength -= offset;
		foreach (BMSymbol sym in symbols)
		{
			int symbolLength = sym.length;
			if (symbolLength == 0 || textLength < symbolLength)
				continue;
			if (string.CompareOrdinal(text, offset, sym.sequence, 0, symbolLength) == 0 && sym.Validate(atlas))
				return sym;
		}
		return null;
	}

	public void AddSymbol(string sequence, string spriteName)
	{
		GetSymbol(sequence, true).spriteName = spriteName;
		MarkAsChanged();
	}

	public void RemoveSymbol(string sequence)
	{
		BMSymbol symbol = GetSymbol(sequence, false);
		if (symbol != null)
			symbols.Remove(symbol);
		MarkAsChanged();
	}

	public void RenameSymbol(string before, string after)
	{
		BMSymbol symbol = GetSymbol(before, false);
		if (symbol != null)
			symbol.sequence = after;
		MarkAsChanged();
	}

	public bool UsesSprite(string s)
	{
		if (!string.IsNullOrEmpty(s))
		{
			if (s.Equals(spriteName))
				return true;
			foreach (BMSymbol sym in symbols)
				if (s.Equals(sym.spriteName))
					return true;
		}
		return false;
	}
}
