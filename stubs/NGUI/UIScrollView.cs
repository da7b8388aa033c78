// Stand-in for NGUI's UIScrollView: moves its panel (transform and clip offset together) over the content bounds by drag, momentum, scroll bars, drag amount or distance, restricted within the panel with a spring.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
		Custom,
	}

	public enum DragEffect
	{
		None,
		Momentum,
		MomentumAndSpring,
	}

	public enum ShowCondition
	{
		Always,
		OnlyIfNeeded,
		WhenDragging,
	}

	public delegate void OnDragNotification();

	public static BetterList<UIScrollView> list = new BetterList<UIScrollView>();

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool restrictWithinPanel = true;
	public bool disableDragIfFits = false;
	public bool smoothDragStart = true;
	public bool iOSDragEmulation = true;
	public float scrollWheelFactor = 0.25f;
	public float momentumAmount = 35f;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;
	/// <summary>
	/// Never read in this stub; NGUI fades the scroll bars' alpha each LateUpdate according to this
	/// condition.
	/// </summary>
	public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;
	public Vector2 customMovement = new Vector2(1f, 0f);
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
	public GameObject verticalTipTop;
	public GameObject verticalTipBottom;
	public GameObject horizontalTipLeft;
	public GameObject horizontalTipRight;
	public OnDragNotification onDragFinished;

	protected Transform mTrans;
	protected UIPanel mPanel;
	protected bool mPressed = false;
	protected Vector3 mMomentum = Vector3.zero;
	protected float mScroll = 0f;
	protected Bounds mBounds;
	protected bool mCalculatedBounds = false;
	protected bool mIgnoreCallbacks = false;
	protected bool mDragStarted = false;

	public UIPanel panel { get { Cache(); return mPanel; } }

	public bool isDragging { get { return mPressed && mDragStarted; } }

	public virtual Bounds bounds
	{
		get
		{
			if (!mCalculatedBounds && Cache())
			{
				mCalculatedBounds = true;
				mBounds = NGUIMath.CalculateRelativeWidgetBounds(mTrans, mTrans);
			}
			return mBounds;
		}
	}

	public bool canMoveHorizontally
	{
		get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); }
	}

	public bool canMoveVertically
	{
		get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); }
	}

	public virtual bool shouldMoveHorizontally { get { return ContentOverflow(0) > 0; } }

	public virtual bool shouldMoveVertically { get { return ContentOverflow(1) > 0; } }

	protected virtual bool shouldMove
	{
		get
		{
			if (!disableDragIfFits)
				return true;
			return (canMoveHorizontally && shouldMoveHorizontally) || (canMoveVertically && shouldMoveVertically);
		}
	}

	public Vector3 currentMomentum { get { return mMomentum; } set { mMomentum = value; } }

	bool Cache()
	{
		if (mTrans == null)
			mTrans = transform;
		if (mPanel == null)
			mPanel = GetComponent<UIPanel>();
		return mPanel != null;
	}

	int ContentOverflow(int axis)
	{
		if (!Cache())
			return 0;
		float size = axis == 0 ? bounds.size.x : bounds.size.y;
		if (mPanel.clipping == UIDrawCall.Clipping.SoftClip)
			size += (axis == 0 ? mPanel.clipSoftness.x : mPanel.clipSoftness.y) * 2f;
		return Mathf.RoundToInt(size - (axis == 0 ? mPanel.width : mPanel.height));
	}

	void OnEnable()
	{
		list.Add(this);
	}

	void OnDisable()
	{
		list.Remove(this);
	}

	protected virtual void Start()
	{
		if (horizontalScrollBar != null)
			EventDelegate.Add(horizontalScrollBar.onChange, OnScrollBar);
		if (verticalScrollBar != null)
			EventDelegate.Add(verticalScrollBar.onChange, OnScrollBar);
		UpdateScrollbars(true);
	}

	public bool RestrictWithinBounds(bool instant)
	{
		return RestrictWithinBounds(instant, true, true);
	}

	public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
	{
		if (!Cache())
			return false;
		Bounds b = bounds;
		Vector3 constraint = mPanel.CalculateConstrainOffset(b.min, b.max);
		if (!horizontal)
			constraint.x = 0f;
		if (!vertical)
			constraint.y = 0f;
		if (constraint.sqrMagnitude <= 0.1f)
			return false;
		if (!instant && dragEffect == DragEffect.MomentumAndSpring)
		{
			Vector3 pos = mTrans.localPosition + constraint;
			pos.x = Mathf.RoundToInt(pos.x);
			pos.y = Mathf.RoundToInt(pos.y);
			SpringPanel.Begin(mPanel.gameObject, pos, 13f).strength = 8f;
		}
		else
		{
			MoveRelative(constraint);
			if (Mathf.Abs(constraint.x) > 0.01f)
				mMomentum.x = 0f;
			if (Mathf.Abs(constraint.y) > 0.01f)
				mMomentum.y = 0f;
			if (Mathf.Abs(constraint.z) > 0.01f)
				mMomentum.z = 0f;
			mScroll = 0f;
		}
		return true;
	}

	public void DisableSpring()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null)
			sp.enabled = false;
	}

	public void UpdateScrollbars()
	{
		UpdateScrollbars(true);
	}

	public virtual void UpdateScrollbars(bool recalculateBounds)
	{
		if (!Cache())
			return;
		if (recalculateBounds)
			mCalculatedBounds = false;
		Bounds b = bounds;
		Vector4 clip = mPanel.finalClipRegion;
		Vector2 soft = mPanel.clipping == UIDrawCall.Clipping.SoftClip ? mPanel.clipSoftness : Vector2.zero;
		float hx = clip.z * 0.5f - soft.x;
		float hy = clip.w * 0.5f - soft.y;
		float left = (clip.x - hx) - b.min.x;
		float right = b.max.x - (clip.x + hx);
		float bottom = (clip.y - hy) - b.min.y;
		float top = b.max.y - (clip.y + hy);
		if (horizontalTipLeft != null)
			horizontalTipLeft.SetActive(canMoveHorizontally && left > 1f);
		if (horizontalTipRight != null)
			horizontalTipRight.SetActive(canMoveHorizontally && right > 1f);
		if (verticalTipTop != null)
			verticalTipTop.SetActive(canMoveVertically && top > 1f);
		if (verticalTipBottom != null)
			verticalTipBottom.SetActive(canMoveVertically && bottom > 1f);
		mIgnoreCallbacks = true;
		if (horizontalScrollBar != null && b.size.x > 0f)
			UpdateScrollbar(horizontalScrollBar, left, right, b.size.x, hx * 2f);
		if (verticalScrollBar != null && b.size.y > 0f)
			UpdateScrollbar(verticalScrollBar, top, bottom, b.size.y, hy * 2f);
		mIgnoreCallbacks = false;
	}

	/// <summary>
	/// When the view is at least as large as the content, the value is left unchanged, and barSize
	/// is the plain view-to-content ratio; NGUI sets both from how far the content overshoots the
	/// view.
	/// </summary>
	void UpdateScrollbar(UIProgressBar bar, float before, float after, float contentSize, float viewSize)
	{
		float span = before + after;
		if (viewSize < contentSize)
			bar.value = span > 0.001f ? Mathf.Clamp01(before / span) : 0f;
		UIScrollBar sb = bar as UIScrollBar;
		if (sb != null)
			sb.barSize = contentSize > 0f ? Mathf.Clamp01(viewSize / contentSize) : 1f;
	}

	public Vector3 CalcPosByDragAmount(float x, float y)
	{
		if (!Cache())
			return Vector3.zero;
		Bounds b = bounds;
		Vector3 pos = mTrans.localPosition;
		Vector4 clip = mPanel.finalClipRegion;
		Vector2 soft = mPanel.clipping == UIDrawCall.Clipping.SoftClip ? mPanel.clipSoftness : Vector2.zero;
		float hx = clip.z * 0.5f - soft.x;
		float hy = clip.w * 0.5f - soft.y;
		if (canMoveHorizontally && b.size.x > 0f)
			pos.x += clip.x - Mathf.Lerp(b.min.x + hx, b.max.x - hx, x);
		if (canMoveVertically && b.size.y > 0f)
			pos.y += clip.y - Mathf.Lerp(b.max.y - hy, b.min.y + hy, y);
		return pos;
	}

	public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		if (!Cache())
			return;
		DisableSpring();
		MoveTo(CalcPosByDragAmount(x, y), updateScrollbars);
	}

	public Vector3 CalcPosByDragDistance(float x, float y)
	{
		Vector3 pos = CalcPosByDragAmount(0f, 0f);
		if (canMoveHorizontally)
			pos.x -= x;
		if (canMoveVertically)
			pos.y += y;
		return pos;
	}

	public void SetDragDistance(float x, float y, bool updateScrollbars)
	{
		if (!Cache())
			return;
		DisableSpring();
		MoveTo(CalcPosByDragDistance(x, y), updateScrollbars);
	}

	void MoveTo(Vector3 pos, bool updateScrollbars)
	{
		Vector3 offset = pos - mTrans.localPosition;
		mTrans.localPosition = pos;
		Vector2 co = mPanel.clipOffset;
		co.x -= offset.x;
		co.y -= offset.y;
		mPanel.clipOffset = co;
		if (updateScrollbars)
			UpdateScrollbars(false);
	}

	public void DragToMakeVisible(Transform target, float strength)
	{
		if (target == null || !Cache())
			return;
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(mTrans, target);
		Vector3 offset = mPanel.CalculateConstrainOffset(b.min, b.max);
		if (!canMoveHorizontally)
			offset.x = 0f;
		if (!canMoveVertically)
			offset.y = 0f;
		offset.z = 0f;
		if (offset.sqrMagnitude <= 0.1f)
			return;
		mMomentum = Vector3.zero;
		mScroll = 0f;
		if (strength > 0f)
			SpringPanel.Begin(mPanel.gameObject, mTrans.localPosition + offset, strength);
		else
		{
			DisableSpring();
			MoveRelative(offset);
		}
	}

	public Bounds GetClipBounds()
	{
		if (!Cache())
			return new Bounds();
		Vector4 clip = mPanel.finalClipRegion;
		return new Bounds(new Vector3(clip.x, clip.y, 0f), new Vector3(clip.z, clip.w, 0f));
	}

	public void InvalidateBounds()
	{
		mCalculatedBounds = false;
	}

	public void ResetPosition()
	{
		if (!enabled || !gameObject.activeInHierarchy || !Cache())
			return;
		mCalculatedBounds = false;
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		SetDragAmount(pv.x, 1f - pv.y, false);
		SetDragAmount(pv.x, 1f - pv.y, true);
	}

	public void UpdatePosition()
	{
		if (mIgnoreCallbacks || (horizontalScrollBar == null && verticalScrollBar == null))
			return;
		mIgnoreCallbacks = true;
		mCalculatedBounds = false;
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		float x = horizontalScrollBar != null ? horizontalScrollBar.value : pv.x;
		float y = verticalScrollBar != null ? verticalScrollBar.value : 1f - pv.y;
		SetDragAmount(x, y, false);
		UpdateScrollbars(true);
		mIgnoreCallbacks = false;
	}

	public void OnScrollBar()
	{
		if (mIgnoreCallbacks)
			return;
		mIgnoreCallbacks = true;
		float x = horizontalScrollBar != null ? horizontalScrollBar.value : 0f;
		float y = verticalScrollBar != null ? verticalScrollBar.value : 0f;
		SetDragAmount(x, y, false);
		mIgnoreCallbacks = false;
	}

	public virtual void MoveRelative(Vector3 relative)
	{
		if (!Cache())
			return;
		mTrans.localPosition += relative;
		Vector2 co = mPanel.clipOffset;
		co.x -= relative.x;
		co.y -= relative.y;
		mPanel.clipOffset = co;
		UpdateScrollbars(false);
	}

	public void MoveAbsolute(Vector3 absolute)
	{
		if (!Cache())
			return;
		Vector3 a = mTrans.InverseTransformPoint(absolute);
		Vector3 b = mTrans.InverseTransformPoint(Vector3.zero);
		MoveRelative(a - b);
	}

	public void Press(bool pressed)
	{
		if (!enabled || !gameObject.activeInHierarchy || !Cache())
			return;
		if (pressed)
		{
			if (!shouldMove)
				return;
			mMomentum = Vector3.zero;
			mScroll = 0f;
			DisableSpring();
			mPressed = true;
			mDragStarted = false;
		}
		else if (mPressed)
		{
			mPressed = false;
			if (restrictWithinPanel && mPanel.clipping != UIDrawCall.Clipping.None)
				RestrictWithinBounds(dragEffect == DragEffect.None, canMoveHorizontally, canMoveVertically);
			if (mDragStarted && onDragFinished != null)
				onDragFinished();
			mDragStarted = false;
		}
	}

	public void Drag()
	{
		if (UICamera.currentTouch != null)
			Drag(UICamera.currentTouch.delta);
	}

	/// <summary>
	/// The touch's screen delta is applied directly as a local offset, and smoothDragStart is never
	/// read; NGUI projects touch positions onto the panel's plane and, with smoothDragStart,
	/// discards the movement up to the drag threshold.
	/// </summary>
	internal void Drag(Vector2 delta)
	{
		if (!enabled || !mPressed || !Cache())
			return;
		mDragStarted = true;
		Vector3 offset = new Vector3(delta.x, delta.y, 0f);
		if (movement == Movement.Horizontal)
			offset.y = 0f;
		else if (movement == Movement.Vertical)
			offset.x = 0f;
		else if (movement == Movement.Custom)
		{
			offset.x *= customMovement.x;
			offset.y *= customMovement.y;
		}
		mMomentum = Vector3.Lerp(mMomentum, mMomentum + offset * (0.01f * momentumAmount), 0.67f);
		if (iOSDragEmulation && dragEffect == DragEffect.MomentumAndSpring)
		{
			Bounds b = bounds;
			if (mPanel.CalculateConstrainOffset(b.min, b.max).magnitude > 1f)
			{
				MoveRelative(offset * 0.5f);
				mMomentum *= 0.5f;
			}
			else
				MoveRelative(offset);
		}
		else
			MoveRelative(offset);
		if (restrictWithinPanel && mPanel.clipping != UIDrawCall.Clipping.None && dragEffect != DragEffect.MomentumAndSpring)
			RestrictWithinBounds(true, canMoveHorizontally, canMoveVertically);
	}

	public void Scroll(float delta)
	{
		if (!enabled || !gameObject.activeInHierarchy || scrollWheelFactor == 0f)
			return;
		DisableSpring();
		if ((mScroll < 0f) != (delta < 0f))
			mScroll = 0f;
		mScroll += delta * scrollWheelFactor;
	}

	public void stopScroll()
	{
		mMomentum = Vector3.zero;
		mScroll = 0f;
		mPressed = false;
		mDragStarted = false;
		DisableSpring();
	}

	void LateUpdate()
	{
		// While pressed this returns at once and momentum is kept; NGUI keeps damping the momentum
		// and clears mScroll during a press.
		if (!Cache() || mPressed)
			return;
		float delta = RealTime.deltaTime;
		if (mMomentum.magnitude <= 0.0001f && mScroll == 0f)
		{
			mMomentum = Vector3.zero;
			mScroll = 0f;
			return;
		}
		if (movement == Movement.Horizontal)
			mMomentum -= new Vector3(mScroll * 0.05f, 0f, 0f);
		else if (movement == Movement.Vertical)
			mMomentum -= new Vector3(0f, mScroll * 0.05f, 0f);
		else
			mMomentum -= new Vector3(mScroll * 0.05f * customMovement.x, mScroll * 0.05f * customMovement.y, 0f);
		mScroll = NGUIMath.SpringLerp(mScroll, 0f, 20f, delta);
		Vector3 offset = NGUIMath.SpringDampen(ref mMomentum, 9f, delta);
		MoveRelative(offset);
		if (restrictWithinPanel && mPanel.clipping != UIDrawCall.Clipping.None)
			RestrictWithinBounds(false, canMoveHorizontally, canMoveVertically);
	}
}
