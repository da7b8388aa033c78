// Stand-in for NGUI's UI2DSprite: a widget showing a Unity 2D sprite; keeps sprite, material, shader and border.
using UnityEngine;

public class UI2DSprite : UIBasicSprite
{
	Sprite mSprite;
	Shader mShader;
	Vector4 mBorder = Vector4.zero;

	public Sprite sprite2D { get { return mSprite; } set { if (mSprite != value) { mSprite = value; MarkAsChanged(); } } }

	public override Material material
	{
		get { return mMat; }
		set
		{
			if (mMat != value)
			{
				mShader = null;
				mMat = value;
				MarkAsChanged();
			}
		}
	}

	public override Shader shader
	{
		// With no material this returns mShader, which may be null; NGUI's UI2DSprite falls back
		// to a default shader found by name.
		get { return mMat != null ? mMat.shader : mShader; }
		set
		{
			if (mShader != value)
			{
				mShader = value;
				mMat = null;
				MarkAsChanged();
			}
		}
	}

	public override Texture mainTexture { get { return mSprite != null ? mSprite.texture : (mMat != null ? mMat.mainTexture : null); } }

	public override bool premultipliedAlpha
	{
		get
		{
			Shader s = shader;
			return s != null && s.name.Contains("Premultiplied");
		}
	}

	public override Vector4 border
	{
		get { return mBorder; }
		set
		{
			mBorder = value;
			MarkAsChanged();
		}
	}

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mType == Type.Tiled || mSprite == null)
			return;
		if (mType == Type.Simple || mType == Type.Filled || !hasBorder)
			SetNaturalSize(mSprite.textureRect.width, mSprite.textureRect.height);
	}
}
