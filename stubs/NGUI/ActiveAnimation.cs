// Stand-in for NGUI's ActiveAnimation: starts a clip on an Animation or Animator and, the stand-in drawing no animation, finishes it on the next frame (onFinished, disable condition).
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public class ActiveAnimation : MonoBehaviour
{
	public static ActiveAnimation current;

	public List<EventDelegate> onFinished = new List<EventDelegate>();

	Animation mAnim;
	Animator mAnimator;
	string mClip = "";
	Direction mLastDirection = Direction.Toggle;
	Direction mDisableDirection = Direction.Toggle;
	bool mNotify = false;

	public bool isPlaying { get { return mNotify; } }

	public void Finish()
	{
		if (!mNotify)
			return;
		mNotify = false;
		current = this;
		EventDelegate.Execute(onFinished);
		current = null;
		if (mDisableDirection != Direction.Toggle && mLastDirection == mDisableDirection)
			gameObject.SetActive(false);
	}

	/// <summary>
	/// Reset does nothing in this stub, whereas NGUI's version rewinds the clip to its start or end
	/// according to the last play direction.
	/// </summary>
	public void Reset() { }

	void Update()
	{
		Finish();
		enabled = false;
	}

	void Play(string clipName, Direction playDirection)
	{
		if (playDirection == Direction.Toggle)
			playDirection = (mLastDirection != Direction.Forward) ? Direction.Forward : Direction.Reverse;
		mLastDirection = playDirection;
		mClip = clipName;
		// Direction is only recorded in mLastDirection: the clip always starts forward at normal
		// speed, whereas NGUI sets the state speed negative and starts from the end for Reverse.
		if (mAnim != null)
		{
			if (string.IsNullOrEmpty(mClip))
				mAnim.Play();
			else
				mAnim.Play(mClip);
		}
		else if (mAnimator != null && !string.IsNullOrEmpty(mClip))
			mAnimator.Play(mClip);
		mNotify = true;
		enabled = true;
	}

	static ActiveAnimation Begin(GameObject go, EnableCondition enableBeforePlay, DisableCondition disableCondition)
	{
		if (!go.activeInHierarchy)
		{
			if (enableBeforePlay != EnableCondition.EnableThenPlay)
				return null;
			go.SetActive(true);
		}
		ActiveAnimation aa = go.GetComponent<ActiveAnimation>();
		if (aa == null)
			aa = go.AddComponent<ActiveAnimation>();
		aa.mDisableDirection = (Direction)(int)disableCondition;
		aa.onFinished.Clear();
		return aa;
	}

	public static ActiveAnimation Play(Animation anim, string clipName, Direction playDirection, EnableCondition enableBeforePlay, DisableCondition disableCondition)
	{
		ActiveAnimation aa = anim == null ? null : Begin(anim.gameObject, enableBeforePlay, disableCondition);
		if (aa != null)
		{
			aa.mAnim = anim;
			aa.Play(clipName, playDirection);
		}
		return aa;
	}

	public static ActiveAnimation Play(Animation anim, string clipName, Direction playDirection)
	{
		return Play(anim, clipName, playDirection, EnableCondition.DoNothing, DisableCondition.DoNotDisable);
	}

	public static ActiveAnimation Play(Animation anim, Direction playDirection)
	{
		return Play(anim, null, playDirection, EnableCondition.DoNothing, DisableCondition.DoNotDisable);
	}

	public static ActiveAnimation Play(Animator anim, string clipName, Direction playDirection, EnableCondition enableBeforePlay, DisableCondition disableCondition)
	{
		ActiveAnimation aa = anim == null ? null : Begin(anim.gameObject, enableBeforePlay, disableCondition);
		if (aa != null)
		{
			aa.mAnimator = anim;
			aa.Play(clipName, playDirection);
		}
		return aa;
	}
}
