/*
 * On Awake, each child becomes an item tagged with its child index. Every BoxCollider beneath it,
 * inactive ones included, gets a listener that forwards clicks, presses and double-clicks to the
 * list's delegates, passing the collider's GameObject rather than the item. Children added later
 * get neither.
 */
using UnityEngine;

public class UIFixedList : MonoBehaviour
{
	public class UIFixedListItem : MonoBehaviour
	{
		public int mItemIndex;
	}

	public class UIFixedListEventListener : MonoBehaviour
	{
		public UIFixedList list;

		void OnClick()
		{
			if (list != null && list.onClick != null)
				list.onClick(gameObject);
		}

		void OnPress(bool state)
		{
			if (list != null && list.onPress != null)
				list.onPress(gameObject, state);
		}

		void OnDoubleClick()
		{
			if (list != null && list.onDoubleClick != null)
				list.onDoubleClick(gameObject);
		}
	}

	public GameObject TemplateItem;
	public UIEventListener.VoidDelegate onClick;
	public UIEventListener.BoolDelegate onPress;
	public UIEventListener.VoidDelegate onDoubleClick;

	void Awake()
	{
		if (TemplateItem == null && transform.childCount > 0)
			TemplateItem = transform.GetChild(0).gameObject;
		for (int i = 0; i < transform.childCount; ++i)
		{
			GameObject item = transform.GetChild(i).gameObject;
			UIFixedListItem fitem = item.GetComponent<UIFixedListItem>();
			if (fitem == null)
				fitem = item.AddComponent<UIFixedListItem>();
			// The index is the child's position at Awake and is not updated if children are
			// reordered.
			fitem.mItemIndex = i;
			foreach (BoxCollider c in item.GetComponentsInChildren<BoxCollider>(true))
			{
				UIFixedListEventListener l = c.gameObject.GetComponent<UIFixedListEventListener>();
				if (l == null)
					l = c.gameObject.AddComponent<UIFixedListEventListener>();
				l.list = this;
			}
		}
	}

	public int getCount()
	{
		return transform.childCount;
	}

	public Transform getItem(int index)
	{
		// Out-of-range indexes return null rather than throwing.
		if (index < 0 || index >= transform.childCount)
			return null;
		return transform.GetChild(index);
	}
}
