// Stand-in for NGUI's UIToggle: a checked state that fires onChange, with groups in which only one toggle is checked.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
	public static BetterList<UIToggle> list = new BetterList<UIToggle>();
	public static UIToggle current;

	public int group = 0;
	public UIWidget activeSprite;
	public Animation activeAnimation;
	public bool startsActive = false;
	public bool instantTween = false;
	public bool optionCanBeNone = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive = true;
	bool mStarted = false;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted)
				startsActive = value;
			else if (group == 0 || value || optionCanBeNone)
				Set(value);
		}
	}

	public bool isChecked { get { return value; } set { this.value = value; } }

	public static UIToggle GetActiveToggle(int group)
	{
		for (int i = 0; i < list.size; ++i)
		{
			UIToggle toggle = list[i];
			if (toggle != null && toggle.group == group && toggle.mIsActive)
				return toggle;
		}
		return null;
	}

	void OnEnable()
	{
		list.Add(this);
	}

	void OnDisable()
	{
		list.Remove(this);
	}

	void Start()
	{
		if (mStarted)
			return;
		mIsActive = !startsActive;
		mStarted = true;
		bool instant = instantTween;
		instantTween = true;
		Set(startsActive);
		instantTween = instant;
	}

	void OnClick()
	{
		if (enabled)
			value = !value;
	}

	void Set(bool state)
	{
		if (!mStarted)
		{
			mIsActive = state;
			startsActive = state;
			if (activeSprite != null)
				activeSprite.alpha = state ? 1f : 0f;
			return;
		}
		if (mIsActive == state)
			return;
		if (group != 0 && state)
		{
			for (int i = 0, imax = list.size; i < imax; )
			{
				UIToggle cb = list[i];
				if (cb != this && cb != null && cb.group == group)
					cb.Set(false);
				if (list.size != imax)
				{
					imax = list.size;
					i = 0;
				}
				else
					++i;
			}
		}
		mIsActive = state;
		if (activeSprite != null)
		{
			if (instantTween || !gameObject.activeInHierarchy)
				activeSprite.alpha = mIsActive ? 1f : 0f;
			else
				TweenAlpha.Begin(activeSprite.gameObject, 0.15f, mIsActive ? 1f : 0f);
		}
		if (current == null)
		{
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
		if (activeAnimation != null)
		{
			ActiveAnimation aa = ActiveAnimation.Play(activeAnimation, null, state ? Direction.Forward : Direction.Reverse, EnableCondition.DoNothing, DisableCondition.DoNotDisable);
			if (aa != null && (instantTween || !gameObject.activeInHierarchy))
				aa.Finish();
		}
	}
}
