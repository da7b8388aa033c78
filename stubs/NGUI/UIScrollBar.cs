// Stand-in for NGUI's UIScrollBar: a slider whose foreground is a bar of barSize placed at the scroll value.
using UnityEngine;

public class UIScrollBar : UISlider
{
	[SerializeField] protected float mSize = 1f;

	public float scrollValue { get { return value; } set { this.value = value; } }

	public float barSize
	{
		get { return mSize; }
		set
		{
			float val = Mathf.Clamp01(value);
			if (mSize != val)
			{
				mSize = val;
				ForceUpdate();
			}
		}
	}

	public override void ForceUpdate()
	{
		if (mFG == null)
		{
			base.ForceUpdate();
			return;
		}
		float start = (1f - mSize) * (isInverted ? 1f - value : value);
		if (isHorizontal)
			mFG.drawRegion = new Vector4(start, 0f, start + mSize, 1f);
		else
			mFG.drawRegion = new Vector4(0f, start, 1f, start + mSize);
	}
}
