// Stand-in for NGUI's UIButtonColor: tweens the target widget's colour to the normal, hover, pressed or disabled colour of its state.
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
	public enum State
	{
		Normal,
		Hover,
		Pressed,
		Disabled,
	}

	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;
	public float duration = 0.2f;

	protected Color mStartingColor;
	protected Color mDefaultColor;
	protected bool mInitDone = false;
	protected UIWidget mWidget;
	protected State mState = State.Normal;

	public State state { get { return mState; } set { SetState(value, false); } }

	public Color defaultColor
	{
		get
		{
			if (!mInitDone)
				OnInit();
			return mDefaultColor;
		}
		set
		{
			if (!mInitDone)
				OnInit();
			mDefaultColor = value;
			if (mState == State.Normal)
				UpdateColor(false);
		}
	}

	public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }

	public void ResetDefaultColor()
	{
		defaultColor = mStartingColor;
	}

	protected virtual void OnInit()
	{
		mInitDone = true;
		if (tweenTarget == null)
			tweenTarget = gameObject;
		// Here only a UIWidget supplies the default colour, so without one it stays at the field's
		// default; NGUI's UIButtonColor can also take it from a renderer's material or a Light.
		mWidget = tweenTarget.GetComponent<UIWidget>();
		if (mWidget != null)
			mDefaultColor = mWidget.color;
		mStartingColor = mDefaultColor;
	}

	protected virtual void Start()
	{
		if (!mInitDone)
			OnInit();
		if (!isEnabled)
			SetState(State.Disabled, true);
	}

	protected virtual void OnDisable()
	{
		if (mInitDone && tweenTarget != null)
			SetState(State.Normal, true);
	}

	protected virtual void OnHover(bool isOver)
	{
		if (isEnabled)
			SetState(isOver ? State.Hover : State.Normal, false);
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (isEnabled)
			SetState(isPressed ? State.Pressed : State.Normal, false);
	}

	public virtual void SetState(State state, bool instant)
	{
		if (!mInitDone)
			OnInit();
		if (mState != state)
		{
			mState = state;
			UpdateColor(instant);
		}
	}

	public void UpdateColor(bool instant)
	{
		if (!mInitDone)
			OnInit();
		if (tweenTarget == null)
			return;
		Color c = mState == State.Hover ? hover : mState == State.Pressed ? pressed : mState == State.Disabled ? disabledColor : mDefaultColor;
		TweenColor tc = TweenColor.Begin(tweenTarget, instant ? 0f : duration, c);
		if (instant && tc != null)
		{
			tc.value = c;
			tc.enabled = false;
		}
	}
}
