// Stand-in for NGUI's UITooltip: the tooltip text and its fade in and out.
using UnityEngine;

public class UITooltip : MonoBehaviour
{
	protected static UITooltip mInstance;

	public Camera uiCamera;
	public UILabel text;
	public UISprite background;
	public float appearSpeed = 10f;
	public bool scalingTransitions = true;

	protected float mTarget = 0f;
	protected float mCurrent = 0f;

	public static bool isVisible { get { return mInstance != null && mInstance.mTarget == 1f; } }

	void Awake() { mInstance = this; }

	void OnDestroy() { mInstance = null; }

	void Update()
	{
		if (mCurrent != mTarget)
		{
			mCurrent = Mathf.Lerp(mCurrent, mTarget, RealTime.deltaTime * appearSpeed);
			if (Mathf.Abs(mCurrent - mTarget) < 0.001f)
				mCurrent = mTarget;
			if (text != null)
				text.alpha = mCurrent;
			if (background != null)
				background.alpha = mCurrent;
		}
	}

	/// <summary>
	/// Only sets the text and the fade target. NGUI also moves the tooltip beside the pointer and
	/// sizes the background to fit the text.
	/// </summary>
	public static void ShowText(string tooltipText)
	{
		if (mInstance == null)
			return;
		if (mInstance.text != null && !string.IsNullOrEmpty(tooltipText))
		{
			mInstance.mTarget = 1f;
			mInstance.text.text = tooltipText;
		}
		else
			mInstance.mTarget = 0f;
	}
}
