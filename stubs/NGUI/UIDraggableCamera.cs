// Stand-in for NGUI's UIDraggableCamera: moves its camera opposite to the drag, with momentum and scroll, kept over the widget bounds of rootForBounds.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
	public Transform rootForBounds;
	public Vector2 scale = new Vector2(1f, 1f);
	public float scrollWheelFactor = 0f;
	public UIDragObject.DragEffect dragEffect = UIDragObject.DragEffect.MomentumAndSpring;
	public bool smoothDragStart = true;
	public float momentumAmount = 35f;

	Transform mTrans;
	Vector2 mMomentum = Vector2.zero;
	float mScroll = 0f;
	bool mPressed = false;
	bool mDragStarted = false;

	public Vector2 currentMomentum { get { return mMomentum; } set { mMomentum = value; } }

	void Start()
	{
		mTrans = transform;
	}

	Vector3 CalculateConstrainOffset()
	{
		if (rootForBounds == null || mTrans == null)
			return Vector3.zero;
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(mTrans.parent != null ? mTrans.parent : rootForBounds, rootForBounds);
		Vector3 pos = mTrans.localPosition;
		Vector3 offset = Vector3.zero;
		// Only the camera's position is kept inside the widget bounds here; NGUI keeps the
		// camera's whole view rectangle inside them.
		if (pos.x < b.min.x)
			offset.x = pos.x - b.min.x;
		else if (pos.x > b.max.x)
			offset.x = pos.x - b.max.x;
		if (pos.y < b.min.y)
			offset.y = pos.y - b.min.y;
		else if (pos.y > b.max.y)
			offset.y = pos.y - b.max.y;
		return offset;
	}

	public bool ConstrainToBounds(bool immediate)
	{
		if (mTrans == null)
			Start();
		Vector3 offset = CalculateConstrainOffset();
		if (offset.sqrMagnitude <= 0f)
			return false;
		if (immediate)
			mTrans.localPosition -= offset;
		else
		{
			SpringPosition sp = SpringPosition.Begin(gameObject, mTrans.localPosition - offset, 13f);
			sp.ignoreTimeScale = true;
		}
		return true;
	}

	public void Press(bool isPressed)
	{
		if (mTrans == null)
			Start();
		if (isPressed)
			mDragStarted = false;
		if (rootForBounds == null)
			return;
		mPressed = isPressed;
		if (isPressed)
		{
			mMomentum = Vector2.zero;
			mScroll = 0f;
			SpringPosition sp = GetComponent<SpringPosition>();
			if (sp != null)
				sp.enabled = false;
		}
		else if (dragEffect == UIDragObject.DragEffect.MomentumAndSpring)
			ConstrainToBounds(false);
	}

	public void Drag(Vector2 delta)
	{
		if (mTrans == null)
			Start();
		if (smoothDragStart && !mDragStarted)
		{
			mDragStarted = true;
			return;
		}
		Vector2 offset = new Vector2(-delta.x * scale.x, -delta.y * scale.y);
		mTrans.localPosition += new Vector3(offset.x, offset.y, 0f);
		mMomentum += offset * (0.01f * momentumAmount * 0.67f);
		if (dragEffect != UIDragObject.DragEffect.MomentumAndSpring && ConstrainToBounds(true))
		{
			mMomentum = Vector2.zero;
			mScroll = 0f;
		}
	}

	public void Scroll(float delta)
	{
		if (enabled && gameObject.activeInHierarchy)
		{
			if ((mScroll < 0f) != (delta < 0f))
				mScroll = 0f;
			mScroll += delta * scrollWheelFactor;
		}
	}

	void Update()
	{
		if (mTrans == null || mPressed)
			return;
		float delta = RealTime.deltaTime;
		mMomentum += scale * (mScroll * 20f);
		mScroll = NGUIMath.SpringLerp(mScroll, 0f, 20f, delta);
		if (mMomentum.sqrMagnitude <= 0.0001f)
			return;
		Vector3 momentum = new Vector3(mMomentum.x, mMomentum.y, 0f);
		Vector3 offset = NGUIMath.SpringDampen(ref momentum, 9f, delta);
		mMomentum = momentum;
		mTrans.localPosition += offset;
		if (dragEffect == UIDragObject.DragEffect.MomentumAndSpring ? ConstrainToBounds(false) : ConstrainToBounds(true))
			mMomentum = Vector2.zero;
	}
}
