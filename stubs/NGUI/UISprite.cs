// Stand-in for NGUI's UISprite: a widget showing a named sprite of a UIAtlas; keeps the atlas and sprite name, draws nothing.
using UnityEngine;

public class UISprite : UIBasicSprite
{
	UIAtlas mAtlas;
	string mSpriteName;
	UISpriteData mSprite;

	public bool isCustomUV = false;
	public float customUScale = 1f;
	public float customVScale = 1f;
	public float customUOffset = 0f;
	public float customVOffset = 0f;

	public override Material material { get { return mAtlas != null ? mAtlas.spriteMaterial : null; } }

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set
		{
			if (mAtlas != value)
			{
				mAtlas = value;
				mSprite = null;
				if (string.IsNullOrEmpty(mSpriteName) && mAtlas != null && mAtlas.spriteList.Count > 0)
					mSpriteName = mAtlas.spriteList[0].name;
				MarkAsChanged();
			}
		}
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set
		{
			if (mSpriteName != value)
			{
				mSpriteName = value;
				mSprite = null;
				mChanged = true;
			}
		}
	}

	public bool isValid { get { return GetAtlasSprite() != null; } }

	public override Vector4 border
	{
		get
		{
			UISpriteData sp = GetAtlasSprite();
			if (sp == null)
				return base.border;
			return new Vector4(sp.borderLeft, sp.borderBottom, sp.borderRight, sp.borderTop);
		}
	}

	public override float pixelSize { get { return mAtlas != null ? mAtlas.pixelSize : 1f; } }

	public override bool premultipliedAlpha { get { return mAtlas != null && mAtlas.premultipliedAlpha; } }

	public UISpriteData GetAtlasSprite()
	{
		if (mSprite == null && mAtlas != null)
		{
			if (!string.IsNullOrEmpty(mSpriteName))
				mSprite = mAtlas.GetSprite(mSpriteName);
			else if (mAtlas.spriteList.Count > 0)
			{
				mSprite = mAtlas.spriteList[0];
				if (mSprite != null)
					mSpriteName = mSprite.name;
			}
		}
		return mSprite;
	}

	public override void MakePixelPerfect()
	{
		if (!isValid)
			return;
		base.MakePixelPerfect();
		if (mType == Type.Tiled)
			return;
		UISpriteData sp = GetAtlasSprite();
		if (mType == Type.Simple || mType == Type.Filled || !sp.hasBorder)
			SetNaturalSize(pixelSize * (sp.width + sp.paddingLeft + sp.paddingRight), pixelSize * (sp.height + sp.paddingTop + sp.paddingBottom));
	}
}
