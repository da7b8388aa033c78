// Stand-in for NGUI's UIViewport: the settings of a camera limited to a screen area; the camera rect is not computed.
using UnityEngine;

public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
}
