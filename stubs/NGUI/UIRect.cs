// Stand-in for NGUI's UIRect: the base of widgets and panels, with parent/root look-up, alpha and anchors.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public class AnchorPoint
	{
		public Transform target;
		public float relative = 0f;
		public int absolute = 0;
		public UIRect rect;
		public Camera targetCam;

		public AnchorPoint() { }

		public AnchorPoint(float relative) { this.relative = relative; }

		public Vector3[] GetSides(Transform relativeTo)
		{
			if (target != null)
			{
				if (rect != null)
					return rect.GetSides(relativeTo);
				if (targetCam != null)
					return NGUITools.GetSides(targetCam, relativeTo);
			}
			return null;
		}
	}

	public enum AnchorUpdate { OnEnable, OnUpdate, OnStart }

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint(1f);
	public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;
	public float finalAlpha = 1f;

	protected bool mChanged = true;
	protected bool mStarted = false;
	bool mUpdateAnchors = true;
	bool mAnchorsCached = false;
	Camera mCam;

	public GameObject cachedGameObject { get { return gameObject; } }

	public Transform cachedTransform { get { return transform; } }

	public Camera anchorCamera
	{
		get
		{
			if (!mAnchorsCached)
				ResetAnchors();
			return mCam;
		}
	}

	public bool isFullyAnchored { get { return leftAnchor.target && rightAnchor.target && topAnchor.target && bottomAnchor.target; } }

	public virtual bool isAnchoredHorizontally { get { return leftAnchor.target || rightAnchor.target; } }

	public virtual bool isAnchoredVertically { get { return bottomAnchor.target || topAnchor.target; } }

	public virtual bool canBeAnchored { get { return true; } }

	public UIRect parent { get { return cachedTransform.parent == null ? null : NGUITools.FindInParents<UIRect>(cachedTransform.parent); } }

	public UIRoot root { get { return NGUITools.FindInParents<UIRoot>(cachedTransform); } }

	public bool isAnchored
	{
		get { return (leftAnchor.target || rightAnchor.target || topAnchor.target || bottomAnchor.target) && canBeAnchored; }
	}

	public abstract float alpha { get; set; }

	public abstract float CalculateFinalAlpha(int frameID);

	public abstract Vector3[] localCorners { get; }

	public abstract Vector3[] worldCorners { get; }

	protected float cameraRayDistance
	{
		get
		{
			Camera cam = anchorCamera;
			// An orthographic camera gives 0 here, where NGUI gives the midpoint of the near and
			// far clip planes; for perspective, NGUI casts the camera ray onto the rect's plane.
			if (cam == null || cam.orthographic)
				return 0f;
			Transform ct = cam.transform;
			float dist = Vector3.Dot(cachedTransform.position - ct.position, ct.forward);
			return dist > 0f ? dist : Mathf.Lerp(cam.nearClipPlane, cam.farClipPlane, 0.5f);
		}
	}

	public virtual void Invalidate(bool includeChildren)
	{
		mChanged = true;
		if (includeChildren)
		{
			foreach (UIRect r in GetComponentsInChildren<UIRect>())
				if (r != this)
					r.mChanged = true;
		}
	}

	public virtual Vector3[] GetSides(Transform relativeTo)
	{
		if (anchorCamera != null)
			return NGUITools.GetSides(anchorCamera, cameraRayDistance, relativeTo);
		Vector3 pos = cachedTransform.position;
		if (relativeTo != null)
			pos = relativeTo.InverseTransformPoint(pos);
		return new Vector3[] { pos, pos, pos, pos };
	}

	protected Vector3 GetLocalPos(AnchorPoint ac, Transform trans)
	{
		return trans != null ? trans.InverseTransformPoint(ac.target.position) : ac.target.position;
	}

	protected virtual void OnEnable()
	{
		if (updateAnchors == AnchorUpdate.OnEnable)
		{
			mAnchorsCached = false;
			mUpdateAnchors = true;
		}
		if (mStarted)
			OnInit();
	}

	protected virtual void OnInit() { mChanged = true; }

	protected virtual void OnDisable() { }

	protected void Start()
	{
		mStarted = true;
		OnInit();
		OnStart();
	}

	/// <summary>
	/// Runs in full on every call and does not update anchor target rects first; NGUI runs it at
	/// most once per frame and updates the targets before OnAnchor.
	/// </summary>
	public void Update()
	{
		if (!mAnchorsCached)
			ResetAnchors();
		if ((updateAnchors == AnchorUpdate.OnUpdate || mUpdateAnchors) && isAnchored)
		{
			mUpdateAnchors = false;
			OnAnchor();
		}
		OnUpdate();
	}

	public void UpdateAnchors()
	{
		if (isAnchored && updateAnchors != AnchorUpdate.OnStart)
			OnAnchor();
	}

	protected abstract void OnAnchor();

	public void SetAnchor(Transform t)
	{
		leftAnchor.target = t;
		rightAnchor.target = t;
		topAnchor.target = t;
		bottomAnchor.target = t;
		ResetAnchors();
		UpdateAnchors();
	}

	public void SetAnchor(GameObject go) { SetAnchor(go != null ? go.transform : null); }

	public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
	{
		Transform t = go != null ? go.transform : null;
		leftAnchor.target = t;
		rightAnchor.target = t;
		topAnchor.target = t;
		bottomAnchor.target = t;
		leftAnchor.relative = 0f;
		rightAnchor.relative = 1f;
		bottomAnchor.relative = 0f;
		topAnchor.relative = 1f;
		leftAnchor.absolute = left;
		rightAnchor.absolute = right;
		bottomAnchor.absolute = bottom;
		topAnchor.absolute = top;
		ResetAnchors();
		UpdateAnchors();
	}

	public void ResetAnchors()
	{
		mAnchorsCached = true;
		foreach (AnchorPoint ap in new AnchorPoint[] { leftAnchor, bottomAnchor, rightAnchor, topAnchor })
		{
			ap.rect = ap.target != null ? ap.target.GetComponent<UIRect>() : null;
			ap.targetCam = ap.target != null && ap.rect == null ? ap.target.GetComponent<Camera>() : null;
		}
		mCam = NGUITools.FindCameraForLayer(cachedGameObject.layer);
		mUpdateAnchors = true;
	}

	public abstract void SetRect(float x, float y, float width, float height);

	/// <summary>
	/// Only marks the rect changed; NGUI also finds the parent rect again, because it caches parent
	/// and root, while this stub looks them up on each access.
	/// </summary>
	public virtual void ParentHasChanged() { mChanged = true; }

	protected abstract void OnStart();

	protected virtual void OnUpdate() { }
}
