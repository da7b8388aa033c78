// Stand-in for NGUI's UIPlayAnimation: plays a clip through ActiveAnimation when triggered and fires onFinished.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class UIPlayAnimation : MonoBehaviour
{
	public static UIPlayAnimation current;

	public Animation target;
	public Animator animator;
	public string clipName;
	public Trigger trigger = Trigger.OnClick;
	public Direction playDirection = Direction.Forward;
	public bool resetOnPlay = false;
	public bool clearSelection = false;
	public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
	public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mActivated = false;

	/// <summary>
	/// The Animator or Animation found here stays enabled; NGUI disables it so that it does not
	/// play on its own.
	/// </summary>
	void Start()
	{
		if (target == null && animator == null)
			animator = GetComponentInChildren<Animator>();
		if (target == null && animator == null)
			target = GetComponentInChildren<Animation>();
	}

	void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick)
			Play(true, false);
	}

	void OnDoubleClick()
	{
		if (enabled && trigger == Trigger.OnDoubleClick)
			Play(true, false);
	}

	void OnHover(bool isOver)
	{
		if (enabled && (trigger == Trigger.OnHover || (isOver ? trigger == Trigger.OnHoverTrue : trigger == Trigger.OnHoverFalse)))
			Play(isOver, false);
	}

	void OnPress(bool isPressed)
	{
		if (enabled && (trigger == Trigger.OnPress || (isPressed ? trigger == Trigger.OnPressTrue : trigger == Trigger.OnPressFalse)))
			Play(isPressed, false);
	}

	void OnSelect(bool isSelected)
	{
		if (enabled && (trigger == Trigger.OnSelect || (isSelected ? trigger == Trigger.OnSelectTrue : trigger == Trigger.OnSelectFalse)))
			Play(true, false);
	}

	public void Play(bool forward)
	{
		Play(forward, true);
	}

	public void Play(bool forward, bool onlyIfDifferent)
	{
		if (target == null && animator == null)
			return;
		if (onlyIfDifferent)
		{
			if (mActivated == forward)
				return;
			mActivated = forward;
		}
		if (clearSelection && UICamera.selectedObject == gameObject)
			UICamera.selectedObject = null;
		Direction dir = forward ? playDirection : (Direction)(-(int)playDirection);
		ActiveAnimation anim = target != null
			? ActiveAnimation.Play(target, clipName, dir, ifDisabledOnPlay, disableWhenFinished)
			: ActiveAnimation.Play(animator, clipName, dir, ifDisabledOnPlay, disableWhenFinished);
		if (anim != null)
		{
			if (resetOnPlay)
				anim.Reset();
			EventDelegate.Add(anim.onFinished, OnFinished, true);
		}
	}

	void OnFinished()
	{
		if (current != null)
			return;
		current = this;
		EventDelegate.Execute(onFinished);
		current = null;
	}
}
