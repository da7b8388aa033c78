// Stand-in for NGUI's UISnapshotPoint: the camera settings used for prefab snapshots.
using UnityEngine;

public class UISnapshotPoint : MonoBehaviour
{
	public bool isOrthographic = true;
	public float nearClip = -100f;
	public float farClip = 100f;
	public int fieldOfView = 35;
	public float orthoSize = 30f;
}
