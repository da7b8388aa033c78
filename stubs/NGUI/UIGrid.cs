// Stand-in for NGUI's UIGrid: places its children in cells of cellWidth x cellHeight, maxPerLine to a line, sorted and pivoted, on Reposition or when asked.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public delegate void OnReposition();

	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public enum Sorting
	{
		None,
		Alphabetic,
		Horizontal,
		Vertical,
		Custom,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool animateSmoothly = false;
	public bool hideInactive = true;
	public bool keepWithinPanel = false;
	public OnReposition onReposition;
	public System.Comparison<Transform> onCustomSort;

	protected bool mReposition = false;
	protected UIPanel mPanel;
	protected bool mInitDone = false;

	public bool repositionNow
	{
		set
		{
			if (value)
			{
				mReposition = true;
				enabled = true;
			}
		}
	}

	public BetterList<Transform> GetChildList()
	{
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || (t != null && t.gameObject.activeInHierarchy))
				list.Add(t);
		}
		if (sorting == Sorting.Alphabetic)
			list.Sort(SortByName);
		else if (sorting == Sorting.Horizontal)
			list.Sort(SortHorizontal);
		else if (sorting == Sorting.Vertical)
			list.Sort(SortVertical);
		else if (sorting == Sorting.Custom && onCustomSort != null)
			list.Sort(onCustomSort);
		BetterList<Transform> result = new BetterList<Transform>();
		foreach (Transform t in list)
			result.Add(t);
		return result;
	}

	public int GetChildListCount()
	{
		return GetChildList().size;
	}

	public Transform GetChild(int index)
	{
		BetterList<Transform> list = GetChildList();
		return (index >= 0 && index < list.size) ? list[index] : null;
	}

	public int GetIndex(Transform trans)
	{
		return GetChildList().IndexOf(trans);
	}

	public void AddChild(Transform trans)
	{
		AddChild(trans, true);
	}

	public void AddChild(Transform trans, bool sort)
	{
		if (trans == null)
			return;
		trans.parent = transform;
		ResetPosition(GetChildList());
	}

	public bool RemoveChild(Transform t)
	{
		BetterList<Transform> list = GetChildList();
		if (!list.Remove(t))
			return false;
		ResetPosition(list);
		return true;
	}

	protected virtual void Init()
	{
		mInitDone = true;
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
	}

	protected virtual void Start()
	{
		if (!mInitDone)
			Init();
		bool smooth = animateSmoothly;
		animateSmoothly = false;
		Reposition();
		animateSmoothly = smooth;
		enabled = false;
	}

	protected virtual void Update()
	{
		if (mReposition)
			Reposition();
		enabled = false;
	}

	public static int SortByName(Transform a, Transform b) { return string.Compare(a.name, b.name); }

	public static int SortHorizontal(Transform a, Transform b) { return a.localPosition.x.CompareTo(b.localPosition.x); }

	public static int SortVertical(Transform a, Transform b) { return b.localPosition.y.CompareTo(a.localPosition.y); }

	public virtual void Reposition()
	{
		if (!mInitDone)
			Init();
		mReposition = false;
		ResetPosition(GetChildList());
		if (keepWithinPanel)
			ConstrainWithinPanel();
		if (onReposition != null)
			onReposition();
	}

	public void ConstrainWithinPanel()
	{
		if (mPanel == null)
			return;
		mPanel.ConstrainTargetToBounds(transform, true);
		UIScrollView sv = mPanel.GetComponent<UIScrollView>();
		if (sv != null)
			sv.UpdateScrollbars(true);
	}

	public void DragToMakeVisible(int childIndex, float padding)
	{
		Transform child = GetChild(childIndex);
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (child != null && sv != null)
			sv.DragToMakeVisible(child, padding);
	}

	protected void ResetPosition(BetterList<Transform> list)
	{
		mReposition = false;
		int x = 0;
		int y = 0;
		int maxX = 0;
		int maxY = 0;
		for (int i = 0; i < list.size; ++i)
		{
			Transform t = list[i];
			float depth = t.localPosition.z;
			Vector3 pos = (arrangement == Arrangement.Horizontal) ?
				new Vector3(cellWidth * x, -cellHeight * y, depth) :
				new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (animateSmoothly)
			{
				SpringPosition sp = SpringPosition.Begin(t.gameObject, pos, 15f);
				sp.updateScrollView = true;
				sp.ignoreTimeScale = true;
			}
			else
				t.localPosition = pos;
			maxX = Mathf.Max(maxX, x);
			maxY = Mathf.Max(maxY, y);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
		if (pivot == UIWidget.Pivot.TopLeft)
			return;
		Vector2 po = NGUIMath.GetPivotOffset(pivot);
		float fx, fy;
		if (arrangement == Arrangement.Horizontal)
		{
			fx = Mathf.Lerp(0f, maxX * cellWidth, po.x);
			fy = Mathf.Lerp(-maxY * cellHeight, 0f, po.y);
		}
		else
		{
			fx = Mathf.Lerp(0f, maxY * cellWidth, po.x);
			fy = Mathf.Lerp(-maxX * cellHeight, 0f, po.y);
		}
		for (int i = 0; i < list.size; ++i)
		{
			Transform t = list[i];
			SpringPosition sp = t.GetComponent<SpringPosition>();
			if (sp != null && sp.enabled)
			{
				sp.target.x -= fx;
				sp.target.y -= fy;
			}
			else
			{
				Vector3 pos = t.localPosition;
				pos.x -= fx;
				pos.y -= fy;
				t.localPosition = pos;
			}
		}
	}
}
