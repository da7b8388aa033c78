// Stand-in for NGUI's SpringPanel: springs a panel (transform and clip offset together) to a target position, then calls onFinished and onFinishedEx.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();
	public delegate void OnFinishedEx(int type, Vector3 pos);

	public static SpringPanel current;

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;
	public OnFinishedEx onFinishedEx;

	UIPanel mPanel;
	Transform mTrans;
	UIScrollView mDrag;

	void Start()
	{
		mPanel = GetComponent<UIPanel>();
		mDrag = GetComponent<UIScrollView>();
		mTrans = transform;
	}

	void Update()
	{
		AdvanceTowardsPosition();
	}

	protected virtual void AdvanceTowardsPosition()
	{
		if (mTrans == null)
			Start();
		bool trigger = false;
		Vector3 before = mTrans.localPosition;
		Vector3 after = NGUIMath.SpringLerp(before, target, strength, RealTime.deltaTime);
		if ((after - target).sqrMagnitude < 0.01f)
		{
			after = target;
			enabled = false;
			trigger = true;
		}
		mTrans.localPosition = after;
		Vector3 offset = after - before;
		if (mPanel != null)
		{
			Vector2 cr = mPanel.clipOffset;
			cr.x -= offset.x;
			cr.y -= offset.y;
			mPanel.clipOffset = cr;
		}
		if (mDrag != null)
			mDrag.UpdateScrollbars(false);
		if (!trigger)
			return;
		current = this;
		if (onFinished != null)
			onFinished();
		if (onFinishedEx != null)
			onFinishedEx(0, after);
		current = null;
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null)
			sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}
