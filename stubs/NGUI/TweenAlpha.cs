// Stand-in for NGUI's TweenAlpha: tweens the alpha of the UIRect (widget or panel) on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	bool mCached = false;
	UIRect mRect;
	float mValue = 1f;

	public UIRect cachedRect
	{
		get
		{
			if (!mCached)
			{
				mCached = true;
				mRect = GetComponent<UIRect>();
				if (mRect == null)
					mRect = GetComponentInChildren<UIRect>();
			}
			return mRect;
		}
	}

	public float alpha { get { return value; } set { this.value = value; } }

	public float value
	{
		// Without a UIRect this stub keeps the value in mValue; NGUI's TweenAlpha also drives a
		// SpriteRenderer, Light or renderer material.
		get { return cachedRect != null ? mRect.alpha : mValue; }
		set
		{
			mValue = value;
			if (cachedRect != null)
				mRect.alpha = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Mathf.Lerp(from, to, factor);
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	public override void SetStartToCurrentValue() { from = value; }

	public override void SetEndToCurrentValue() { to = value; }
}
