/*
 * Lazily creates one shared root on layer UI_Model_1 and hands out child nodes for UI models. Each
 * node is placed 100 units higher on y than the previous one. The counter restarts at zero once
 * the root has no children.
 */
using UnityEngine;

class ModelViewManager
{
	private static int count = 0;
	
	private static GameObject m_UImodelRoot;
	
	private static void UIModelPreCreate()
	{
		if (m_UImodelRoot == null)
		{
			int layerID = LayerMask.NameToLayer("UI_Model_1");

			m_UImodelRoot = new GameObject("UI Model Root");
			m_UImodelRoot.layer = layerID;
		}
		
		return;
	}
	
	public static GameObject GetUIModelRoot()
	{
		UIModelPreCreate();
		return m_UImodelRoot;
	}
	
	public static GameObject GetNewUIModelNode()
	{
		GameObject root = GetUIModelRoot();
		
		if (root.transform.childCount == 0)
			count = 0;
		
		GameObject node = new GameObject("UIModel"+count);
		node.transform.localPosition = new Vector3(0,100*count,0);
		node.transform.parent = root.transform;
		count ++;
		
		return node;
	}
}
