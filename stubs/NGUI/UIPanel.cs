// Stand-in for NGUI's UIPanel: alpha, depth, clipping region and the widget list of a panel; builds no draw calls.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
	public enum RenderQueue { Automatic, StartAt, Explicit }

	public delegate void OnClippingMoved(UIPanel panel);

	internal static List<UIPanel> list = new List<UIPanel>();

	public OnClippingMoved onClipMove;
	public bool showInPanelTool = true;
	public bool generateNormals = false;
	public bool widgetsAreStatic = false;
	public bool cullWhileDragging = true;
	public bool alwaysOnScreen = false;
	public bool anchorOffset = false;
	public RenderQueue renderQueue = RenderQueue.Automatic;
	public int startingRenderQueue = 3000;
	internal List<UIWidget> widgets = new List<UIWidget>();

	float mAlpha = 1f;
	UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
	Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	Vector2 mClipSoftness = new Vector2(4f, 4f);
	int mDepth = 0;
	int mSortingOrder = 0;
	Vector2 mClipOffset = Vector2.zero;

	public static int nextUnusedDepth
	{
		get
		{
			int highest = int.MinValue;
			foreach (UIPanel p in list)
				highest = Mathf.Max(highest, p.depth);
			return highest == int.MinValue ? 0 : highest + 1;
		}
	}

	public override bool canBeAnchored { get { return mClipping != UIDrawCall.Clipping.None; } }

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	public int depth { get { return mDepth; } set { if (mDepth != value) { mDepth = value; list.Sort(CompareFunc); } } }

	public int sortingOrder
	{
		get { return mSortingOrder; }
		set { if (mSortingOrder != value) { mSortingOrder = value; list.Sort(CompareFunc); } }
	}

	public float width { get { return GetViewSize().x; } }

	public float height { get { return GetViewSize().y; } }

	/// <summary>
	/// Always false in this stub; NGUI sets it from the graphics device on platforms that need a
	/// half-pixel shift.
	/// </summary>
	public bool halfPixelOffset { get { return false; } }

	public bool usedForUI { get { return anchorCamera != null && anchorCamera.orthographic; } }

	/// <summary>
	/// Always zero in this stub; for an orthographic camera NGUI works out a sub-pixel offset from
	/// the screen size and the camera's size.
	/// </summary>
	public Vector3 drawCallOffset { get { return Vector3.zero; } }

	public UIDrawCall.Clipping clipping { get { return mClipping; } set { mClipping = value; } }

	public UIPanel parentPanel
	{
		get { return cachedTransform.parent == null ? null : NGUITools.FindInParents<UIPanel>(cachedTransform.parent); }
	}

	public int clipCount
	{
		get
		{
			int count = 0;
			for (UIPanel p = this; p != null; p = p.parentPanel)
				if (p.mClipping == UIDrawCall.Clipping.SoftClip)
					++count;
			return count;
		}
	}

	public bool hasClipping { get { return mClipping == UIDrawCall.Clipping.SoftClip; } }

	public bool hasCumulativeClipping { get { return clipCount != 0; } }

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (Mathf.Abs(mClipOffset.x - value.x) > 0.001f || Mathf.Abs(mClipOffset.y - value.y) > 0.001f)
			{
				mClipOffset = value;
				if (onClipMove != null)
					onClipMove(this);
			}
		}
	}

	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set
		{
			if (Mathf.Abs(mClipRange.x - value.x) > 0.001f || Mathf.Abs(mClipRange.y - value.y) > 0.001f ||
				Mathf.Abs(mClipRange.z - value.z) > 0.001f || Mathf.Abs(mClipRange.w - value.w) > 0.001f)
			{
				mClipRange = value;
				if (onClipMove != null)
					onClipMove(this);
			}
		}
	}

	public Vector4 finalClipRegion
	{
		get
		{
			Vector2 size = GetViewSize();
			if (mClipping != UIDrawCall.Clipping.None)
				return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, size.x, size.y);
			return new Vector4(0f, 0f, size.x, size.y);
		}
	}

	public Vector2 clipSoftness { get { return mClipSoftness; } set { mClipSoftness = value; } }

	public override Vector3[] localCorners
	{
		get
		{
			Vector4 cr = finalClipRegion;
			float x0 = cr.x - 0.5f * cr.z;
			float y0 = cr.y - 0.5f * cr.w;
			float x1 = x0 + cr.z;
			float y1 = y0 + cr.w;
			return new Vector3[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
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

	public override Vector3[] GetSides(Transform relativeTo)
	{
		if (mClipping == UIDrawCall.Clipping.None)
			return base.GetSides(relativeTo);
		Vector3[] c = localCorners;
		float hx = (c[0].x + c[2].x) * 0.5f;
		float hy = (c[0].y + c[2].y) * 0.5f;
		Transform wt = cachedTransform;
		Vector3[] sides = { wt.TransformPoint(c[0].x, hy, 0f), wt.TransformPoint(hx, c[2].y, 0f), wt.TransformPoint(c[2].x, hy, 0f), wt.TransformPoint(hx, c[0].y, 0f) };
		if (relativeTo != null)
			for (int i = 0; i < 4; ++i)
				sides[i] = relativeTo.InverseTransformPoint(sides[i]);
		return sides;
	}

	/// <summary>
	/// frameID is only passed on to the parent, so the alpha is recomputed on every call; NGUI
	/// caches it and recomputes it only when the frame ID changes.
	/// </summary>
	public override float CalculateFinalAlpha(int frameID)
	{
		UIRect pt = parent;
		finalAlpha = pt != null ? pt.CalculateFinalAlpha(frameID) * mAlpha : mAlpha;
		return finalAlpha;
	}

	/// <summary>
	/// Only the clip region changes here; NGUI also moves the anchored sides to match the new rect.
	/// </summary>
	public override void SetRect(float x, float y, float width, float height)
	{
		int finalWidth = Mathf.FloorToInt(width + 0.5f);
		int finalHeight = Mathf.FloorToInt(height + 0.5f);
		finalWidth = (finalWidth >> 1) << 1;
		finalHeight = (finalHeight >> 1) << 1;
		Transform t = cachedTransform;
		Vector3 pos = t.localPosition;
		pos.x = Mathf.Floor(x + 0.5f);
		pos.y = Mathf.Floor(y + 0.5f);
		if (finalWidth < 2)
			finalWidth = 2;
		if (finalHeight < 2)
			finalHeight = 2;
		baseClipRegion = new Vector4(pos.x, pos.y, finalWidth, finalHeight);
	}

	public bool IsVisible(Vector3 a, Vector3 b, Vector3 c, Vector3 d)
	{
		Vector3[] local = localCorners;
		Transform t = cachedTransform;
		Vector3 minPos = t.InverseTransformPoint(a);
		Vector3 maxPos = minPos;
		foreach (Vector3 w in new Vector3[] { b, c, d })
		{
			Vector3 v = t.InverseTransformPoint(w);
			minPos = Vector3.Min(minPos, v);
			maxPos = Vector3.Max(maxPos, v);
		}
		return !(maxPos.x < local[0].x || maxPos.y < local[0].y || minPos.x > local[2].x || minPos.y > local[2].y);
	}

	public bool IsVisible(Vector3 worldPos)
	{
		if (mAlpha < 0.001f)
			return false;
		if (mClipping == UIDrawCall.Clipping.None || mClipping == UIDrawCall.Clipping.ConstrainButDontClip)
			return true;
		Vector3[] local = localCorners;
		Vector3 pos = cachedTransform.InverseTransformPoint(worldPos);
		return !(pos.x < local[0].x || pos.y < local[0].y || pos.x > local[2].x || pos.y > local[2].y);
	}

	public bool IsVisible(UIWidget w)
	{
		for (UIPanel p = this; p != null; p = p.parentPanel)
		{
			if ((p.mClipping == UIDrawCall.Clipping.None || p.mClipping == UIDrawCall.Clipping.ConstrainButDontClip) && !w.hideIfOffScreen)
				continue;
			Vector3[] corners = w.worldCorners;
			if (!p.IsVisible(corners[0], corners[1], corners[2], corners[3]))
				return false;
		}
		return true;
	}

	public bool Affects(UIWidget w)
	{
		if (w == null || w.panel == null)
			return false;
		for (UIPanel p = this; p != null; p = p.parentPanel)
		{
			if (p == w.panel)
				return true;
			if (!p.hasCumulativeClipping)
				return false;
		}
		return false;
	}

	/// <summary>
	/// Only raises mChanged; NGUI also marks each of the panel's draw calls dirty so that they are
	/// rebuilt.
	/// </summary>
	public void SetDirty() { mChanged = true; }

	public void SortWidgets() { widgets.Sort(UIWidget.PanelCompareFunc); }

	/// <summary>
	/// Returns the widget's own drawCall field; NGUI searches the panel's draw calls for one whose
	/// depth range holds the widget.
	/// </summary>
	public UIDrawCall FindDrawCall(UIWidget w) { return w != null ? w.drawCall : null; }

	public void AddWidget(UIWidget w)
	{
		if (w != null && !widgets.Contains(w))
		{
			widgets.Add(w);
			SortWidgets();
		}
	}

	public void RemoveWidget(UIWidget w) { widgets.Remove(w); }

	public void Refresh() { SortWidgets(); }

	public virtual Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		Vector4 cr = finalClipRegion;
		float offsetX = cr.z * 0.5f;
		float offsetY = cr.w * 0.5f;
		Vector2 minArea = new Vector2(cr.x - offsetX, cr.y - offsetY);
		Vector2 maxArea = new Vector2(cr.x + offsetX, cr.y + offsetY);
		if (mClipping == UIDrawCall.Clipping.SoftClip)
		{
			minArea.x += mClipSoftness.x;
			minArea.y += mClipSoftness.y;
			maxArea.x -= mClipSoftness.x;
			maxArea.y -= mClipSoftness.y;
		}
		return NGUIMath.ConstrainRect(min, max, minArea, maxArea);
	}

	public bool ConstrainTargetToBounds(Transform target, bool immediate)
	{
		Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(cachedTransform, target);
		Vector3 offset = CalculateConstrainOffset(bounds.min, bounds.max);
		if (offset.sqrMagnitude > 0f)
		{
			if (immediate)
				target.localPosition += offset;
			else
				SpringPosition.Begin(target.gameObject, target.localPosition + offset, 13f);
			return true;
		}
		return false;
	}

	public static UIPanel Find(Transform trans) { return Find(trans, false, -1); }

	public static UIPanel Find(Transform trans, bool createIfMissing) { return Find(trans, createIfMissing, -1); }

	public static UIPanel Find(Transform trans, bool createIfMissing, int layer)
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(trans);
		if (panel != null || trans == null)
			return panel;
		while (trans.parent != null)
			trans = trans.parent;
		return createIfMissing ? NGUITools.CreateUI(trans, false, layer) : null;
	}

	public Vector2 GetViewSize()
	{
		if (mClipping != UIDrawCall.Clipping.None)
			return new Vector2(mClipRange.z, mClipRange.w);
		Vector2 size = NGUITools.screenSize;
		UIRoot rt = root;
		if (rt != null)
			size *= rt.GetPixelSizeAdjustment(Mathf.RoundToInt(size.y));
		return size;
	}

	public static int CompareFunc(UIPanel a, UIPanel b)
	{
		if (a != b && a != null && b != null)
		{
			if (a.mSortingOrder != b.mSortingOrder)
				return a.mSortingOrder < b.mSortingOrder ? -1 : 1;
			if (a.mDepth != b.mDepth)
				return a.mDepth < b.mDepth ? -1 : 1;
			return a.GetInstanceID() < b.GetInstanceID() ? -1 : 1;
		}
		return 0;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		if (!list.Contains(this))
		{
			list.Add(this);
			list.Sort(CompareFunc);
		}
	}

	protected override void OnDisable()
	{
		list.Remove(this);
		base.OnDisable();
	}

	protected override void OnStart() { }

	protected override void OnAnchor()
	{
		if (mClipping == UIDrawCall.Clipping.None)
			return;
		Transform parent = cachedTransform.parent;
		Vector4 cr = mClipRange;
		Vector3 pos = cachedTransform.localPosition;
		float lt = Side(leftAnchor, parent, true, pos.x + cr.x - 0.5f * cr.z);
		float rt = Side(rightAnchor, parent, true, pos.x + cr.x + 0.5f * cr.z);
		float bt = Side(bottomAnchor, parent, false, pos.y + cr.y - 0.5f * cr.w);
		float tt = Side(topAnchor, parent, false, pos.y + cr.y + 0.5f * cr.w);
		baseClipRegion = new Vector4(Mathf.Lerp(lt, rt, 0.5f) - pos.x, Mathf.Lerp(bt, tt, 0.5f) - pos.y, rt - lt, tt - bt);
	}

	float Side(AnchorPoint ap, Transform parent, bool horizontal, float fallback)
	{
		if (!ap.target)
			return fallback;
		Vector3[] sides = ap.GetSides(parent);
		if (sides == null)
			return (horizontal ? GetLocalPos(ap, parent).x : GetLocalPos(ap, parent).y) + ap.absolute;
		return horizontal ? NGUIMath.Lerp(sides[0].x, sides[2].x, ap.relative) + ap.absolute : NGUIMath.Lerp(sides[3].y, sides[1].y, ap.relative) + ap.absolute;
	}
}
