// Stand-in for NGUI's BMSymbol: a character sequence shown as an atlas sprite.
using UnityEngine;

/// <summary>
/// Validate caches UV and metrics until MarkAsChanged; UV flips y, so a 32-high sprite at y 0 in a
/// 256 texture gets y 0.875.
/// </summary>
public class BMSymbol
{
	public string sequence;
	public string spriteName;

	UISpriteData mSprite = null;
	bool mIsValid = false;
	int mLength = 0;
	int mOffsetX = 0;
	int mOffsetY = 0;
	int mWidth = 0;
	int mHeight = 0;
	int mAdvance = 0;
	Rect mUV;

	public int length
	{
		get
		{
			if (mLength == 0)
				mLength = sequence.Length;
			return mLength;
		}
	}

	public int offsetX { get { return mOffsetX; } }

	public int offsetY { get { return mOffsetY; } }

	public int width { get { return mWidth; } }

	public int height { get { return mHeight; } }

	public int advance { get { return mAdvance; } }

	public Rect uvRect { get { return mUV; } }

	public void MarkAsChanged() { mIsValid = false; }

	public bool Validate(UIAtlas atlas)
	{
		if (atlas == null)
			return false;
		if (!mIsValid)
		{
			if (string.IsNullOrEmpty(spriteName))
				return false;
			mSprite = atlas.GetSprite(spriteName);
			if (mSprite != null)
			{
				Texture tex = atlas.texture;
				if (tex == null)
				{
					mSprite = null;
				}
				else
				{
					mUV = new Rect(mSprite.x / (float)tex.width, 1f - (mSprite.y + mSprite.height) / (float)tex.height, mSprite.width / (float)tex.width, mSprite.height / (float)tex.height);
					mOffsetX = mSprite.paddingLeft;
					mOffsetY = mSprite.paddingTop;
					mWidth = mSprite.width;
					mHeight = mSprite.height;
					mAdvance = mSprite.width + (mSprite.paddingLeft + mSprite.paddingRight);
					mIsValid = true;
				}
			}
		}
		return mSprite != null;
	}
}
