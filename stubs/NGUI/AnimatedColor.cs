// Stand-in for NGUI's AnimatedColor: copies an animated colour onto the widget on its object each frame.
using UnityEngine;

public class AnimatedColor : MonoBehaviour
{
	public Color color = Color.white;

	UIWidget mWidget;

	void OnEnable()
	{
		mWidget = GetComponent<UIWidget>();
		LateUpdate();
	}

	void LateUpdate()
	{
		if (mWidget != null)
			mWidget.color = color;
	}
}
