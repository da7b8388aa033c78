/*
 * Holds a reference to a GUIMsgHandler for touch handling on this object.
 */
using UnityEngine;

public class GUITouch:MonoBehaviour
{
	public GUIMsgHandler msgHandler;
}
