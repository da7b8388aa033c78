// Stand-in for NGUI's UIDrawCall: the clipping modes; no draw calls are made.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping { None = 0, SoftClip = 3, ConstrainButDontClip = 4 }
}
