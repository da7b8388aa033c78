// Stand-in for NGUI's UITable: places its children in rows of 'columns', each cell sized by the child's widget bounds plus padding, downward or upward.
using System.Collections.Generic;
using UnityEngine;

public class UITable : UILayout
{
	public delegate void OnReposition();

	public enum Direction
	{
		Down,
		Up,
	}

	public enum Sorting
	{
		None,
		Alphabetic,
		Horizontal,
		Vertical,
		Custom,
	}

	public int columns = 0;
	public Direction direction = Direction.Down;
	public Sorting sorting = Sorting.None;
	public bool hideInactive = true;
	public bool keepWithinPanel = false;
	public Vector2 padding = Vector2.zero;
	public bool center = false;
	public OnReposition onReposition;

	protected UIPanel mPanel;
	protected bool mInitDone = false;

	public List<Transform> children
	{
		get
		{
			List<Transform> list = new List<Transform>();
			Transform myTrans = transform;
			for (int i = 0; i < myTrans.childCount; ++i)
			{
				Transform t = myTrans.GetChild(i);
				if (t != null && t.gameObject != null && (!hideInactive || t.gameObject.activeInHierarchy))
					list.Add(t);
			}
			// Sorting.Custom matches none of these branches, so the children stay in hierarchy
			// order. NGUI's UITable applies its custom sort in that case.
			if (sorting == Sorting.Alphabetic)
				list.Sort(UIGrid.SortByName);
			else if (sorting == Sorting.Horizontal)
				list.Sort(UIGrid.SortHorizontal);
			else if (sorting == Sorting.Vertical)
				list.Sort(UIGrid.SortVertical);
			return list;
		}
	}

	protected void RepositionVariableSize(List<Transform> children)
	{
		float xOffset = 0f;
		float yOffset = 0f;
		int cols = columns > 0 ? children.Count / columns + 1 : 1;
		int rows = columns > 0 ? columns : children.Count;
		Bounds[,] bounds = new Bounds[cols, rows];
		Bounds[] boundsRows = new Bounds[rows];
		Bounds[] boundsCols = new Bounds[cols];
		int x = 0;
		int y = 0;
		for (int i = 0; i < children.Count; ++i)
		{
			Transform t = children[i];
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t, t, !hideInactive);
			Vector3 scale = t.localScale;
			b.min = new Vector3(b.min.x * scale.x, b.min.y * scale.y, b.min.z * scale.z);
			b.max = new Vector3(b.max.x * scale.x, b.max.y * scale.y, b.max.z * scale.z);
			bounds[y, x] = b;
			boundsRows[x].Encapsulate(b);
			boundsCols[y].Encapsulate(b);
			if (++x >= columns && columns > 0)
			{
				x = 0;
				++y;
			}
		}
		x = 0;
		y = 0;
		for (int i = 0; i < children.Count; ++i)
		{
			Transform t = children[i];
			Bounds b = bounds[y, x];
			Bounds br = boundsRows[x];
			Bounds bc = boundsCols[y];
			Vector3 pos = t.localPosition;
			pos.x = xOffset + b.extents.x - b.center.x;
			pos.x += b.min.x - br.min.x + padding.x;
			if (center)
				pos.x += (br.size.x - b.size.x) * 0.5f;
			if (direction == Direction.Down)
			{
				pos.y = -yOffset - b.extents.y - b.center.y;
				pos.y += (b.max.y - b.min.y - bc.max.y + bc.min.y) * 0.5f - padding.y;
			}
			else
			{
				pos.y = yOffset + b.extents.y - b.center.y;
				pos.y -= (b.max.y - b.min.y - bc.max.y + bc.min.y) * 0.5f - padding.y;
			}
			xOffset += br.max.x - br.min.x + padding.x * 2f;
			t.localPosition = pos;
			if (++x >= columns && columns > 0)
			{
				x = 0;
				++y;
				xOffset = 0f;
				yOffset += bc.size.y + padding.y * 2f;
			}
		}
	}

	public override void Reposition()
	{
		if (!mInitDone)
			Init();
		mReposition = false;
		RepositionVariableSize(children);
		if (keepWithinPanel && mPanel != null)
		{
			mPanel.ConstrainTargetToBounds(transform, true);
			UIScrollView sv = mPanel.GetComponent<UIScrollView>();
			if (sv != null)
				sv.UpdateScrollbars(true);
		}
		if (onReposition != null)
			onReposition();
	}

	protected virtual void Init()
	{
		mInitDone = true;
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
	}

	protected virtual void Start()
	{
		Init();
		Reposition();
		enabled = false;
	}

	protected virtual void LateUpdate()
	{
		if (mReposition)
			Reposition();
		enabled = false;
	}
}
