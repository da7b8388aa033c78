// Stand-in for NGUI's UIButton: the button colour behaviour of UIButtonColor under NGUI's button type, with its state sprites and onClick delegates.
using System.Collections.Generic;

public class UIButton : UIButtonColor
{
	public static UIButton current;

	public bool dragHighlight = false;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;
	public bool pixelSnap = false;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	protected UISprite mSprite;
	protected string mNormalSprite;

	public string normalSprite
	{
		get
		{
			if (!mInitDone)
				OnInit();
			return mNormalSprite;
		}
		set
		{
			if (!mInitDone)
				OnInit();
			mNormalSprite = value;
			if (mState == State.Normal)
				SetSprite(value);
		}
	}

	protected override void OnInit()
	{
		base.OnInit();
		mSprite = mWidget as UISprite;
		if (mSprite != null)
			mNormalSprite = mSprite.spriteName;
	}

	/// <summary>
	/// Here isEnabled is the one from UIButtonColor, which reads only the component's enabled flag;
	/// NGUI's UIButton overrides it so that an enabled collider is also required.
	/// </summary>
	protected virtual void OnClick()
	{
		if (current == null && isEnabled)
		{
			current = this;
			EventDelegate.Execute(onClick);
			current = null;
		}
	}

	public override void SetState(State state, bool instant)
	{
		base.SetState(state, instant);
		SetSprite(state == State.Hover ? hoverSprite : state == State.Pressed ? pressedSprite : state == State.Disabled ? disabledSprite : mNormalSprite);
	}

	protected void SetSprite(string sp)
	{
		if (mSprite != null && !string.IsNullOrEmpty(sp) && mSprite.spriteName != sp)
		{
			mSprite.spriteName = sp;
			if (pixelSnap)
				mSprite.MakePixelPerfect();
		}
	}
}
