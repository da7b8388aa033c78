/*
 * Tracks one touch on the attack control: a press sets IsPressed, and a release or disabling the
 * object puts the handle and HitRange back at the local origin. Drag deltas add up in the handle's
 * local position, which HitRange copies and from which the manual range angle is computed.
 */
using UnityEngine;

/// <summary>
/// The bomber's attack control: BomberRange shows the attack direction set by SetAng; dragging the handle turns BomberRangeManual and moves HitRange with the handle.
/// </summary>
public class UIBomberControl : MonoBehaviour
{
	public Transform handle;
	public Transform HitRange;
	public Transform BomberRange;
	public Transform BomberRangeManual;
	public ECComponentPlane plane;
	public ECComponentPlayer Target;
	public bool IsPressed;

	public void SetAng(float ang)
	{
		if (BomberRange != null)
		{
			BomberRange.localRotation = Quaternion.Euler(0, 0, ang);
		}
	}

	void OnPress(bool pressed)
	{
		IsPressed = pressed;
		if (!pressed)
		{
			ResetHandle();
		}
	}

	void OnDrag(Vector2 delta)
	{
		if (handle == null)
		{
			return;
		}
		handle.localPosition += new Vector3(delta.x, delta.y, 0);
		if (HitRange != null)
		{
			HitRange.localPosition = handle.localPosition;
		}
		if (BomberRangeManual != null && handle.localPosition != Vector3.zero)
		{
			// Atan2 measures from +x, so subtracting 90 gives 0 for a handle straight up, while a
			// handle at (10, 0) gives −90.
			float a = Mathf.Atan2(handle.localPosition.y, handle.localPosition.x) * Mathf.Rad2Deg - 90f;
			BomberRangeManual.localRotation = Quaternion.Euler(0, 0, a);
		}
	}

	void ResetHandle()
	{
		IsPressed = false;
		if (handle != null)
		{
			handle.localPosition = Vector3.zero;
		}
		if (HitRange != null)
		{
			HitRange.localPosition = Vector3.zero;
		}
	}

	public void Disable()
	{
		gameObject.SetActive(false);
	}

	public void OnDisable()
	{
		ResetHandle();
	}
}
