/*
 * Keeps this UI widget over the target's on-screen position. The target is projected through
 * gameCamera, and the widget is placed through uiCamera. gameCamera is static and never set here,
 * so it must be assigned before a target is set.
 */
using UnityEngine;


public class ECGUIComponentTargetSel: MonoBehaviour{
	
	GameObject _hostPlayer;
	
	public GameObject Host{
		get{
			if(_hostPlayer == null)
			{
				_hostPlayer = GameObject.Find("HostPlayer");
			}
			return _hostPlayer;
		}
		set{
			_hostPlayer = value;
		}
	}
	
	public GameObject target;
	
	public static Camera gameCamera;
	
	public static Camera uiCamera;
	
	private float screenWidth = -1.0f;
	
	void Awake()
	{
	}
	
	void Start()
	{
		if(uiCamera == null)
		{
			uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		}
	}
	
	void OnEnable()
	{
		if(uiCamera == null)
		{
			uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		}
		
		// Computed once. At 1920x1080 the aspect is 1.778, giving 1137.8. At 1024x768 the aspect
		// is 1.333, which is under 1.49, so the base is 768 and the result is 1024.
		if(screenWidth < 0.0f)
		{
			float sw = (float)uiCamera.pixelWidth / (float)uiCamera.pixelHeight;
			float baseW = 640.0f;
			
			if(sw < 1.49f)
				{ baseW = 768.0f; }
			
			screenWidth = sw * baseW;
		}	
	}
	
	void Update()
	{
		if(target == null) { return; }
		
		Vector3 worldPos = target.transform.position;
		Vector3 vTmp = gameCamera.WorldToViewportPoint(worldPos);
		float x1 = vTmp.x;
		transform.position = uiCamera.ViewportToWorldPoint(vTmp);
		
		vTmp = transform.localPosition;
		// The x value is rebuilt from the viewport x shifted by the camera rect's left edge, then
		// centered on 0 and scaled to screenWidth units.
		vTmp.x = Mathf.FloorToInt(((gameCamera.rect.x + (1.0f - gameCamera.rect.x) * x1) - 0.5f) * screenWidth - 0.5f);
		vTmp.y = Mathf.FloorToInt(vTmp.y - 0.5f);
		vTmp.z = 0.0f;
		transform.localPosition = vTmp;
	}
	
	void OnDestroy()
	{
	}
}
