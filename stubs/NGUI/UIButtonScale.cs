// Stand-in for NGUI's UIButtonScale: tweens the target's scale by the hover or pressed factors.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
	public float duration = 0.2f;

	Vector3 mScale;
	bool mStarted = false;

	void Start()
	{
		if (mStarted)
			return;
		mStarted = true;
		if (tweenTarget == null)
			tweenTarget = transform;
		mScale = tweenTarget.localScale;
	}

	void OnDisable()
	{
		if (mStarted && tweenTarget != null)
			tweenTarget.localScale = mScale;
	}

	Vector3 Scaled(Vector3 f)
	{
		return new Vector3(mScale.x * f.x, mScale.y * f.y, mScale.z * f.z);
	}

	void OnPress(bool isPressed)
	{
		if (!enabled)
			return;
		Start();
		// Release goes back to mScale even while hovered; NGUI scales to the hover factors then.
		TweenScale.Begin(tweenTarget.gameObject, duration, isPressed ? Scaled(pressed) : mScale).method = UITweener.Method.EaseInOut;
	}

	void OnHover(bool isOver)
	{
		if (!enabled)
			return;
		Start();
		TweenScale.Begin(tweenTarget.gameObject, duration, isOver ? Scaled(hover) : mScale).method = UITweener.Method.EaseInOut;
	}
}
