// Stand-in for NGUI's UIDragResize: resizes the target widget by the drag delta on the side(s) named by its pivot, within the min/max sizes.
using UnityEngine;

public class UIDragResize : MonoBehaviour
{
	public UIWidget target;
	public UIWidget.Pivot pivot = UIWidget.Pivot.BottomRight;
	public int minWidth = 100;
	public int minHeight = 100;
	public int maxWidth = 100000;
	public int maxHeight = 100000;

	void OnDrag(Vector2 delta)
	{
		if (target == null)
			return;
		Vector2 po = NGUIMath.GetPivotOffset(pivot);
		// The raw screen delta is used here. NGUI projects the pointer onto a plane.
		float dx = po.x == 0f ? -delta.x : po.x == 1f ? delta.x : 0f;
		float dy = po.y == 0f ? -delta.y : po.y == 1f ? delta.y : 0f;
		target.width = Mathf.Clamp(target.width + Mathf.RoundToInt(dx), minWidth, maxWidth);
		target.height = Mathf.Clamp(target.height + Mathf.RoundToInt(dy), minHeight, maxHeight);
	}
}
