// Stand-in for NGUI's UITexture: a widget showing a texture; keeps texture, material, shader, border and UV rect.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	Rect mRect = new Rect(0f, 0f, 1f, 1f);
	Texture mTexture;
	Shader mShader;
	Vector4 mBorder = Vector4.zero;

	public override Texture mainTexture
	{
		get { return mTexture != null ? mTexture : (mMat != null ? mMat.mainTexture : null); }
		set { if (mTexture != value) { mTexture = value; MarkAsChanged(); } }
	}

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

	public Rect uvRect
	{
		get { return mRect; }
		set
		{
			mRect = value;
			MarkAsChanged();
		}
	}

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mType == Type.Tiled)
			return;
		Texture tex = mainTexture;
		if (tex != null && (mType == Type.Simple || mType == Type.Filled || !hasBorder))
			SetNaturalSize(tex.width, tex.height);
	}
}
