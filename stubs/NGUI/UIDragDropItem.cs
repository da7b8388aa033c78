// Stand-in for NGUI's UIDragDropItem: an item dragged (or a clone of it) under UIDragDropRoot and dropped into the UIDragDropContainer under the pointer, or back where it came from.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
	public enum Restriction
	{
		None,
		Horizontal,
		Vertical,
		PressAndHold,
	}

	public Restriction restriction = Restriction.None;
	public bool cloneOnDrag = false;
	public float pressAndHoldDelay = 1f;

	protected Transform mDragged;
	protected Transform mParent;
	protected float mPressTime = 0f;
	protected bool mPressed = false;

	protected virtual void OnPress(bool isPressed)
	{
		mPressed = isPressed;
		if (isPressed)
			mPressTime = RealTime.time;
	}

	protected virtual void OnDragStart()
	{
		if (!enabled || mDragged != null)
			return;
		if (restriction == Restriction.PressAndHold && RealTime.time < mPressTime + pressAndHoldDelay)
			return;
		if (cloneOnDrag)
		{
			GameObject clone = (GameObject)Object.Instantiate(gameObject);
			clone.transform.parent = transform.parent;
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localRotation = transform.localRotation;
			clone.transform.localScale = transform.localScale;
			Destroy(clone.GetComponent<UIDragDropItem>());
			mDragged = clone.transform;
		}
		else
			mDragged = transform;
		mParent = mDragged.parent;
		if (UIDragDropRoot.root != null)
			mDragged.parent = UIDragDropRoot.root;
		UIGrid grid = mParent != null ? mParent.GetComponent<UIGrid>() : null;
		if (grid != null)
			grid.repositionNow = true;
	}

	protected virtual void OnDrag(Vector2 delta)
	{
		if (!enabled || mDragged == null)
			return;
		// Horizontal and Vertical zero the other axis of each delta here; NGUI instead declines a
		// drag whose first movement runs mostly along the other axis.
		if (restriction == Restriction.Horizontal)
			delta.y = 0f;
		else if (restriction == Restriction.Vertical)
			delta.x = 0f;
		mDragged.localPosition += new Vector3(delta.x, delta.y, 0f);
	}

	protected virtual void OnDragEnd()
	{
		if (mDragged == null)
			return;
		OnDragDropRelease(UICamera.hoveredObject);
		mDragged = null;
	}

	protected virtual void OnDragDropRelease(GameObject surface)
	{
		UIDragDropContainer container = surface != null ? NGUITools.FindInParents<UIDragDropContainer>(surface) : null;
		// A clone dropped on a container is kept here; NGUI destroys the clone on every release.
		if (container != null)
			mDragged.parent = container.reparentTarget != null ? container.reparentTarget : container.transform;
		else if (cloneOnDrag && mDragged != transform)
		{
			Destroy(mDragged.gameObject);
			return;
		}
		else
			mDragged.parent = mParent;
		UIGrid grid = mDragged.parent != null ? mDragged.parent.GetComponent<UIGrid>() : null;
		if (grid != null)
			grid.repositionNow = true;
		UITable table = mDragged.parent != null ? mDragged.parent.GetComponent<UITable>() : null;
		if (table != null)
			table.repositionNow = true;
	}
}
