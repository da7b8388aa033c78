// Stand-in for NGUI's UIDragScrollView: forwards press, drag and scroll on its object to the scroll view.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	void Start()
	{
		if (scrollView == null)
			scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
	}

	void OnPress(bool pressed)
	{
		if (scrollView != null && enabled && gameObject.activeInHierarchy)
			scrollView.Press(pressed);
	}

	void OnDrag(Vector2 delta)
	{
		if (scrollView != null && enabled && gameObject.activeInHierarchy)
			scrollView.Drag(delta);
	}

	void OnScroll(float delta)
	{
		if (scrollView != null && enabled && gameObject.activeInHierarchy)
			scrollView.Scroll(delta);
	}
}
