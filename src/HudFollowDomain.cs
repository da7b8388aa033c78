/*
 * Each LateUpdate projects the target through the game camera and shows or hides the marker's
 * children when visibility changes. It then places the marker at the matching UI-camera point,
 * rounded to whole pixels. The scale shrinks linearly from full size at bigScaleDistance from the
 * game camera to half size at smallScaleDistance.
 */
using UnityEngine;

/// <summary>
/// Makes a domain (capture area) marker follow its target in screen space, full size within bigScaleDistance of the camera and half size beyond smallScaleDistance.
/// </summary>

[AddComponentMenu("NGUI/HUD/Follow Domain")]
public class HudFollowDomain : MonoBehaviour
{
	public Transform target;

	public Camera gameCamera;

	public Camera uiCamera;

	public bool disableIfInvisible = true;

	public int bigScaleDistance = 100;

	public int smallScaleDistance = 500;

	public Vector3 offset = Vector3.zero;

	Transform mTrans;
	bool mIsVisible = true;

	void Awake () { mTrans = transform; }

	void Start ()
	{
		if (target == null)
		{
			Debug.LogError("Expected to have 'target' set to a valid transform", this);
			enabled = false;
			return;
		}
		// Cameras not set in the Inspector are resolved once here; LateUpdate does nothing while
		// either is missing.
		if (gameCamera == null) gameCamera = NGUITools.FindCameraForLayer(target.gameObject.layer);
		if (uiCamera == null) uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		SetVisible(false);
	}

	void SetVisible (bool val)
	{
		mIsVisible = val;

		for (int i = 0, imax = mTrans.childCount; i < imax; ++i)
		{
			NGUITools.SetActive(mTrans.GetChild(i).gameObject, val);
		}
	}

	void LateUpdate ()
	{
		if (target == null || gameCamera == null || uiCamera == null) { return; }

		Vector3 pos = gameCamera.WorldToViewportPoint(target.position + offset);

		bool isVisible = (gameCamera.isOrthoGraphic || pos.z > 0f) &&
							(!disableIfInvisible || (pos.x > 0f && pos.x < 1f && pos.y > 0f && pos.y < 1f));

		if (mIsVisible != isVisible)
		{
			SetVisible(isVisible);
		}

		if (isVisible)
		{
			mTrans.position = uiCamera.ViewportToWorldPoint(pos);
			pos = mTrans.localPosition;
			pos.x = Mathf.FloorToInt(pos.x + 0.5f);
			pos.y = Mathf.FloorToInt(pos.y + 0.5f);
			pos.z = 0f;
			mTrans.localPosition = pos;

			float dist = (gameCamera.transform.position - target.position).magnitude;
			// Example: big 100, small 500 and distance 300 give t = 0.5 and scale 0.75; if small
			// is not greater than big, t is 0 and the marker stays full size.
			float t = smallScaleDistance > bigScaleDistance ? Mathf.Clamp01((dist - bigScaleDistance) / (smallScaleDistance - bigScaleDistance)) : 0f;
			float s = Mathf.Lerp(1f, 0.5f, t);
			mTrans.localScale = new Vector3(s, s, 1f);
		}
	}
}
