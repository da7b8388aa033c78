// Stand-in for NGUI's UIPlayTween: plays the tweens of a group on a target when triggered and fires onFinished when they are all done.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
	public static UIPlayTween current;

	public GameObject tweenTarget;
	public int tweenGroup = 0;
	public Trigger trigger = Trigger.OnClick;
	public Direction playDirection = Direction.Forward;
	public bool resetOnPlay = false;
	public bool resetIfDisabled = false;
	public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
	public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
	public bool includeChildren = false;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	UITweener[] mTweens;
	int mActive = 0;

	void Start()
	{
		if (tweenTarget == null)
			tweenTarget = gameObject;
		if (trigger == Trigger.OnActivate || trigger == Trigger.OnActivateTrue || trigger == Trigger.OnActivateFalse)
		{
			UIToggle toggle = GetComponent<UIToggle>();
			if (toggle != null)
				EventDelegate.Add(toggle.onChange, OnToggle);
		}
	}

	void OnToggle()
	{
		bool val = UIToggle.current != null && UIToggle.current.value;
		if (trigger == Trigger.OnActivate || (val ? trigger == Trigger.OnActivateTrue : trigger == Trigger.OnActivateFalse))
			Play(val);
	}

	void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick)
			Play(true);
	}

	void OnDoubleClick()
	{
		if (enabled && trigger == Trigger.OnDoubleClick)
			Play(true);
	}

	void OnHover(bool isOver)
	{
		if (enabled && (trigger == Trigger.OnHover || (isOver ? trigger == Trigger.OnHoverTrue : trigger == Trigger.OnHoverFalse)))
			Play(isOver);
	}

	void OnPress(bool isPressed)
	{
		if (enabled && (trigger == Trigger.OnPress || (isPressed ? trigger == Trigger.OnPressTrue : trigger == Trigger.OnPressFalse)))
			Play(isPressed);
	}

	void OnSelect(bool isSelected)
	{
		if (enabled && (trigger == Trigger.OnSelect || (isSelected ? trigger == Trigger.OnSelectTrue : trigger == Trigger.OnSelectFalse)))
			Play(true);
	}

	public void Play(bool forward)
	{
		mActive = 0;
		GameObject go = (tweenTarget == null) ? gameObject : tweenTarget;
		if (!go.activeInHierarchy)
		{
			if (ifDisabledOnPlay != EnableCondition.EnableThenPlay)
				return;
			go.SetActive(true);
		}
		mTweens = includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>();
		if (mTweens.Length == 0)
		{
			if (disableWhenFinished != DisableCondition.DoNotDisable)
				go.SetActive(false);
			return;
		}
		if (playDirection == Direction.Reverse)
			forward = !forward;
		foreach (UITweener tw in mTweens)
		{
			if (tw.tweenGroup != tweenGroup)
				continue;
			++mActive;
			EventDelegate.Add(tw.onFinished, OnFinished, true);
			if (playDirection == Direction.Toggle)
				tw.Toggle();
			else
			{
				if (resetOnPlay || (resetIfDisabled && !tw.enabled))
				{
					tw.Play(forward);
					tw.ResetToBeginning();
				}
				tw.Play(forward);
			}
		}
	}

	void OnFinished()
	{
		if (--mActive > 0 || current != null)
			return;
		current = this;
		EventDelegate.Execute(onFinished);
		UITweener tw = UITweener.current;
		if (disableWhenFinished != DisableCondition.DoNotDisable && tw != null && (int)tw.direction == (int)disableWhenFinished)
			((tweenTarget == null) ? gameObject : tweenTarget).SetActive(false);
		current = null;
	}
}
