// Stand-in for NGUI's UICenterOnClick: on click, centres its object in the scroll view (through UICenterOnChild when there is one).
using UnityEngine;

public class UICenterOnClick : MonoBehaviour
{
	void OnClick()
	{
		UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (center != null)
		{
			if (center.enabled)
				center.CenterOn(transform);
		}
		else if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
		{
			UIScrollView sv = panel.GetComponent<UIScrollView>();
			Transform pt = panel.transform;
			Vector3 offset = -pt.InverseTransformPoint(transform.position);
			if (sv != null && !sv.canMoveHorizontally)
				offset.x = pt.localPosition.x;
			if (sv != null && !sv.canMoveVertically)
				offset.y = pt.localPosition.y;
			SpringPanel.Begin(panel.gameObject, offset, 6f);
		}
	}
}
