using UnityEngine;

/// <summary>
/// This script can be used to make an object follow another object in screen space, regardless of whether they are rendered with the same camera.
/// </summary>

[AddComponentMenu("NGUI/HUD/Follow Target")]
public class HUDFollowTarget : MonoBehaviour
{	
	GameObject _hostPlayer;
	
	public GameObject Host{
		get{
			return MainCamera.Host;
		}
	}
	
	/// <summary>
	/// Target which should be followed.
	/// </summary>

	public Transform target;

	/// <summary>
	/// Camera used to draw the object we are attaching to.
	/// </summary>
	
	static public Camera gameCamera;
		
	/// <summary>
	/// Camera used to draw the object following the target.
	/// </summary>

	static public Camera uiCamera;

	/// <summary>
	/// If the target object gets behind the camera, it will be hidden.
	/// </summary>
	
	public bool disableIfInvisible = true;

	/// <summary>
	/// Whether this label will show or not.
	/// </summary>
	
	public bool enableAll = true;
	
	public static float cullDistance;
	
	/// <summary>
	/// Z-depth of an object to hide it if it's outside of the rect.
	/// </summary>
	
	public static float cullZDepth = 6f;
	
	/// <summary>
	/// World offset for the object.
	/// </summary>

	public Vector3 offset = Vector3.zero;

	Transform mTrans;
	bool mIsVisible = false;
	Transform mRootTrans;

	string strDist;
	int lastDist;
	
	GameObject goLabDist;
	UILabel labDist;	

	void Awake () { mTrans = transform; }

	/// <summary>
	/// gameCamera and uiCamera are statics that this class never assigns, so they must be set
	/// before LateUpdate runs. Without a target the component disables itself, but the UIRoot and
	/// Label_Distance lookups below still need to succeed.
	/// </summary>
	void Start ()
	{
		if (target != null)
		{
			SetVisible(false);
		}
		else
		{
			Debug.LogError("Expected to have 'target' set to a valid transform", this);
			enabled = false;
		}

		UIRoot rt = NGUITools.FindInParents<UIRoot>(transform);
		mRootTrans = rt.gameObject.transform;

		goLabDist = ECUnityHelper.FindChildRecursively(transform.gameObject, "Label_Distance");
		labDist = goLabDist.GetComponent<UILabel>();

	}
	
	/// <summary>
	/// Pass this on to every panel's components.
	/// </summary>
	
	public void SetVisible (bool val)
	{
		mIsVisible = val;

		for (int i = 0, imax = mTrans.childCount; i < imax; ++i)
		{
			NGUITools.SetActive(mTrans.GetChild(i).gameObject, val);
		}
	}

	void LateUpdate ()
	{
		if(Host == null) { return; }
		if(target == null) { return; }
		
		// The host's own label stays empty. Other labels show the horizontal distance, scaled and
		// doubled, in thousands with one decimal.
		if(Host != gameObject && goLabDist.activeSelf)
		{
			Vector3 diffPos = target.position - Host.transform.localPosition;
			diffPos.y = 0.0f;
			float f_dist = diffPos.magnitude * ECGameGlobal.unityRealScale;
			
			f_dist = f_dist * 2.0f; // 地图缩小了2倍
			
			// The label is refreshed only when the 100-unit step changes. For example, f_dist 1234
			// gives step 12 and the text "1.2".
			int dit = (int)(f_dist / 100);
			
			if(lastDist != dit)
			{
				lastDist = dit;
				
				strDist = labDist.text;
				strDist = string.Format("{0:F1}",(f_dist / 1000.0f));
				
				labDist.text = strDist;						
			}
		}
		else
		{
			labDist.text = string.Empty;
		}
		
		Vector3 pos = target.position;
		
		
		pos += offset;
		
		
		pos = gameCamera.WorldToViewportPoint(pos);
		
		
		// The element shows only in front of a perspective camera and, when disableIfInvisible is
		// set, strictly inside the viewport. Unlike HUDFollowPlane, there is no 250-unit limit.
		bool isVisible = (gameCamera.isOrthoGraphic || pos.z > 0f) &&
							(!disableIfInvisible || (pos.x > 0f && pos.x < 1f && pos.y > 0f && pos.y < 1f));

		isVisible = enableAll && isVisible;

		// cullDistance is shared by all instances, and 0 or less disables it. Squared lengths are
		// compared to avoid a square root.
		if (isVisible && cullDistance > 0f)
		{
			Vector3 dist = gameCamera.transform.position - target.position;
			if (dist.sqrMagnitude > (cullDistance * cullDistance))
				isVisible = false;
		}
		
		if (mIsVisible != isVisible)
		{
			SetVisible(isVisible);
		}

		if (isVisible)
		{			
			// Raises the element by 6% of the viewport height.
			pos.y += 0.06f;
			
			if(true)
			{
				// Converts the point from the game camera's viewport rect to the UI camera's.
				// Identical full-screen rects leave it unchanged.
				float ra = gameCamera.rect.width / uiCamera.rect.width;
				pos.x = (pos.x - uiCamera.rect.xMin) * ra + gameCamera.rect.xMin;


				float ra1 = gameCamera.rect.height / uiCamera.rect.height;
				pos.y = (pos.y - uiCamera.rect.yMin) * ra1 + gameCamera.rect.yMin;
				
				
				mTrans.position = uiCamera.ViewportToWorldPoint(pos);
				pos = mTrans.localPosition;
				
				// x always snaps to whole units, while y snaps only when the target's local y is
				// zero or below.
				pos.x = Mathf.FloorToInt(pos.x + 0.5f);
				
				if(target.transform.localPosition.y <= 0.0f)
				{
					pos.y = Mathf.FloorToInt(pos.y + 0.5f);
				}
				
				pos.z = 20f; // 将Indicator先显示到船身之下
				
				mTrans.localPosition = pos;
				mTrans.localScale = Vector3.one;
			}
		}
		
		OnUpdate(isVisible);
	}
	
	/// <summary>
	/// Child classes can add additional functionality here.
	/// </summary>

	protected virtual void OnUpdate (bool isVisible) { }
}
