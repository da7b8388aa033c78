/*
 * Runs a long list on a fixed set of child objects: each child shows data index mFirstIndex plus
 * its position, and onUpdateItem is called to fill it when that index changes. The children and
 * their box colliders are collected lazily once, in Awake or on the first public call. Clicks,
 * presses and double clicks on those colliders reach the list's delegates with the collider's
 * GameObject. setCount and setFirstIndex clamp the window and then call Refresh, which hides
 * children past the end of the data.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIScrollList : MonoBehaviour
{
	public class UIScrollListItem : MonoBehaviour
	{
		/// <summary>
		/// Data index the item shows, or -1 while hidden.
		/// </summary>
		public int mItemIndex = -1;
	}

	class UIScrollListEventListener : MonoBehaviour
	{
		public UIScrollList list;

		void OnClick()
		{
			if (list != null && list.onClick != null) {
				list.onClick(gameObject);
			}
		}

		void OnPress(bool state)
		{
			if (list != null && list.onPress != null) {
				list.onPress(gameObject, state);
			}
		}

		void OnDoubleClick()
		{
			if (list != null && list.onDoubleClick != null) {
				list.onDoubleClick(gameObject);
			}
		}
	}

	public delegate void UpdateItemDelegate(Transform item, int index);

	public UpdateItemDelegate onUpdateItem;
	public UIEventListener.VoidDelegate onClick;
	public UIEventListener.BoolDelegate onPress;
	public UIEventListener.VoidDelegate onDoubleClick;

	List<UIScrollListItem> mItems;
	int mCount = 0;
	int mFirstIndex = 0;

	void Awake()
	{
		InitItems();
	}

	/// <summary>
	/// Only children present at the first call are used; children added later never join. Colliders
	/// are searched including inactive ones, so hidden items get listeners too.
	/// </summary>
	void InitItems()
	{
		if (mItems != null) {
			return;
		}
		mItems = new List<UIScrollListItem>();
		for (int i = 0; i < transform.childCount; ++i) {
			GameObject go = transform.GetChild(i).gameObject;
			UIScrollListItem item = go.GetComponent<UIScrollListItem>();
			if (item == null) {
				item = go.AddComponent<UIScrollListItem>();
			}
			mItems.Add(item);
			foreach (BoxCollider c in go.GetComponentsInChildren<BoxCollider>(true)) {
				UIScrollListEventListener l = c.gameObject.GetComponent<UIScrollListEventListener>();
				if (l == null) {
					l = c.gameObject.AddComponent<UIScrollListEventListener>();
				}
				l.list = this;
			}
		}
		// In Awake mCount is still 0, so this deactivates every item.
		Refresh(true);
	}

	public void setCount(int count)
	{
		InitItems();
		mCount = Mathf.Max(0, count);
		// The first index can reach count minus the number of items: with 10 entries and 4 items
		// it is clamped to 0..6, and with fewer entries than items it is always 0.
		mFirstIndex = Mathf.Clamp(mFirstIndex, 0, Mathf.Max(0, mCount - mItems.Count));
		Refresh(true);
	}

	public int getFirstIndex()
	{
		return mFirstIndex;
	}

	public void setFirstIndex(int index)
	{
		InitItems();
		mFirstIndex = Mathf.Clamp(index, 0, Mathf.Max(0, mCount - mItems.Count));
		Refresh(false);
	}

	public void scrollToBegin()
	{
		setFirstIndex(0);
	}

	public void scrollToEnd()
	{
		// mCount is clamped down to the start of the last full window, 6 in the example above.
		setFirstIndex(mCount);
	}

	public void forceUpdate()
	{
		InitItems();
		Refresh(true);
	}

	/// <summary>
	/// Returns the item now showing that data index, or null when the index is outside the window.
	/// </summary>
	public Transform getItem(int index)
	{
		InitItems();
		foreach (UIScrollListItem item in mItems) {
			if (item.mItemIndex == index) {
				return item.transform;
			}
		}
		return null;
	}

	/// <summary>
	/// With force every visible item is refilled; otherwise only items whose index changed are, so
	/// setting the same first index again makes no callbacks.
	/// </summary>
	void Refresh(bool force)
	{
		for (int i = 0; i < mItems.Count; ++i) {
			UIScrollListItem item = mItems[i];
			int index = mFirstIndex + i;
			bool show = index < mCount;
			NGUITools.SetActive(item.gameObject, show);
			if (!show) {
				item.mItemIndex = -1;
			}
			else if (force || item.mItemIndex != index) {
				item.mItemIndex = index;
				if (onUpdateItem != null) {
					onUpdateItem(item.transform, index);
				}
			}
		}
	}
}
