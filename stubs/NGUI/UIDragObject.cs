// Stand-in for NGUI's UIDragObject: moves its target by the drag delta (scaled by dragMovement) with momentum, optionally kept within the panel.
using UnityEngine;

public class UIDragObject : MonoBehaviour
{
	public enum DragEffect
	{
		None,
		Momentum,
		MomentumAndSpring,
	}

	public Transform target;
	public Vector3 dragMovement = Vector3.one;
	public Vector3 scrollMomentum = Vector3.zero;
	public bool restrictWithinPanel = false;
	public UIRect contentRect;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public float momentumAmount = 35f;

	Vector3 mMomentum = Vector3.zero;
	bool mPressed = false;
	UIPanel mPanel;

	void OnPress(bool pressed)
	{
		if (!enabled || target == null)
			return;
		if (pressed)
		{
			CancelMovement();
			CancelSpring();
			mPanel = NGUITools.FindInParents<UIPanel>(target.gameObject);
		}
		else if (mPressed && restrictWithinPanel && mPanel != null)
			mPanel.ConstrainTargetToBounds(target, dragEffect != DragEffect.MomentumAndSpring);
		mPressed = pressed;
	}

	void OnDrag(Vector2 delta)
	{
		if (!enabled || !mPressed || target == null)
			return;
		// The screen delta is added to localPosition as it comes; NGUI casts the pointer onto a
		// drag plane and moves the target by the world-space difference.
		Vector3 offset = new Vector3(delta.x * dragMovement.x, delta.y * dragMovement.y, 0f);
		target.localPosition += offset;
		mMomentum = Vector3.Lerp(mMomentum, mMomentum + offset * (0.01f * momentumAmount), 0.67f);
		if (restrictWithinPanel && mPanel != null && dragEffect != DragEffect.MomentumAndSpring)
			mPanel.ConstrainTargetToBounds(target, true);
	}

	void OnScroll(float delta)
	{
		if (enabled && target != null)
			mMomentum -= scrollMomentum * (delta * 0.05f);
	}

	void Update()
	{
		if (mPressed || target == null || dragEffect == DragEffect.None || mMomentum.sqrMagnitude < 0.0001f)
			return;
		target.localPosition += NGUIMath.SpringDampen(ref mMomentum, 9f, RealTime.deltaTime);
		if (restrictWithinPanel && mPanel != null && mPanel.ConstrainTargetToBounds(target, dragEffect != DragEffect.MomentumAndSpring))
			mMomentum = Vector3.zero;
	}

	public void CancelMovement()
	{
		if (target != null)
		{
			Vector3 pos = target.localPosition;
			target.localPosition = new Vector3(Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.y), Mathf.RoundToInt(pos.z));
		}
		mMomentum = Vector3.zero;
	}

	public void CancelSpring()
	{
		SpringPosition sp = target != null ? target.GetComponent<SpringPosition>() : null;
		if (sp != null)
			sp.enabled = false;
	}
}
