// Stand-in for NGUI's UIWidget: size, pivot, colour, alpha, depth and panel membership of a UI element; draws nothing.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	protected Color mColor = Color.white;
	protected Pivot mPivot = Pivot.Center;
	protected int mWidth = 100;
	protected int mHeight = 100;
	protected int mDepth = 0;
	protected Material mMat;
	Vector4 mDrawRegion = new Vector4(0f, 0f, 1f, 1f);
	bool mIsVisibleByAlpha = true;
	bool mIsVisibleByPanel = true;

	public bool autoResizeBoxCollider = false;
	public bool hideIfOffScreen = false;
	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
	public float aspectRatio = 1f;
	public UIPanel panel;
	public UIGeometry geometry = new UIGeometry();
	public bool fillGeometry = true;
	public UIDrawCall drawCall;
	public GameObject modelGameObject;

	public Vector4 drawRegion { get { return mDrawRegion; } set { mDrawRegion = value; MarkAsChanged(); } }

	public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(pivot); } }

	public int width
	{
		get { return mWidth; }
		set
		{
			if (value < minWidth)
				value = minWidth;
			if (mWidth != value && keepAspectRatio != AspectRatioSource.BasedOnHeight)
				SetDimensions(value, mHeight);
		}
	}

	public int height
	{
		get { return mHeight; }
		set
		{
			if (value < minHeight)
				value = minHeight;
			if (mHeight != value && keepAspectRatio != AspectRatioSource.BasedOnWidth)
				SetDimensions(mWidth, value);
		}
	}

	public Color color
	{
		get { return mColor; }
		set
		{
			if (mColor != value)
			{
				bool alphaChange = mColor.a != value.a;
				mColor = value;
				Invalidate(alphaChange);
			}
		}
	}

	public override float alpha { get { return mColor.a; } set { if (mColor.a != value) { mColor.a = value; Invalidate(true); } } }

	public bool isVisible
	{
		get { return mIsVisibleByAlpha && mIsVisibleByPanel && CalculateFinalAlpha(Time.frameCount) > 0.001f && NGUITools.GetActive(this); }
	}

	public bool hasVertices { get { return geometry != null && geometry.hasVertices; } }

	public bool IsLayerChanglable { get { return modelGameObject == null; } }

	public Pivot rawPivot
	{
		get { return mPivot; }
		set
		{
			if (mPivot != value)
			{
				mPivot = value;
				if (autoResizeBoxCollider)
					ResizeCollider();
				MarkAsChanged();
			}
		}
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set
		{
			if (mPivot != value)
			{
				Vector3 before = worldCorners[0];
				mPivot = value;
				mChanged = true;
				Vector3 after = worldCorners[0];
				Transform t = cachedTransform;
				Vector3 pos = t.position;
				float z = t.localPosition.z;
				pos.x += before.x - after.x;
				pos.y += before.y - after.y;
				t.position = pos;
				pos = t.localPosition;
				pos.x = Mathf.Round(pos.x);
				pos.y = Mathf.Round(pos.y);
				pos.z = z;
				t.localPosition = pos;
			}
		}
	}

	public int depth
	{
		get { return mDepth; }
		set
		{
			if (mDepth != value)
			{
				mDepth = value;
				if (panel != null)
					panel.SortWidgets();
			}
		}
	}

	public int raycastDepth
	{
		get
		{
			if (panel == null)
				CreatePanel();
			return panel != null ? mDepth + panel.depth * 1000 : mDepth;
		}
	}

	public override Vector3[] localCorners
	{
		get
		{
			Vector2 offset = pivotOffset;
			float x0 = -offset.x * mWidth;
			float y0 = -offset.y * mHeight;
			float x1 = x0 + mWidth;
			float y1 = y0 + mHeight;
			return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
		}
	}

	public virtual Vector2 localSize
	{
		get
		{
			Vector3[] cr = localCorners;
			return cr[2] - cr[0];
		}
	}

	public Vector3 localCenter
	{
		get
		{
			Vector3[] cr = localCorners;
			return Vector3.Lerp(cr[0], cr[2], 0.5f);
		}
	}

	public override Vector3[] worldCorners
	{
		get
		{
			Vector3[] corners = localCorners;
			Transform wt = cachedTransform;
			for (int i = 0; i < 4; ++i)
				corners[i] = wt.TransformPoint(corners[i]);
			return corners;
		}
	}

	public Vector3 worldCenter { get { return cachedTransform.TransformPoint(localCenter); } }

	public virtual Vector4 drawingDimensions
	{
		get
		{
			Vector2 offset = pivotOffset;
			float x0 = -offset.x * mWidth;
			float y0 = -offset.y * mHeight;
			float x1 = x0 + mWidth;
			float y1 = y0 + mHeight;
			return new Vector4(
				mDrawRegion.x == 0f ? x0 : Mathf.Lerp(x0, x1, mDrawRegion.x),
				mDrawRegion.y == 0f ? y0 : Mathf.Lerp(y0, y1, mDrawRegion.y),
				mDrawRegion.z == 1f ? x1 : Mathf.Lerp(x0, x1, mDrawRegion.z),
				mDrawRegion.w == 1f ? y1 : Mathf.Lerp(y0, y1, mDrawRegion.w));
		}
	}

	public virtual Material material { get { return mMat; } set { mMat = value; } }

	public virtual Texture mainTexture
	{
		get { return material != null ? material.mainTexture : null; }
		set { throw new System.NotImplementedException(GetType() + " has no mainTexture setter"); }
	}

	public virtual Shader shader
	{
		get { return material != null ? material.shader : null; }
		set { throw new System.NotImplementedException(GetType() + " has no shader setter"); }
	}

	public Vector2 relativeSize { get { return Vector2.one; } }

	public bool hasBoxCollider { get { return GetComponent<BoxCollider>() != null || GetComponent<BoxCollider2D>() != null; } }

	public virtual int minWidth { get { return 2; } }

	public virtual int minHeight { get { return 2; } }

	public virtual Vector4 border { get { return Vector4.zero; } set { } }

	public void SetDimensions(int w, int h)
	{
		if (mWidth != w || mHeight != h)
		{
			mWidth = w;
			mHeight = h;
			if (keepAspectRatio == AspectRatioSource.BasedOnWidth)
				mHeight = Mathf.RoundToInt(mWidth / aspectRatio);
			else if (keepAspectRatio == AspectRatioSource.BasedOnHeight)
				mWidth = Mathf.RoundToInt(mHeight * aspectRatio);
			else
				aspectRatio = mWidth / (float)mHeight;
			if (autoResizeBoxCollider)
				ResizeCollider();
			MarkAsChanged();
		}
	}

	public override Vector3[] GetSides(Transform relativeTo)
	{
		Vector2 offset = pivotOffset;
		float x0 = -offset.x * mWidth;
		float y0 = -offset.y * mHeight;
		float x1 = x0 + mWidth;
		float y1 = y0 + mHeight;
		float cx = (x0 + x1) * 0.5f;
		float cy = (y0 + y1) * 0.5f;
		Transform trans = cachedTransform;
		Vector3[] sides = { trans.TransformPoint(x0, cy, 0f), trans.TransformPoint(cx, y1, 0f), trans.TransformPoint(x1, cy, 0f), trans.TransformPoint(cx, y0, 0f) };
		if (relativeTo != null)
			for (int i = 0; i < 4; ++i)
				sides[i] = relativeTo.InverseTransformPoint(sides[i]);
		return sides;
	}

	/// <summary>
	/// frameID is only passed up the parent chain, so every call recomputes the alpha. NGUI caches
	/// the result once per frame.
	/// </summary>
	public override float CalculateFinalAlpha(int frameID)
	{
		finalAlpha = (mIsVisibleByAlpha && mIsVisibleByPanel) ? CalculateCumulativeAlpha(frameID) : 0f;
		return finalAlpha;
	}

	public override void Invalidate(bool includeChildren)
	{
		mChanged = true;
		base.Invalidate(includeChildren);
	}

	public float CalculateCumulativeAlpha(int frameID)
	{
		UIRect pt = parent;
		return pt != null ? pt.CalculateFinalAlpha(frameID) * mColor.a : mColor.a;
	}

	public override void SetRect(float x, float y, float width, float height)
	{
		Vector2 po = pivotOffset;
		float fx = Mathf.Lerp(x, x + width, po.x);
		float fy = Mathf.Lerp(y, y + height, po.y);
		int finalWidth = Mathf.FloorToInt(width + 0.5f);
		int finalHeight = Mathf.FloorToInt(height + 0.5f);
		if (po.x == 0.5f)
			finalWidth = (finalWidth >> 1) << 1;
		if (po.y == 0.5f)
			finalHeight = (finalHeight >> 1) << 1;
		Transform t = cachedTransform;
		Vector3 pos = t.localPosition;
		pos.x = Mathf.Floor(fx + 0.5f);
		pos.y = Mathf.Floor(fy + 0.5f);
		if (finalWidth < minWidth)
			finalWidth = minWidth;
		if (finalHeight < minHeight)
			finalHeight = minHeight;
		t.localPosition = pos;
		this.width = finalWidth;
		this.height = finalHeight;
	}

	public void ResizeCollider()
	{
		if (NGUITools.GetActive(this))
			NGUITools.UpdateWidgetCollider(gameObject);
	}

	public static int FullCompareFunc(UIWidget left, UIWidget right)
	{
		int val = UIPanel.CompareFunc(left.panel, right.panel);
		return val == 0 ? PanelCompareFunc(left, right) : val;
	}

	public static int PanelCompareFunc(UIWidget left, UIWidget right)
	{
		if (left.mDepth < right.mDepth)
			return -1;
		if (left.mDepth > right.mDepth)
			return 1;
		Material leftMat = left.material;
		Material rightMat = right.material;
		if (leftMat == rightMat)
			return 0;
		if (leftMat == null)
			return 1;
		if (rightMat == null)
			return -1;
		return leftMat.GetInstanceID() < rightMat.GetInstanceID() ? -1 : 1;
	}

	public Bounds CalculateBounds() { return CalculateBounds(null); }

	public Bounds CalculateBounds(Transform relativeParent)
	{
		Vector3[] corners = relativeParent == null ? localCorners : worldCorners;
		if (relativeParent != null)
			for (int i = 0; i < 4; ++i)
				corners[i] = relativeParent.InverseTransformPoint(corners[i]);
		Bounds b = new Bounds(corners[0], Vector3.zero);
		for (int j = 1; j < 4; ++j)
			b.Encapsulate(corners[j]);
		return b;
	}

	public void SetDirty() { mChanged = true; }

	public virtual void MarkAsChanged()
	{
		if (NGUITools.GetActive(this))
			mChanged = true;
	}

	public UIPanel CreatePanel()
	{
		if (mStarted && panel == null && enabled && NGUITools.GetActive(gameObject))
		{
			panel = UIPanel.Find(cachedTransform);
			if (panel != null)
			{
				panel.AddWidget(this);
				CheckLayer();
				Invalidate(true);
			}
		}
		return panel;
	}

	public void CheckLayer()
	{
		if (panel != null && IsLayerChanglable && panel.gameObject.layer != gameObject.layer)
			gameObject.layer = panel.gameObject.layer;
	}

	public override void ParentHasChanged()
	{
		base.ParentHasChanged();
		if (panel != null && panel != UIPanel.Find(cachedTransform))
		{
			RemoveFromPanel();
			CreatePanel();
		}
	}

	protected void RemoveFromPanel()
	{
		if (panel != null)
		{
			panel.RemoveWidget(this);
			panel = null;
		}
	}

	public bool UpdateVisibility(bool visibleByAlpha, bool visibleByPanel)
	{
		if (mIsVisibleByAlpha != visibleByAlpha || mIsVisibleByPanel != visibleByPanel)
		{
			mChanged = true;
			mIsVisibleByAlpha = visibleByAlpha;
			mIsVisibleByPanel = visibleByPanel;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Always false in this stub. NGUI reports whether the widget moved since its geometry was last
	/// transformed.
	/// </summary>
	public bool UpdateTransform(int frame) { return false; }

	/// <summary>
	/// Only reads and clears mChanged. NGUI also fills geometry with the widget's vertices and
	/// transforms them, so in this stub geometry gains no vertices from this call.
	/// </summary>
	public bool UpdateGeometry(int frame)
	{
		bool changed = mChanged;
		mChanged = false;
		return changed;
	}

	public virtual void MakePixelPerfect()
	{
		Transform t = cachedTransform;
		Vector3 pos = t.localPosition;
		t.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
		Vector3 ls = t.localScale;
		t.localScale = new Vector3(Mathf.Round(ls.x), Mathf.Round(ls.y), 1f);
	}

	protected override void OnInit()
	{
		base.OnInit();
		RemoveFromPanel();
		CreatePanel();
	}

	protected override void OnDisable()
	{
		RemoveFromPanel();
		base.OnDisable();
	}

	void OnDestroy() { RemoveFromPanel(); }

	protected override void OnStart() { CreatePanel(); }

	protected override void OnUpdate()
	{
		if (panel == null)
			CreatePanel();
	}

	protected override void OnAnchor()
	{
		float lt, bt, rt, tt;
		Transform trans = cachedTransform;
		Transform parent = trans.parent;
		Vector3 pos = trans.localPosition;
		Vector2 pvt = pivotOffset;
		lt = AnchorValue(leftAnchor, parent, true, pos.x - pvt.x * mWidth);
		rt = AnchorValue(rightAnchor, parent, true, pos.x - pvt.x * mWidth + mWidth);
		bt = AnchorValue(bottomAnchor, parent, false, pos.y - pvt.y * mHeight);
		tt = AnchorValue(topAnchor, parent, false, pos.y - pvt.y * mHeight + mHeight);
		Vector3 newPos = new Vector3(Mathf.Round(Mathf.Lerp(lt, rt, pvt.x)), Mathf.Round(Mathf.Lerp(bt, tt, pvt.y)), pos.z);
		int w = Mathf.FloorToInt(rt - lt + 0.5f);
		int h = Mathf.FloorToInt(tt - bt + 0.5f);
		if (keepAspectRatio != AspectRatioSource.Free && aspectRatio != 0f)
		{
			if (keepAspectRatio == AspectRatioSource.BasedOnHeight)
				w = Mathf.RoundToInt(h * aspectRatio);
			else
				h = Mathf.RoundToInt(w / aspectRatio);
		}
		if (w < minWidth)
			w = minWidth;
		if (h < minHeight)
			h = minHeight;
		if (Vector3.SqrMagnitude(pos - newPos) > 0.001f)
			trans.localPosition = newPos;
		if (mWidth != w || mHeight != h)
		{
			mWidth = w;
			mHeight = h;
			mChanged = true;
			if (autoResizeBoxCollider)
				ResizeCollider();
		}
	}

	float AnchorValue(AnchorPoint ap, Transform parent, bool horizontal, float fallback)
	{
		if (!ap.target)
			return fallback;
		Vector3[] sides = ap.GetSides(parent);
		if (sides != null)
			return horizontal ? NGUIMath.Lerp(sides[0].x, sides[2].x, ap.relative) + ap.absolute : NGUIMath.Lerp(sides[3].y, sides[1].y, ap.relative) + ap.absolute;
		Vector3 lp = GetLocalPos(ap, parent);
		return (horizontal ? lp.x : lp.y) + ap.absolute;
	}
}
