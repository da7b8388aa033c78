/*
 * Draws an overhead label for each object. SetHudTextString2 creates the label under hudRoot on
 * first use and stores its text and placement settings. Every LateUpdate projects the anchor
 * through the game camera into viewport space and then through the UI camera into the label's
 * position, and shrinks the label with distance. OnDestroy removes the label. The static cameras
 * and hudRoot are shared by all instances, and until they are set no label is created or shown.
 */
using UnityEngine;

/// <summary>
/// Text over an object's head: a label under hudRoot that follows the object (or its team's position) on screen.
/// </summary>
public class ECPateTextComponent : MonoBehaviour
{
	public static Camera gameCamera;

	public static Camera uiCamera;

	public static Transform hudRoot;

	/// <summary>
	/// World offset added to the anchor before projection, so by default the label sits 2 units
	/// above it.
	/// </summary>
	public static Vector3 delatPos = new Vector3(0f, 2f, 0f);

	public bool _isVisible = true;

	UILabel mLabel;
	float mStandard;
	Vector3 mTeamPos;
	bool mHadTeam;
	bool mIsInCity;

	public void SetHudTextString2(string str, string info, int fontSize, float standrad, Vector3 teamPos, bool hadTeam, bool isInCity)
	{
		// If hudRoot is still null on the first call, the method returns without storing anything.
		if (mLabel == null)
		{
			if (hudRoot == null)
				return;
			mLabel = NGUITools.AddWidget<UILabel>(hudRoot.gameObject);
			mLabel.name = name + "_Pate";
		}
		// info, when present, goes on a second line below str.
		mLabel.text = string.IsNullOrEmpty(info) ? str : str + "\n" + info;
		mLabel.fontSize = fontSize;
		mStandard = standrad;
		mTeamPos = teamPos;
		mHadTeam = hadTeam;
		mIsInCity = isInCity;
	}

	void LateUpdate()
	{
		if (mLabel == null)
			return;
		bool visible = _isVisible && gameCamera != null && uiCamera != null;
		Vector3 pos = Vector3.zero;
		if (visible)
		{
			// With a team, the label follows the stored team position instead of this object.
			Vector3 world = (mHadTeam ? mTeamPos : transform.position) + delatPos;
			pos = gameCamera.WorldToViewportPoint(world);
			// For a perspective camera, a point with z <= 0 lies behind the camera and is hidden.
			visible = gameCamera.isOrthoGraphic || pos.z > 0f;
		}
		if (mLabel.gameObject.activeSelf != visible)
			mLabel.gameObject.SetActive(visible);
		if (!visible)
			return;
		// Viewport z is the distance from the camera in world units, and it drives the scale
		// below.
		float dist = pos.z;
		Transform t = mLabel.transform;
		t.position = uiCamera.ViewportToWorldPoint(pos);
		Vector3 lp = t.localPosition;
		// Rounds to whole units so the text stays sharp: 12.5 becomes 13 and -12.5 becomes -12.
		lp.x = Mathf.FloorToInt(lp.x + 0.5f);
		lp.y = Mathf.FloorToInt(lp.y + 0.5f);
		lp.z = 0f;
		t.localPosition = lp;
		// Example: mStandard 20 at distance 25 gives 0.8, and at 80 gives max(0.5, 0.25) = 0.5. In
		// a city, with mStandard <= 0, or nearer than mStandard, the scale stays 1.
		float s = (mIsInCity || mStandard <= 0f || dist <= mStandard) ? 1f : Mathf.Max(0.5f, mStandard / dist);
		t.localScale = new Vector3(s, s, 1f);
	}

	void OnDestroy()
	{
		if (mLabel != null)
			NGUITools.Destroy(mLabel.gameObject);
	}
}
