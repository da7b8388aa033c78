/*
 * Moves targetObj under dstParent with a uniform scale and a set local position. When isUsedForTps
 * is set, it also hides menuPart and shows SubPart.
 */
using UnityEngine;

public class UIShowOpertion : MonoBehaviour {
	public Transform targetObj;
	public Transform dstParent;
	public float dstSize=1.0f;
	public Vector3 dstLocalPosition=Vector3.zero;
	public bool isUsedForTps;

	public GameObject menuPart;
	public GameObject SubPart;

	public void parentToDst(){
		Debug.Log("parentToDst"+dstSize);

		targetObj.parent=dstParent;
		targetObj.localScale=Vector3.one*dstSize;
		targetObj.localPosition=dstLocalPosition;
		if(isUsedForTps) {
			Debug.Log("EnterSubPart");
			menuPart.SetActive(false);
			SubPart.SetActive(true);
		}
	}
}
