/*
 * Lazily builds one NGUI UI root with its orthographic camera and hands out the pieces through
 * static getters; every getter calls PreCreate first, so the first call from any of them creates
 * everything.
 */
using UnityEngine;

public class GUIRoot {
    private static GameObject m_uiRootObj;
    private static UIRoot m_uiRoot;
    private static GameObject m_cameraObj;
    private static Camera m_camera;
    private static UICamera m_uiCamera;
    private static void PreCreate() {
        // Unity's null comparison also treats a destroyed UIRoot as null, so the hierarchy is
        // rebuilt after it is destroyed.
        if (m_uiRoot == null) {
            int uiLayer = LayerMask.NameToLayer("UI");
            // UIRoot
            m_uiRootObj = new GameObject("UI Root(2D)");
            m_uiRootObj.layer = uiLayer;
            UIRoot root = m_uiRootObj.AddComponent<UIRoot>();
            root.scalingStyle = UIRoot.Scaling.FixedSize;
            // The 1.0 forces floating-point division: 1024x768 gives 1.33, below 1.49, so the
            // height is 768; 1136x640 gives 1.78, so it is 640.
            if ((1.0*Screen.width/Screen.height) < 1.49) {
                root.manualHeight = 768;
            }
            else {
                root.manualHeight = 640;
            }
            // Camera
            m_cameraObj = new GameObject("Camera");
            m_cameraObj.transform.parent = m_uiRootObj.transform;
            m_camera = m_cameraObj.AddComponent<Camera>();
            float depth = -1;
            m_camera.gameObject.layer = uiLayer;
            m_camera.depth = depth + 1;
            m_camera.backgroundColor = Color.black;
            // Renders only the UI layer, with depth -1 + 1 = 0 and clip planes from -2 to 2 around
            // the root.
            m_camera.cullingMask = 1 << uiLayer;
            m_camera.orthographicSize = 1;
            m_camera.orthographic = true;
            m_camera.nearClipPlane = -2;
            m_camera.farClipPlane = 2;
            m_camera.gameObject.AddComponent<UICamera>();
            m_uiCamera = m_cameraObj.AddComponent<UICamera>();
            // UIPanel
            m_uiRootObj.AddComponent<UIPanel>();
            // record
            m_uiRoot = root;
        }
    }
    public static GameObject GetUIRootObj() {
        PreCreate();
        return m_uiRootObj;
    }
    public static UIRoot GetUIRoot() {
        PreCreate();
        return m_uiRoot;
    }
    public static GameObject GetCameraObj() {
        PreCreate();
        return m_cameraObj;
    }
    public static Camera GetCamera() {
        PreCreate();
        return m_camera;
    }
    public static UICamera GetUICamera() {
        PreCreate();
        return m_uiCamera;
    }
}
