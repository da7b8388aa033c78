// Stand-in for NGUI's UICenterOnChild: springs the parent scroll view so that the child closest to the view's centre (or a given one) sits in the centre.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public float nextPageThreshold = 0f;
	public SpringPanel.OnFinished onFinished;
	public OnCenterCallback onCenter;

	UIScrollView mScrollView;
	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	void Start()
	{
		Recenter();
	}

	void OnDragFinished()
	{
		if (enabled)
			Recenter();
	}

	bool FindScrollView()
	{
		if (mScrollView == null)
		{
			mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
			if (mScrollView == null)
				return false;
			mScrollView.onDragFinished = OnDragFinished;
		}
		return mScrollView.panel != null;
	}

	public void Recenter()
	{
		if (!FindScrollView())
			return;
		Transform trans = transform;
		if (trans.childCount == 0)
			return;
		Vector3[] corners = mScrollView.panel.worldCorners;
		Vector3 panelCenter = (corners[2] + corners[0]) * 0.5f;
		Vector3 pickingPoint = panelCenter - mScrollView.currentMomentum * (mScrollView.momentumAmount * 0.1f);
		mScrollView.currentMomentum = Vector3.zero;
		// This stub never reads nextPageThreshold, so a drag never moves on to the next child;
		// NGUI's UICenterOnChild uses it to page over once the drag is long enough.
		float min = float.MaxValue;
		Transform closest = null;
		for (int i = 0; i < trans.childCount; ++i)
		{
			Transform t = trans.GetChild(i);
			if (!t.gameObject.activeInHierarchy)
				continue;
			float sqrDist = (t.position - pickingPoint).sqrMagnitude;
			if (sqrDist < min)
			{
				min = sqrDist;
				closest = t;
			}
		}
		CenterOn(closest, panelCenter);
	}

	void CenterOn(Transform target, Vector3 panelCenter)
	{
		if (target != null && mScrollView != null && mScrollView.panel != null)
		{
			Transform panelTrans = mScrollView.panel.transform;
			mCenteredObject = target.gameObject;
			Vector3 localOffset = panelTrans.InverseTransformPoint(target.position) - panelTrans.InverseTransformPoint(panelCenter);
			if (!mScrollView.canMoveHorizontally)
				localOffset.x = 0f;
			if (!mScrollView.canMoveVertically)
				localOffset.y = 0f;
			localOffset.z = 0f;
			SpringPanel.Begin(panelTrans.gameObject, panelTrans.localPosition - localOffset, springStrength).onFinished = onFinished;
		}
		else
			mCenteredObject = null;
		if (onCenter != null)
			onCenter(mCenteredObject);
	}

	public void CenterOn(Transform target)
	{
		if (!FindScrollView())
			return;
		Vector3[] corners = mScrollView.panel.worldCorners;
		CenterOn(target, (corners[2] + corners[0]) * 0.5f);
	}
}
