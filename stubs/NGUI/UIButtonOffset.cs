// Stand-in for NGUI's UIButtonOffset: tweens the target's position by the hover or pressed offset.
using UnityEngine;

public class UIButtonOffset : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 hover = Vector3.zero;
	public Vector3 pressed = new Vector3(2f, -2f);
	public float duration = 0.2f;

	Vector3 mPos;
	bool mStarted = false;

	void Start()
	{
		if (mStarted)
			return;
		mStarted = true;
		if (tweenTarget == null)
			tweenTarget = transform;
		mPos = tweenTarget.localPosition;
	}

	void OnDisable()
	{
		if (mStarted && tweenTarget != null)
			tweenTarget.localPosition = mPos;
	}

	void OnPress(bool isPressed)
	{
		if (!enabled)
			return;
		Start();
		// Release goes back to mPos even while hovered; NGUI tweens to the hover offset then.
		TweenPosition.Begin(tweenTarget.gameObject, duration, isPressed ? mPos + pressed : mPos).method = UITweener.Method.EaseInOut;
	}

	void OnHover(bool isOver)
	{
		if (!enabled)
			return;
		Start();
		TweenPosition.Begin(tweenTarget.gameObject, duration, isOver ? mPos + hover : mPos).method = UITweener.Method.EaseInOut;
	}
}
