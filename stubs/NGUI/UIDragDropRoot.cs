// Stand-in for NGUI's UIDragDropRoot: the object that dragged UIDragDropItems are parented to while dragged.
using UnityEngine;

public class UIDragDropRoot : MonoBehaviour
{
	public static Transform root;

	void OnEnable()
	{
		root = transform;
	}

	void OnDisable()
	{
		if (root == transform)
			root = null;
	}
}
