// Stand-in for NGUI's UIWrapContent: lays its children out itemSize apart along the scroll view's axis and, as the panel moves, wraps the ones that leave the view to the other end (culling them if asked).
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
	public int itemSize = 100;
	public bool cullContent = true;

	Transform mTrans;
	UIPanel mPanel;
	UIScrollView mScroll;
	bool mHorizontal = false;
	List<Transform> mChildren = new List<Transform>();

	protected virtual void Start()
	{
		SortBasedOnScrollMovement();
		WrapContent();
		if (mScroll != null)
			mPanel.onClipMove = OnMove;
	}

	protected virtual void OnMove(UIPanel panel)
	{
		WrapContent();
	}

	public void SortBasedOnScrollMovement()
	{
		if (!CacheScrollView())
			return;
		CollectChildren();
		mChildren.Sort(mHorizontal ? UIGrid.SortHorizontal : UIGrid.SortVertical);
		ResetChildPositions();
	}

	public void SortAlphabetically()
	{
		if (!CacheScrollView())
			return;
		CollectChildren();
		mChildren.Sort(UIGrid.SortByName);
		ResetChildPositions();
	}

	void CollectChildren()
	{
		mChildren.Clear();
		for (int i = 0; i < mTrans.childCount; ++i)
			mChildren.Add(mTrans.GetChild(i));
	}

	protected bool CacheScrollView()
	{
		mTrans = transform;
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		mScroll = mPanel != null ? mPanel.GetComponent<UIScrollView>() : null;
		if (mScroll == null)
			return false;
		if (mScroll.movement == UIScrollView.Movement.Horizontal)
			mHorizontal = true;
		else if (mScroll.movement == UIScrollView.Movement.Vertical)
			mHorizontal = false;
		else
			return false;
		return true;
	}

	void ResetChildPositions()
	{
		for (int i = 0; i < mChildren.Count; ++i)
			mChildren[i].localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
	}

	public void WrapContent()
	{
		if (mPanel == null || mScroll == null)
			return;
		float extents = itemSize * mChildren.Count * 0.5f;
		Vector3[] corners = mPanel.worldCorners;
		for (int i = 0; i < 4; ++i)
			corners[i] = mTrans.InverseTransformPoint(corners[i]);
		Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);
		float ext2 = extents * 2f;
		int axis = mHorizontal ? 0 : 1;
		float min = corners[0][axis] - itemSize;
		float max = corners[2][axis] + itemSize;
		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			if (t == null)
				continue;
			Vector3 pos = t.localPosition;
			float distance = pos[axis] - center[axis];
			if (distance < -extents)
			{
				pos[axis] += ext2;
				t.localPosition = pos;
				// Wrapped children are only moved and renamed here; NGUI's class also hands each
				// one to its onInitializeItem callback and keeps indices within minIndex and
				// maxIndex, which this stub lacks.
				t.name = Mathf.RoundToInt(pos[axis] / itemSize).ToString();
			}
			else if (distance > extents)
			{
				pos[axis] -= ext2;
				t.localPosition = pos;
				t.name = Mathf.RoundToInt(pos[axis] / itemSize).ToString();
			}
			if (cullContent)
			{
				float d = pos[axis] - center[axis] + (axis == 0 ? mPanel.clipOffset.x : mPanel.clipOffset.y) - mTrans.localPosition[axis];
				if (!UICamera.IsPressed(t.gameObject))
					NGUITools.SetActive(t.gameObject, d > min && d < max, false);
			}
		}
	}
}
