// Stand-in for NGUI's UIBasicSprite: the sprite type, fill and flip settings shared by UISprite, UITexture and UI2DSprite.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

	public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }

	public enum AdvancedType { Invisible, Sliced, Tiled }

	public enum Flip { Nothing, Horizontally, Vertically, Both }

	protected Type mType = Type.Simple;
	protected FillDirection mFillDirection = FillDirection.Radial360;
	protected float mFillAmount = 1.0f;
	protected bool mInvert = false;
	protected Flip mFlip = Flip.Nothing;

	public AdvancedType centerType = AdvancedType.Sliced;
	public AdvancedType leftType = AdvancedType.Sliced;
	public AdvancedType rightType = AdvancedType.Sliced;
	public AdvancedType bottomType = AdvancedType.Sliced;
	public AdvancedType topType = AdvancedType.Sliced;

	public virtual Type type { get { return mType; } set { if (mType != value) { mType = value; MarkAsChanged(); } } }

	public Flip flip { get { return mFlip; } set { if (mFlip != value) { mFlip = value; MarkAsChanged(); } } }

	public FillDirection fillDirection
	{
		get { return mFillDirection; }
		set { if (mFillDirection != value) { mFillDirection = value; mChanged = true; } }
	}

	public float fillAmount
	{
		get { return mFillAmount; }
		set
		{
			float val = Mathf.Clamp01(value);
			if (mFillAmount != val)
			{
				mFillAmount = val;
				mChanged = true;
			}
		}
	}

	public override int minWidth
	{
		get
		{
			if (type == Type.Sliced || type == Type.Advanced)
				return EvenMin(border.x + border.z, base.minWidth);
			return base.minWidth;
		}
	}

	public override int minHeight
	{
		get
		{
			if (type == Type.Sliced || type == Type.Advanced)
				return EvenMin(border.y + border.w, base.minHeight);
			return base.minHeight;
		}
	}

	protected int EvenMin(float size, int baseMin)
	{
		int min = Mathf.RoundToInt(size * pixelSize);
		return Mathf.Max(baseMin, ((min & 1) == 1) ? min + 1 : min);
	}

	public bool invert { get { return mInvert; } set { if (mInvert != value) { mInvert = value; mChanged = true; } } }

	public bool hasBorder
	{
		get
		{
			Vector4 br = border;
			return br.x != 0f || br.y != 0f || br.z != 0f || br.w != 0f;
		}
	}

	public virtual bool premultipliedAlpha { get { return false; } }

	public virtual float pixelSize { get { return 1f; } }

	protected void SetNaturalSize(float w, float h)
	{
		int x = Mathf.RoundToInt(w);
		int y = Mathf.RoundToInt(h);
		if ((x & 1) == 1)
			++x;
		if ((y & 1) == 1)
			++y;
		width = x;
		height = y;
	}
}
