// Stand-in for NGUI's TweenOrthoSize: tweens the orthographic size of the camera on its object.
using UnityEngine;

public class TweenOrthoSize : UITweener
{
	public float from = 1f;
	public float to = 1f;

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

	public float orthoSize { get { return value; } set { this.value = value; } }

	public float value
	{
		// Without a camera this stub reads 0 and ignores writes, where NGUI's TweenOrthoSize
		// throws.
		get { return cachedCamera != null ? mCam.orthographicSize : 0f; }
		set
		{
			if (cachedCamera != null)
				mCam.orthographicSize = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Mathf.Lerp(from, to, factor);
	}

	public static TweenOrthoSize Begin(GameObject go, float duration, float to)
	{
		TweenOrthoSize comp = UITweener.Begin<TweenOrthoSize>(go, duration);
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
