// Stand-in for NGUI's UIProgressBar: a clamped 0..1 value (optionally stepped and held within MinValue..MaxValue) that fires onChange, fills its foreground and places its thumb; AutoProgress moves it over time.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
	public enum FillDirection
	{
		LeftToRight,
		RightToLeft,
		BottomToTop,
		TopToBottom,
	}

	public static UIProgressBar current;

	public Transform thumb;
	public int numberOfSteps = 0;
	public bool autoprogress = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected UIWidget mBG;
	[SerializeField] protected UIWidget mFG;
	[SerializeField] protected float mValue = 1f;
	[SerializeField] protected FillDirection mFill = FillDirection.LeftToRight;

	float mMin = 0f;
	float mMax = 1f;
	float mAutoSpeed = 0f;
	float mAutoTo = 1f;
	Camera mCam;

	public Transform cachedTransform { get { return transform; } }

	public Camera cachedCamera
	{
		get
		{
			if (mCam == null)
				mCam = NGUITools.FindCameraForLayer(gameObject.layer);
			return mCam;
		}
	}

	public UIWidget foregroundWidget { get { return mFG; } set { if (mFG != value) { mFG = value; ForceUpdate(); } } }

	public UIWidget backgroundWidget { get { return mBG; } set { if (mBG != value) { mBG = value; ForceUpdate(); } } }

	public FillDirection fillDirection { get { return mFill; } set { if (mFill != value) { mFill = value; ForceUpdate(); } } }

	public float MinValue { get { return mMin; } set { mMin = Mathf.Clamp01(value); this.value = mValue; } }

	public float MaxValue { get { return mMax; } set { mMax = Mathf.Clamp01(value); this.value = mValue; } }

	public float value
	{
		get
		{
			if (numberOfSteps > 1)
				return Mathf.RoundToInt(mValue * (numberOfSteps - 1)) / (float)(numberOfSteps - 1);
			return mValue;
		}
		set
		{
			float val = Mathf.Clamp01(value);
			if (mMax > mMin)
				val = Mathf.Clamp(val, mMin, mMax);
			if (mValue == val)
				return;
			float before = this.value;
			mValue = val;
			if (before == this.value)
				return;
			ForceUpdate();
			if (current == null && gameObject.activeInHierarchy && EventDelegate.IsValid(onChange))
			{
				current = this;
				EventDelegate.Execute(onChange);
				current = null;
			}
		}
	}

	public float normalizedValue { get { return mMax > mMin ? (value - mMin) / (mMax - mMin) : value; } }

	public float alpha
	{
		get
		{
			if (mFG != null)
				return mFG.alpha;
			return mBG != null ? mBG.alpha : 1f;
		}
		set
		{
			if (mFG != null)
				mFG.alpha = value;
			if (mBG != null)
				mBG.alpha = value;
			UIWidget w = thumb != null ? thumb.GetComponent<UIWidget>() : null;
			if (w != null)
				w.alpha = value;
		}
	}

	protected bool isHorizontal { get { return mFill == FillDirection.LeftToRight || mFill == FillDirection.RightToLeft; } }

	protected bool isInverted { get { return mFill == FillDirection.RightToLeft || mFill == FillDirection.TopToBottom; } }

	protected void Start()
	{
		if (current == null && EventDelegate.IsValid(onChange))
		{
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
		ForceUpdate();
	}

	protected void Update()
	{
		if (!autoprogress)
			return;
		float step = mAutoSpeed * RealTime.deltaTime;
		float val = mValue;
		if (Mathf.Abs(mAutoTo - val) <= step)
		{
			val = mAutoTo;
			autoprogress = false;
		}
		else
			val += (mAutoTo > val) ? step : -step;
		value = val;
		if (mValue != val)
			autoprogress = false;
	}

	public void AutoProgress(bool autoProgress, float speedUp, float MinNumberOfSteps, float MaxNumberOfSteps)
	{
		autoprogress = autoProgress;
		mAutoSpeed = Mathf.Abs(speedUp);
		mAutoTo = Mathf.Clamp01(MaxNumberOfSteps);
		if (autoProgress)
			value = MinNumberOfSteps;
	}

	public virtual void ForceUpdate()
	{
		float val = value;
		if (mFG != null)
		{
			UIBasicSprite sprite = mFG as UIBasicSprite;
			// Sets only fillAmount; NGUI also sets the sprite's fill direction and invert flag to
			// match this bar's direction.
			if (sprite != null && sprite.type == UIBasicSprite.Type.Filled)
				sprite.fillAmount = val;
			else if (isHorizontal)
				mFG.drawRegion = isInverted ? new Vector4(1f - val, 0f, 1f, 1f) : new Vector4(0f, 0f, val, 1f);
			else
				mFG.drawRegion = isInverted ? new Vector4(0f, 1f - val, 1f, 1f) : new Vector4(0f, 0f, 1f, val);
		}
		UIWidget w = mBG != null ? mBG : mFG;
		if (thumb != null && w != null)
		{
			Vector3[] c = w.worldCorners;
			float f = isInverted ? 1f - val : val;
			if (isHorizontal)
				thumb.position = Vector3.Lerp((c[0] + c[1]) * 0.5f, (c[2] + c[3]) * 0.5f, f);
			else
				thumb.position = Vector3.Lerp((c[0] + c[3]) * 0.5f, (c[1] + c[2]) * 0.5f, f);
		}
	}
}
