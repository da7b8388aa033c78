/*
 * Each Update measures the container's widget bounds in the parent's space, picks the x and y of
 * the chosen side and adds the offsets. It then shifts this object so the chosen point of its own
 * bounds lands there. With runOnlyOnce it turns itself off after one pass, but only while playing.
 */
using UnityEngine;

/// <summary>
/// Anchors a point of the object's widget bounds (boundsPivot) to a side of the container's widget bounds.
/// </summary>
[AddComponentMenu("NGUI/UI/Bounds Anchor")]
public class UIBoundsAnchor : MonoBehaviour
{
    public enum Side
    {
        BottomLeft,
        Left,
        TopLeft,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        Center,
    }

    public Camera uiCamera = null;
    public GameObject container = null;
    public Side side = Side.Center;
    public UIWidget.Pivot boundsPivot = UIWidget.Pivot.Center;
    public bool runOnlyOnce = true;
    public Vector2 relativeOffset = Vector2.zero;
    public Vector2 pixelOffset = Vector2.zero;

    Transform mTrans;

    void Awake()
    {
        mTrans = transform;
        if (uiCamera == null)
            uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
    }

    void Update()
    {
        Transform parent = mTrans.parent;
        if (container == null || parent == null)
            return;

        // Both bounds are taken in the parent's space, so they compare directly with
        // localPosition.
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(parent, container.transform);
        Vector3 target = b.center;
        if (side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft)
            target.x = b.min.x;
        else if (side == Side.TopRight || side == Side.Right || side == Side.BottomRight)
            target.x = b.max.x;
        if (side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight)
            target.y = b.min.y;
        else if (side == Side.TopLeft || side == Side.Top || side == Side.TopRight)
            target.y = b.max.y;
        // relativeOffset scales with the container and pixelOffset does not: width 200,
        // relativeOffset.x 0.1 and pixelOffset.x 5 move the target 25 to the right.
        target.x += relativeOffset.x * b.size.x + pixelOffset.x;
        target.y += relativeOffset.y * b.size.y + pixelOffset.y;

        Vector3 pos = mTrans.localPosition;
        Bounds own = NGUIMath.CalculateRelativeWidgetBounds(parent, mTrans);
        Vector3 anchor = pos;
        // With no widgets the bounds are empty, and the current position serves as the anchor.
        if (own.size != Vector3.zero)
        {
            Vector2 po = NGUIMath.GetPivotOffset(boundsPivot);
            anchor.x = Mathf.Lerp(own.min.x, own.max.x, po.x);
            anchor.y = Mathf.Lerp(own.min.y, own.max.y, po.y);
        }
        // Shifting by the difference moves the chosen bounds point onto the target, whatever its
        // offset from the transform.
        pos.x += target.x - anchor.x;
        pos.y += target.y - anchor.y;
        if (mTrans.localPosition != pos)
            mTrans.localPosition = pos;

        if (runOnlyOnce && Application.isPlaying)
            enabled = false;
    }
}
