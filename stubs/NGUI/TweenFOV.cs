// Stand-in for NGUI's TweenFOV: tweens the field of view of the camera on its object.
using UnityEngine;

public class TweenFOV : UITweener
{
	public float from = 45f;
	public float to = 45f;

	Camera mCam;

	public Camera cachedCamera
	{
		get
		{
			if (mCam == null)
				mCam = GetComponent<Camera>();
			return mCam;
		}
	}

	public float fov { get { return value; } set { this.value = value; } }

	public float value
	{
		// Without a camera this stub reads 0 and ignores writes, where NGUI's TweenFOV throws.
		get { return cachedCamera != null ? mCam.fieldOfView : 0f; }
		set
		{
			if (cachedCamera != null)
				mCam.fieldOfView = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Mathf.Lerp(from, to, factor);
	}

	public static TweenFOV Begin(GameObject go, float duration, float to)
	{
		TweenFOV comp = UITweener.Begin<TweenFOV>(go, duration);
		comp.from = comp.value;
		comp.to = to;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	public override void SetStartToCurrentValue() { from = value; }

	public override void SetEndToCurrentValue() { to = value; }
}
