/*
 * Start and Resize bring the clone list to itemCount and then lay the clones out, and LateUpdate
 * reruns Reposition when the inherited mReposition flag is set. Only clones in mChildren are
 * placed, so the template never takes a cell; it is hidden when it is a direct child. Cell size
 * comes from the template's widget bounds, and with keepWithinPanel the list is then constrained
 * inside the nearest parent panel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of itemCount copies of a template, laid out in rows of 'columns' cells (the template's size plus padding), downward or upward.
/// </summary>
[AddComponentMenu("NGUI/Interaction/List")]
public class UIList : UILayout
{
    public enum Direction
    {
        Down,
        Up,
    }

    public GameObject template;
    public int itemCount = 0;
    public int columns = 1;
    public Direction direction = Direction.Down;
    public Vector2 padding = Vector2.zero;
    public bool renameControl = true;
    public bool keepWithinPanel = false;

    List<GameObject> mChildren = new List<GameObject>();

    public List<GameObject> children { get { return mChildren; } }

    void Start()
    {
        Resize();
    }

    void LateUpdate()
    {
        if (mReposition)
            Reposition();
    }

    public void Resize()
    {
        if (template == null)
            return;
        if (template.transform.parent == transform)
            template.SetActive(false);
        while (mChildren.Count < itemCount)
        {
            GameObject go = (GameObject)Object.Instantiate(template);
            Transform t = go.transform;
            t.parent = transform;
            t.localPosition = template.transform.localPosition;
            t.localRotation = template.transform.localRotation;
            t.localScale = template.transform.localScale;
            go.layer = gameObject.layer;
            // Activation is needed because clones of a template hidden above start out inactive.
            go.SetActive(true);
            mChildren.Add(go);
        }
        while (mChildren.Count > itemCount)
        {
            // Removing from the end keeps the earlier items with their indices and names.
            GameObject go = mChildren[mChildren.Count - 1];
            mChildren.RemoveAt(mChildren.Count - 1);
            NGUITools.Destroy(go);
        }
        if (renameControl)
        {
            // A template named Row gives the names Row0, Row1 and so on.
            for (int i = 0; i < mChildren.Count; ++i)
                mChildren[i].name = template.name + i;
        }
        Reposition();
    }

    public override void Reposition()
    {
        base.Reposition();
        if (template == null)
            return;
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(template.transform, template.transform, true);
        Vector3 scale = template.transform.localScale;
        // Example: template width 100 at scale 1 with padding.x 5 gives cellX 110, so the first
        // item sits at x 5 and the next at 115.
        float cellX = b.size.x * scale.x + padding.x * 2f;
        float cellY = b.size.y * scale.y + padding.y * 2f;
        for (int i = 0; i < mChildren.Count; ++i)
        {
            // Zero or negative columns put every item in one row; with 2 columns, index 5 goes to
            // column 1, row 2.
            int x = columns > 0 ? i % columns : i;
            int y = columns > 0 ? i / columns : 0;
            Transform t = mChildren[i].transform;
            Vector3 pos = t.localPosition;
            pos.x = padding.x + x * cellX;
            // Down moves each row toward negative y, and Up moves it toward positive y.
            pos.y = direction == Direction.Down ? -padding.y - y * cellY : padding.y + y * cellY;
            t.localPosition = pos;
        }
        if (keepWithinPanel)
        {
            UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
            if (panel != null)
                panel.ConstrainTargetToBounds(transform, true);
        }
    }

    public void DragToMakeVisible(int index, float strength)
    {
        if (index < 0 || index >= mChildren.Count)
            return;
        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (sv != null)
            sv.DragToMakeVisible(mChildren[index].transform, strength);
    }
}
