// Stand-in for NGUI's UIButtonRotation: tweens the target's rotation by the hover or pressed Euler angles.
using UnityEngine;

public class UIButtonRotation : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 hover = Vector3.zero;
	public Vector3 pressed = Vector3.zero;
	public float duration = 0.2f;

	Quaternion mRot;
	bool mStarted = false;

	void Start()
	{
		if (mStarted)
			return;
		mStarted = true;
		if (tweenTarget == null)
			tweenTarget = transform;
		mRot = tweenTarget.localRotation;
	}

	void OnDisable()
	{
		if (mStarted && tweenTarget != null)
			tweenTarget.localRotation = mRot;
	}

	void OnPress(bool isPressed)
	{
		if (!enabled)
			return;
		Start();
		// Release goes back to mRot even while hovered; NGUI turns to the hover rotation then.
		TweenRotation.Begin(tweenTarget.gameObject, duration, isPressed ? mRot * Quaternion.Euler(pressed) : mRot).method = UITweener.Method.EaseInOut;
	}

	void OnHover(bool isOver)
	{
		if (!enabled)
			return;
		Start();
		TweenRotation.Begin(tweenTarget.gameObject, duration, isOver ? mRot * Quaternion.Euler(hover) : mRot).method = UITweener.Method.EaseInOut;
	}
}
