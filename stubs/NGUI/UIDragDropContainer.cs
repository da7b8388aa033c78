// Stand-in for NGUI's UIDragDropContainer: marks where dropped UIDragDropItems go (its reparentTarget, or itself).
using UnityEngine;

public class UIDragDropContainer : MonoBehaviour
{
	public Transform reparentTarget;
}
