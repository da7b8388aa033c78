// Stand-in for NGUI's AnimatedAlpha: copies an animated alpha onto the widget and panel on its object each frame.
using UnityEngine;

public class AnimatedAlpha : MonoBehaviour
{
	public float alpha = 1f;

	UIWidget mWidget;
	UIPanel mPanel;

	void OnEnable()
	{
		mWidget = GetComponent<UIWidget>();
		mPanel = GetComponent<UIPanel>();
		LateUpdate();
	}

	void LateUpdate()
	{
		if (mWidget != null)
			mWidget.alpha = alpha;
		if (mPanel != null)
			mPanel.alpha = alpha;
	}
}
