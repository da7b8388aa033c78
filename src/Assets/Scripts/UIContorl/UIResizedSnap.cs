/*
 * Update calls Reposition and, with runOnlyOnce in play mode, then disables itself. Reposition is
 * public, so it can be run again when the container changes.
 */
using UnityEngine;

/// <summary>
/// Resizes the widget on this object to the container's widget bounds and centres it on them.
/// </summary>
[AddComponentMenu("NGUI/UI/Resized Snap")]
public class UIResizedSnap : MonoBehaviour
{
    public GameObject container = null;
    public bool runOnlyOnce = true;

    void Update()
    {
        Reposition();
        if (runOnlyOnce && Application.isPlaying)
            enabled = false;
    }

    public void Reposition()
    {
        Transform parent = transform.parent;
        if (container == null || parent == null)
            return;
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(parent, container.transform);
        UIWidget w = GetComponent<UIWidget>();
        Vector3 center = Vector3.zero;
        if (w != null)
        {
            Vector3 scale = transform.localScale;
            // Dimensions are in unscaled units, so the parent-space size is divided by the scale:
            // width 300 at scale 2 sets 150.
            w.SetDimensions(Mathf.RoundToInt(b.size.x / scale.x), Mathf.RoundToInt(b.size.y / scale.y));
            // The widget's centre offset is scaled into parent space, so the widget's centre, not
            // its pivot, lands on the bounds centre.
            center = w.localCenter;
            center.x *= scale.x;
            center.y *= scale.y;
        }
        Vector3 pos = transform.localPosition;
        pos.x = b.center.x - center.x;
        pos.y = b.center.y - center.y;
        transform.localPosition = pos;
    }
}
