// Stand-in for NGUI's UIAtlas: the sprite list, material and pixel size of an atlas, with replacement atlases.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	Material material;
	List<UISpriteData> mSprites = new List<UISpriteData>();
	float mPixelSize = 1f;
	UIAtlas mReplacement;

	public bool alone = false;

	public Material spriteMaterial
	{
		get { return mReplacement != null ? mReplacement.spriteMaterial : material; }
		set
		{
			if (mReplacement != null)
				mReplacement.spriteMaterial = value;
			else
				material = value;
		}
	}

	public bool premultipliedAlpha
	{
		get
		{
			if (mReplacement != null)
				return mReplacement.premultipliedAlpha;
			Material mat = spriteMaterial;
			return mat != null && mat.shader != null && mat.shader.name.Contains("Premultiplied");
		}
	}

	public List<UISpriteData> spriteList
	{
		get { return mReplacement != null ? mReplacement.spriteList : mSprites; }
		set
		{
			if (mReplacement != null)
				mReplacement.spriteList = value;
			else
				mSprites = value;
		}
	}

	public Texture texture
	{
		get
		{
			Material mat = spriteMaterial;
			return mat != null ? mat.mainTexture : null;
		}
	}

	public float pixelSize
	{
		get { return mReplacement != null ? mReplacement.pixelSize : mPixelSize; }
		set
		{
			if (mReplacement != null)
				mReplacement.pixelSize = value;
			else
				mPixelSize = Mathf.Clamp(value, 0.25f, 4f);
		}
	}

	public UIAtlas replacement
	{
		get { return mReplacement; }
		set
		{
			UIAtlas rep = value;
			if (rep == this)
				rep = null;
			if (mReplacement != rep)
			{
				if (rep != null && rep.replacement == this)
					rep.replacement = null;
				mReplacement = rep;
				MarkAsChanged();
			}
		}
	}

	public UISpriteData GetSprite(string name)
	{
		if (mReplacement != null)
			return mReplacement.GetSprite(name);
		if (!string.IsNullOrEmpty(name))
			foreach (UISpriteData s in mSprites)
				if (s.name == name)
					return s;
		return null;
	}

	public void SortAlphabetically() { mSprites.Sort((s1, s2) => string.CompareOrdinal(s1.name, s2.name)); }

	public static bool CheckIfRelated(UIAtlas a, UIAtlas b)
	{
		if (a == null || b == null)
			return false;
		return a == b || a.References(b) || b.References(a);
	}

	bool References(UIAtlas atlas)
	{
		if (atlas == null)
			return false;
		if (atlas == this)
			return true;
		return mReplacement != null && mReplacement.References(atlas);
	}

	public void SetExternalMaterial(Material external)
	{
		spriteMaterial = external;
		MarkAsChanged();
	}

	/// <summary>
	/// This stub refreshes only UISprites that use a related atlas, while NGUI's UIAtlas also
	/// refreshes the fonts and labels that use it.
	/// </summary>
	public void MarkAsChanged()
	{
		if (mReplacement != null)
			mReplacement.MarkAsChanged();
		foreach (UISprite sp in Object.FindObjectsOfType<UISprite>())
		{
			if (CheckIfRelated(this, sp.atlas))
			{
				UIAtlas atl = sp.atlas;
				sp.atlas = null;
				sp.atlas = atl;
			}
		}
	}
}
