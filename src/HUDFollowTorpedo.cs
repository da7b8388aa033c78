/*
 * Each LateUpdate projects the target through the game camera and decides whether the marker
 * should show. It toggles the marker's children only when that decision changes, then places the
 * marker at the matching UI-camera point, rounded to whole pixels. A target not marked isFriend
 * also needs a Host within exposeDist on the horizontal plane. A positive static cullDistance
 * hides targets farther than that from the game camera.
 */
using UnityEngine;

/// <summary>
/// Makes a torpedo indicator follow its torpedo in screen space; an enemy torpedo is only shown within exposeDist of the host.
/// </summary>

[AddComponentMenu("NGUI/HUD/Follow Torpedo")]
public class HUDFollowTorpedo : MonoBehaviour
{
	public GameObject Host;

	public Transform target;

	public bool disableIfInvisible = true;

	public bool enableAll = true;

	/// <summary>
	/// Static, so one value applies to every instance; zero or less disables distance culling.
	/// </summary>
	public static float cullDistance;

	public static float cullZDepth = 6f;

	public Vector3 offset = Vector3.zero;

	public bool isFriend = false;

	public float exposeDist = 0f;

	Transform mTrans;
	bool mIsVisible = true;
	Camera gameCamera;
	Camera uiCamera;

	void Awake () { mTrans = transform; }

	void Start ()
	{
		if (target == null)
		{
			Debug.LogError("Expected to have 'target' set to a valid transform", this);
			enabled = false;
			return;
		}
		// Starts hidden with mIsVisible false, so the first visible frame turns the children on.
		SetVisible(false);
	}

	public void SetVisible (bool val)
	{
		mIsVisible = val;

		for (int i = 0, imax = mTrans.childCount; i < imax; ++i)
		{
			NGUITools.SetActive(mTrans.GetChild(i).gameObject, val);
		}
	}

	void LateUpdate ()
	{
		if (target == null) { return; }
		// Cameras are looked up each frame until found; until both exist the marker does not move.
		if (gameCamera == null) gameCamera = NGUITools.FindCameraForLayer(target.gameObject.layer);
		if (uiCamera == null) uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		if (gameCamera == null || uiCamera == null) { return; }

		Vector3 pos = gameCamera.WorldToViewportPoint(target.position + offset);

		bool isVisible = enableAll && (gameCamera.isOrthoGraphic || pos.z > 0f) &&
							(!disableIfInvisible || (pos.x > 0f && pos.x < 1f && pos.y > 0f && pos.y < 1f));

		if (isVisible && !isFriend)
		{
			if (Host == null)
				isVisible = false;
			else
			{
				Vector3 diff = target.position - Host.transform.position;
				// Height is dropped, so a target 3 across, 50 up and 4 along from Host counts as 5
				// away.
				diff.y = 0f;
				isVisible = diff.magnitude <= exposeDist;
			}
		}

		if (isVisible && cullDistance > 0f)
		{
			Vector3 dist = gameCamera.transform.position - target.position;
			if (dist.sqrMagnitude > (cullDistance * cullDistance))
				isVisible = false;
		}

		if (mIsVisible != isVisible)
		{
			SetVisible(isVisible);
		}

		if (isVisible)
		{
			mTrans.position = uiCamera.ViewportToWorldPoint(pos);
			pos = mTrans.localPosition;
			// Rounds half up to whole pixels: 12.5 becomes 13 and -12.5 becomes -12.
			pos.x = Mathf.FloorToInt(pos.x + 0.5f);
			pos.y = Mathf.FloorToInt(pos.y + 0.5f);
			pos.z = 0f;
			mTrans.localPosition = pos;
		}
	}
}
