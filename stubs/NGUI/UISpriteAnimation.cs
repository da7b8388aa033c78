// Stand-in for NGUI's UISpriteAnimation: cycles a UISprite through the atlas sprites that share a name prefix.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	protected int mFPS = 30;
	protected string mPrefix = "";
	protected bool mLoop = true;
	protected bool mSnap = true;
	protected UISprite mSprite;
	protected float mDelta = 0f;
	protected int mIndex = 0;
	protected bool mActive = true;
	protected List<string> mSpriteNames = new List<string>();

	public int frames { get { return mSpriteNames.Count; } }

	public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }

	public string namePrefix { get { return mPrefix; } set { if (mPrefix != value) { mPrefix = value; RebuildSpriteList(); } } }

	public bool loop { get { return mLoop; } set { mLoop = value; } }

	public bool isPlaying { get { return mActive; } }

	protected virtual void Start() { RebuildSpriteList(); }

	protected virtual void Update()
	{
		if (mActive && mSpriteNames.Count > 1 && mFPS > 0)
		{
			mDelta += RealTime.deltaTime;
			float rate = 1f / mFPS;
			if (rate < mDelta)
			{
				mDelta = (rate > 0f) ? mDelta - rate : 0f;
				if (++mIndex >= mSpriteNames.Count)
				{
					mIndex = 0;
					mActive = mLoop;
				}
				if (mActive)
				{
					mSprite.spriteName = mSpriteNames[mIndex];
					if (mSnap)
						mSprite.MakePixelPerfect();
				}
			}
		}
	}

	public void RebuildSpriteList()
	{
		if (mSprite == null)
			mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();
		if (mSprite != null && mSprite.atlas != null)
		{
			foreach (UISpriteData sprite in mSprite.atlas.spriteList)
				if (string.IsNullOrEmpty(mPrefix) || sprite.name.StartsWith(mPrefix))
					mSpriteNames.Add(sprite.name);
			mSpriteNames.Sort();
		}
	}

	public void Reset()
	{
		mActive = true;
		mIndex = 0;
		if (mSprite != null && mSpriteNames.Count > 0)
		{
			mSprite.spriteName = mSpriteNames[mIndex];
			if (mSnap)
				mSprite.MakePixelPerfect();
		}
	}
}
