// Stand-in for NGUI's SpringPosition: springs a transform's local or world position to a target, then calls onFinished.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
	public delegate void OnFinished();

	public static SpringPosition current;

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public bool worldSpace = false;
	public bool ignoreTimeScale = false;
	public bool updateScrollView = false;
	public OnFinished onFinished;

	Transform mTrans;
	float mThreshold = 0f;
	UIScrollView mSv;

	void Start()
	{
		mTrans = transform;
		if (updateScrollView)
			mSv = NGUITools.FindInParents<UIScrollView>(gameObject);
	}

	void Update()
	{
		if (mTrans == null)
			Start();
		float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
		Vector3 pos = worldSpace ? mTrans.position : mTrans.localPosition;
		if (mThreshold == 0f)
			mThreshold = (target - pos).sqrMagnitude * 0.001f;
		pos = NGUIMath.SpringLerp(pos, target, strength, delta);
		bool done = mThreshold >= (target - pos).sqrMagnitude;
		if (done)
			pos = target;
		if (worldSpace)
			mTrans.position = pos;
		else
			mTrans.localPosition = pos;
		if (mSv != null)
			mSv.UpdateScrollbars(true);
		if (!done)
			return;
		enabled = false;
		current = this;
		// Only this delegate is called; NGUI's SpringPosition also sends callWhenFinished to an
		// eventReceiver object, which this stub lacks.
		if (onFinished != null)
			onFinished();
		current = null;
	}

	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if (sp == null)
			sp = go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		if (!sp.enabled)
		{
			sp.mThreshold = 0f;
			sp.enabled = true;
		}
		return sp;
	}
}
