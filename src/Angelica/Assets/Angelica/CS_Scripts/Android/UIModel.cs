/*
 * Shows a 3D model inside a UI widget by drawing it with a camera of its own. The base class's
 * update notices a new modelGameObject and calls AttachModel. AttachModel moves the model, and fx
 * if set, onto a node from ModelViewManager on that node's layer, and creates the camera once.
 * Each OnUpdate then re-enables the node and camera, aims the camera, limits its culling mask to
 * that layer and fits its viewport rect to the widget's place on screen. OnDisable hides both
 * until the next update.
 */
using UnityEngine;

/// <summary>
/// A widget that shows a 3D model: the model is put on its own node under the UI model root and drawn by its own camera into the widget's rectangle on screen.
/// </summary>
public class UIModel : UIParticle
{
	/// <summary>
	/// Shared by every model camera, so a change reaches all of them on their next update.
	/// </summary>
	public static int cameraDepth = 10;
	public static GameObject root2attachCamera;
	public static Camera uiCamera;

	public float mOffsetX = 0f;
	public float mOffsetY = 0f;
	public float mOffsetZ = 5f;
	public float mFov = 30f;
	public float mFarClipPlane = 100f;
	public bool mOrthographic = false;
	public GameObject fx;
	public Camera modelCamera;

	private GameObject m_node;

	protected override void AttachModel()
	{
		if (m_node == null) {
			m_node = ModelViewManager.GetNewUIModelNode();
			m_node.layer = ModelViewManager.GetUIModelRoot().layer;
		}
		mModel.parent = m_node.transform;
		mModel.localPosition = Vector3.zero;
		NGUITools.SetLayer(modelGameObject, m_node.layer);
		if (fx != null) {
			fx.transform.parent = m_node.transform;
			NGUITools.SetLayer(fx, m_node.layer);
		}
		if (modelCamera == null) {
			GameObject camObj = new GameObject("UIModelCamera");
			camObj.transform.parent = root2attachCamera != null ? root2attachCamera.transform : m_node.transform;
			modelCamera = camObj.AddComponent<Camera>();
			// Depth-only clearing keeps the image already rendered underneath, so the model is
			// drawn over the UI.
			modelCamera.clearFlags = CameraClearFlags.Depth;
		}
	}

	protected override void OnUpdate()
	{
		base.OnUpdate();
		if (mModel == null || modelCamera == null) {
			return;
		}
		m_node.SetActive(true);
		modelCamera.enabled = true;
		Transform node = m_node.transform;
		// The camera sits mOffsetZ units along +Z from the node, shifted by the X and Y offsets,
		// and looks straight back at that shifted point; with the defaults (0, 0, 5) it is 5 units
		// away, facing the node.
		modelCamera.transform.position = node.position + new Vector3(mOffsetX, mOffsetY, mOffsetZ);
		modelCamera.transform.LookAt(node.position + new Vector3(mOffsetX, mOffsetY, 0f));
		modelCamera.fieldOfView = mFov;
		modelCamera.farClipPlane = mFarClipPlane;
		modelCamera.orthographic = mOrthographic;
		modelCamera.depth = cameraDepth;
		modelCamera.cullingMask = 1 << m_node.layer;
		// A uiCamera set on the class takes priority over the camera found for the widget's layer;
		// with neither, the rect keeps its last value.
		Camera cam = uiCamera != null ? uiCamera : NGUITools.FindCameraForLayer(gameObject.layer);
		if (cam != null) {
			// Corners 0 and 2 are the widget's bottom-left and top-right; in viewport space,
			// corners at (0.25, 0.5) and (0.75, 1) give Rect(0.25, 0.5, 0.5, 0.5).
			Vector3[] corners = worldCorners;
			Vector3 min = cam.WorldToViewportPoint(corners[0]);
			Vector3 max = cam.WorldToViewportPoint(corners[2]);
			modelCamera.rect = new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
		}
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		if (m_node != null) {
			m_node.SetActive(false);
		}
		if (modelCamera != null) {
			modelCamera.enabled = false;
		}
	}
}
