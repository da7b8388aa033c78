/*
 * Keeps a plane icon over its target in screen space. LateUpdate follows target, or the plane's
 * transform when target is unset, and does nothing while Host is null. The game and UI cameras are
 * static and shared, and are copied from HUDFollowTarget's when unset. Visibility requires
 * enableAll, a point in front of the camera, optionally a point inside the viewport, and
 * optionally a distance within cullDistance. When visibility changes, only the children are
 * toggled. SetAng sets the icon's z rotation and is called by the torpedo control.
 */
using UnityEngine;

/// <summary>
/// Makes a plane icon follow its target (or its plane) in screen space; SetAng turns the icon to the plane's heading.
/// </summary>

[AddComponentMenu("NGUI/HUD/Follow Plane Target")]
public class FollowTarget : MonoBehaviour
{
	public GameObject Host{
		get{
			return MainCamera.Host;
		}
	}

	public Transform target;

	static public Camera gameCamera;

	static public Camera uiCamera;

	public ECComponentPlane plane;

	public bool disableIfInvisible = true;

	public bool enableAll = true;

	/// <summary>
	/// A value of 0 or less turns distance culling off; it is compared squared, so 50 hides targets
	/// more than 2500 squared units away.
	/// </summary>
	public static float cullDistance;

	public static float cullZDepth = 6f;

	Transform mTrans;
	/// <summary>
	/// Starts true, so the first hidden frame calls SetVisible(false).
	/// </summary>
	bool mIsVisible = true;

	void Awake () { mTrans = transform; }

	public void SetVisible (bool val)
	{
		mIsVisible = val;

		// Only the children are toggled, so this object stays active and LateUpdate keeps running
		// to show them again.
		for (int i = 0, imax = mTrans.childCount; i < imax; ++i)
		{
			NGUITools.SetActive(mTrans.GetChild(i).gameObject, val);
		}
	}

	public void SetAng (float ang)
	{
		mTrans.localRotation = Quaternion.Euler(0f, 0f, ang);
	}

	void LateUpdate ()
	{
		Transform t = target != null ? target : (plane != null ? plane.transform : null);
		if (t == null || Host == null) { return; }
		if (gameCamera == null) gameCamera = HUDFollowTarget.gameCamera;
		if (uiCamera == null) uiCamera = HUDFollowTarget.uiCamera;
		if (gameCamera == null || uiCamera == null) { return; }

		Vector3 pos = gameCamera.WorldToViewportPoint(t.position);

		// The bounds are strict, so a point exactly on a viewport edge (0 or 1) counts as
		// invisible.
		bool isVisible = enableAll && (gameCamera.isOrthoGraphic || pos.z > 0f) &&
							(!disableIfInvisible || (pos.x > 0f && pos.x < 1f && pos.y > 0f && pos.y < 1f));

		if (isVisible && cullDistance > 0f)
		{
			Vector3 dist = gameCamera.transform.position - t.position;
			if (dist.sqrMagnitude > (cullDistance * cullDistance))
				isVisible = false;
		}

		if (mIsVisible != isVisible)
		{
			SetVisible(isVisible);
		}

		if (isVisible)
		{
			// Placed in UI world space, then snapped to whole local units as ECPateTextComponent
			// does.
			mTrans.position = uiCamera.ViewportToWorldPoint(pos);
			pos = mTrans.localPosition;
			pos.x = Mathf.FloorToInt(pos.x + 0.5f);
			pos.y = Mathf.FloorToInt(pos.y + 0.5f);
			pos.z = 0f;
			mTrans.localPosition = pos;
		}
	}
}
