using UnityEngine;

/// <summary>
/// Scales this object, keeping its aspect, so that its widget bounds fit the container's widget bounds, and centres it on them.
/// </summary>
[AddComponentMenu("NGUI/UI/Scaled Snap")]
public class UIScaledSnap : MonoBehaviour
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
        Bounds own = NGUIMath.CalculateRelativeWidgetBounds(transform, transform);
        if (own.size.x <= 0f || own.size.y <= 0f)
            return;
        float s = Mathf.Min(b.size.x / own.size.x, b.size.y / own.size.y);
        transform.localScale = new Vector3(s, s, transform.localScale.z);
        Vector3 pos = transform.localPosition;
        pos.x = b.center.x - own.center.x * s;
        pos.y = b.center.y - own.center.y * s;
        transform.localPosition = pos;
    }
}
