// Stand-in for NGUI's legacy UIStretch: its settings; nothing is stretched to the screen.
using UnityEngine;

public class UIStretch : MonoBehaviour
{
	public enum Style { None, Horizontal, Vertical, Both, BasedOnHeight, FillKeepingRatio, FitInternalKeepingRatio }

	public Camera uiCamera = null;
	public GameObject container = null;
	public Style style = Style.None;
	public bool runOnlyOnce = true;
	public Vector2 relativeSize = Vector2.one;
	public Vector2 initialSize = Vector2.one;
	public Vector2 borderPadding = Vector2.zero;
}
