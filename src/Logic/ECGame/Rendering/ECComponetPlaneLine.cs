/*
 * Draws the selected plane's planned flight path as up to eight dashed line segments, plus three
 * markers: a plane projection icon, a ground arrow and an endpoint marker. Start finds or creates
 * a scene-wide container, then instantiates the markers and a pool of line objects into it. The
 * line material is picked by plane type. Each frame Update calls Draw. While the plane is
 * selected, Draw calls CreatePoints, which does three things by plane state: builds an array of
 * start/end point pairs, moves the markers, and sets the showRoadUI/showAirUI/showTag flags. Draw
 * then applies those flags and places, orients and scales one pooled line per pair. OnDestroy
 * destroys the pooled lines and markers.
 */
using System;
using UnityEngine;
using AssetUtility;

public class ECComponetPlaneLine : MonoBehaviour
{
    /// <summary>
    /// Size of the line pool; Draw can use one pooled line per point pair, up to this many.
    /// </summary>
    static int LINES_COUNT_MAX = 8;
	//fighter、TORPEDO_BOMBER、DIVE_BOMBER材质
	public static string[] matPaths = { "Arts/Res/Models/Materials/PlaneLineFighter.mat.u3dext",
		"Arts/Res/Models/Materials/PlaneLineTorpedoBomber.mat.u3dext",
		"Arts/Res/Models/Materials/PlaneLineDiveBomber.mat.u3dext"};
		
	ECComponentPlane componentPlane;
	/// <summary>
	/// Consecutive pairs of segment start/end points; Draw overwrites it with CreatePoints output
	/// on every selected frame.
	/// </summary>
	public Vector3[] points;
	GameObject linePrefab;
	GameObject[] lines = new GameObject[LINES_COUNT_MAX];
	GameObject planeUI;
	GameObject roadPointPrefab;
	GameObject planeIndicator;
	/// <summary>
	/// Found by name in Start, so every instance of this component parents its objects under the
	/// same container.
	/// </summary>
	private GameObject PlaneLineContainer = null; // 飞机小 轨迹 容器
	/// <summary>
	/// Selection state from the previous Draw call, used to detect the frame on which the plane
	/// becomes deselected.
	/// </summary>
	bool planeSelected = false;

    // 显示、隐藏各类指示图标
    private bool showRoadUI    = false; // 行进终点处图标  
    /// <summary>
    /// These flags and showRoadUI are written by CreatePoints and applied by Draw right after it,
    /// in the same frame.
    /// </summary>
    private bool showAirUI     = false; // 飞机位置的图标
    private bool showTag       = false; // 底部表明飞机方向的图标

	void Start () {

        // 为了管理方便，统一添加 轨迹容器对象
        PlaneLineContainer = GameObject.Find("PlaneLineContainer") as GameObject;
        // A new container is created only when no object with this name exists yet.
        if( null == PlaneLineContainer )
        {
            PlaneLineContainer = (GameObject)UnityEngine.Object.Instantiate(new GameObject(), Vector3.zero, Quaternion.identity);
            PlaneLineContainer.name = "PlaneLineContainer";
        }

        // ECComponentPlane must be on the same GameObject; its Type also selects the line material
        // below.
        componentPlane = GetComponent<ECComponentPlane>();
		//新虚线
		linePrefab = (ResourceManager.LoadResourceAndCleanUp("Arts/Res/Models/line_1.prefab.u3dext")) as GameObject;
		//飞机预览
		GameObject fightImage = (ResourceManager.LoadResourceAndCleanUp ("Buildings/icon_Projection/FighterProjection.prefab.u3dext")) as GameObject;
		// Markers are parented to the container rather than to the plane, so they do not follow
		// the plane's transform; they stay hidden until Draw enables them.
		planeUI = (GameObject)GameObject.Instantiate (fightImage, Vector3.zero, Quaternion.identity);
        planeUI.transform.parent = PlaneLineContainer.transform;
        planeUI.SetActive (false);
        //指示器
        GameObject indicatorImage = (ResourceManager.LoadResourceAndCleanUp ("Buildings/icon_Projection/Arrow.prefab.u3dext")) as GameObject;
		planeIndicator = (GameObject)GameObject.Instantiate (indicatorImage, Vector3.zero, Quaternion.identity);
        planeIndicator.transform.parent = PlaneLineContainer.transform;
        planeIndicator.SetActive (false);
		//虚线终点
		GameObject pointImage = (ResourceManager.LoadResourceAndCleanUp ("Buildings/icon_Projection/RoadrProjection.prefab.u3dext")) as GameObject;
		roadPointPrefab = (GameObject)GameObject.Instantiate (pointImage, Vector3.zero, Quaternion.identity);
        roadPointPrefab.transform.parent = PlaneLineContainer.transform;
        roadPointPrefab.SetActive (false);
        //虚线
        Material lineMat = ( ResourceManager.LoadResourceAndCleanUp(matPaths[componentPlane.Type - 1]) ) as Material;
        // matPaths is indexed by Type - 1, so Type 1 uses the first material and Type 3 the third.
        // All pooled lines share the one loaded material, assigned only where the line has a
        // MeshRenderer.
        for (int i = 0; i < LINES_COUNT_MAX; ++i) {
			GameObject obj = (GameObject)GameObject.Instantiate (linePrefab, Vector3.zero, Quaternion.identity);
            obj.transform.parent = PlaneLineContainer.transform;
            obj.SetActive (false);
			MeshRenderer renderer = obj.GetComponent<MeshRenderer>();
			if (renderer) {
				renderer.material = lineMat;
			}
			lines[i] = obj;
		}
	}
	
	// Update is called once per frame
	void Update () {
		Draw ();
	}

	public void Draw()
	{
		// On a selected-to-deselected change, every line and marker is hidden once. Later
		// unselected frames return early without touching them.
		bool prePlaneSelected = planeSelected;
		planeSelected = componentPlane.isSelected;
		if (prePlaneSelected && !planeSelected) {
			for (int i = 0; i < LINES_COUNT_MAX; ++i)
			{
				if( lines[i].activeSelf )
					lines[i].SetActive(false);
			}
            roadPointPrefab.SetActive( false );
            planeUI.SetActive( false );
            planeIndicator.SetActive( false );

            return;
		}
		else if (!planeSelected) {
			return;
		}
		// CreatePoints returns null for states it does not handle, which gives len 0 and hides
		// every line.
		points = CreatePoints();
		int len = 0;
		if (points != null) {
			len = points.Length;
		}
		// Each segment takes two points. For example, 12 points give 6 visible lines.
		int lineCount = len / 2;
		for (int i = 0; i < LINES_COUNT_MAX; i++) {
			GameObject line = lines[i];
			line.SetActive (componentPlane.isSelected && i <= lineCount - 1);
		}
		
		// 设置EC自身图标的位置
		roadPointPrefab.SetActive (showRoadUI);
		planeUI.SetActive (showAirUI);
		planeIndicator.SetActive (showTag);
		// The arrow's scale is twice the camera's perpendicular distance from the arrow's up axis.
		// For example, a camera 10 units away at 30 degrees from that axis gives a distance of 5
		// and a uniform scale of 10. The arrow therefore grows in proportion to how far the camera
		// is.
		Vector3 cameraPos = MainCamera.controledCamera.transform.position;
        Vector3 indicatorDir = cameraPos - planeIndicator.transform.position;
        Vector3 indicatorAngle = planeIndicator.transform.eulerAngles;
        float halfAngle = Vector3.Angle(indicatorDir, planeIndicator.transform.up);
        float length = indicatorDir.magnitude * Mathf.Sin(halfAngle * Mathf.Deg2Rad);
        Vector3 scaleIndicator = planeIndicator.transform.localScale;
        scaleIndicator.x = length * 2;
        scaleIndicator.z = length * 2;
        scaleIndicator.y = length * 2;
        planeIndicator.transform.localScale = scaleIndicator;
        // 飞机路径 : 开始设置他们的位置 , 长度 , 注视
        if ( componentPlane.isSelected && lineCount > 0) 
		{
			for (int i = 0; i < (int)lineCount; ++i) {
				// Segment i uses points 2i and 2i+1. The line sits at their midpoint, faces along
				// start minus end, and its z scale is set to the segment length.
				Vector3 startPoint = points [i * 2];
				Vector3 endPoint = points [i * 2 + 1];
				Vector3 lineDir = startPoint - endPoint;
				float length2 = lineDir.magnitude;
				GameObject line = lines [i];
				line.transform.position = (startPoint + endPoint) / 2;
				line.transform.forward = lineDir;
				Vector3 lineScale = line.transform.localScale;
				lineScale.z = length2;
				Vector3 cameraPos1 = MainCamera.controledCamera.transform.position;
				Vector3 cameraDir1 = cameraPos1 - startPoint;
				halfAngle = Vector3.Angle(cameraDir1, lineDir);
				// proj is the dot product of the x and y parts of the segment and camera vectors,
				// divided by the segment length. When it is below the segment length, the
				// thickness comes from the camera's perpendicular distance to the segment's line.
				// Otherwise it comes from the distance to the nearer endpoint.
				float proj = lineDir.x * cameraDir1.x + lineDir.y * cameraDir1.y;     //投影长度
				proj = proj / length2;
				
				length = 1;
				if(proj < length2){
					length = cameraDir1.magnitude * Mathf.Sin(halfAngle * Mathf.Deg2Rad);
				}else{
					Vector3 cameraDir2 = cameraPos1 - endPoint;
					float startLen = cameraDir1.magnitude;
					float endLen = cameraDir2.magnitude;
					length = startLen < endLen ? startLen : endLen;
					
				}
				// The thickness is 4% of that camera distance. For example, a distance of 25 gives
				// x and y scales of 1.
				float scale = length * 0.04f;
				lineScale.x = scale;
				lineScale.y = scale;
				line.transform.localScale = lineScale;
				MeshRenderer renderer = line.GetComponent<MeshRenderer>();
				// The segment length is passed as _Tiling, but only when the material has that
				// property.
				if (renderer && renderer.material.HasProperty("_Tiling")) {
					renderer.material.SetFloat ("_Tiling", length2);
				}
			}
		}
	}
	public Vector3[] CreatePoints()
	{
		// Besides returning the point pairs, this moves the markers and sets the show flags, so
		// Draw must call it before applying them.
		Vector3[] vectors = null;
		ECComponentPlane.PlaneState state = (ECComponentPlane.PlaneState)componentPlane.state;
		// During launch and takeoff there is one vertical segment, from the first road point down
		// to y = 0. The endpoint marker sits at the ground point and the arrow sits just above the
		// road point. With no road points the result stays null and the road and arrow markers are
		// hidden.
		if(state == ECComponentPlane.PlaneState.PREPAIR_TO_LAUNCH || state == ECComponentPlane.PlaneState.TAKINGOFF) {
			int count = componentPlane.mRoadPoints.Count - 1;

            showAirUI = false; // F1状态，什么都不显示了
            if (count >= 0)
            {
				vectors = new Vector3[2];
				vectors[1] = new Vector3(componentPlane.mRoadPoints[0].x, 0, componentPlane.mRoadPoints[0].z);
				vectors[0] = componentPlane.mRoadPoints[0];
                roadPointPrefab.transform.position = vectors[1];
                showRoadUI = true;

                //指示箭头在地面上的高度
                Vector3 indicatorPos = vectors[0];
                // Lifts the arrow 0.05 above the point it marks.
                indicatorPos.y += 0.05f;
                planeIndicator.transform.position = indicatorPos;
				//设置角度
				Vector3 indicatorAngle = MainCamera.controledCamera.transform.localEulerAngles;
				indicatorAngle.z = 0;
				planeIndicator.transform.localEulerAngles = indicatorAngle;
				showTag = true;
            } else
            {
                showRoadUI = false;
                showTag = false;
            }
		} else if(state == ECComponentPlane.PlaneState.FLY_TO_POS) {
			int count = componentPlane.mRoadPoints.Count - 1;
			if(count > 0) {
				// Example sizes: 3 road points give count 2 and 6 + 4 + 2 = 12 points. 1 road
				// point gives 8 points, and 0 road points give 6.
				vectors = new Vector3[6 + count * 2 + 2];
			} else if(componentPlane.mRoadPoints.Count > 0) {
				vectors = new Vector3[8];
			} else {
				vectors = new Vector3[6];
			}
			Vector3 player = componentPlane.Player.transform.position;
			Vector3 plane = gameObject.transform.position;
			Vector3 planeXZ = new Vector3(plane.x, player.y, plane.z);
			Vector3 dest = componentPlane.Destination;
			Vector3 destXZ = new Vector3(dest.x, plane.y, dest.z);
			vectors[0] = planeXZ;
			vectors[1] = plane;
			vectors[2] = plane;
			vectors[3] = destXZ;
			vectors[4] = destXZ;
			vectors[5] = dest;
			if(count > 0) {
				for(int i = 0; i < count; ++i) {
					vectors[6 + 2 * i] = componentPlane.mRoadPoints[i];
					vectors[6 + 2 * i + 1] = componentPlane.mRoadPoints[i + 1];
				}
			}
			if(componentPlane.mRoadPoints.Count > 0) {
				// The closing pair starts at index 6 + count * 2. With a single road point, count
				// is 0, so it fills indices 6 and 7.
				vectors[6 + count * 2] = destXZ;
				vectors[6 + count * 2 + 1] = componentPlane.mRoadPoints[0];
			}

            // 虚线终点目标状态
            roadPointPrefab.transform.position = vectors[5];

            //指示箭头
			Vector3 indicatorPos = destXZ;
			indicatorPos.y += 0.05f;
			planeIndicator.transform.position = indicatorPos;
			//设置角度
			Vector3 indicatorAngle = MainCamera.controledCamera.transform.localEulerAngles;
			indicatorAngle.z = 0;
			planeIndicator.transform.localEulerAngles = indicatorAngle;
			showTag = true;

            showRoadUI = true; // 路径目标

			Vector3 planeUIPos = componentPlane.transform.position;
			// The plane icon is kept at height 0.2 below the plane, with the plane's yaw and pitch
			// and no roll.
			planeUIPos.y = 0.2f;
			planeUI.transform.position = planeUIPos;
			Vector3 planeUIAngle = componentPlane.transform.eulerAngles;
			planeUIAngle.z = 0f;
			planeUI.transform.eulerAngles = planeUIAngle;
			showAirUI = true;
		} 
		else if(state == ECComponentPlane.PlaneState.ATTACK || state == ECComponentPlane.PlaneState.ATTACKING) {

			// Attack states give two segments: the vertical one at the plane, then plane to attack
			// zone. The attack zone is the target's position plus the attackZone offset. Enemy is
			// preferred over AirTarget; with neither, the offset is taken from the world origin.
			const short pointCount = 2;
            vectors = new Vector3[pointCount * 2];
            Vector3 player = componentPlane.Player.transform.position;
			Vector3 plane = gameObject.transform.position;
			Vector3 planeXZ = new Vector3(plane.x, player.y, plane.z);

            Vector3 attackZonePos = Vector3.zero;
            if(componentPlane.Enemy != null)
            {
                attackZonePos = componentPlane.Enemy.transform.position;
            }else if( componentPlane.AirTarget != null )
            {
                attackZonePos = componentPlane.AirTarget.transform.position;
            }

            Vector3 attackZone = attackZonePos + componentPlane.attackZone;
            vectors[0] = planeXZ;
			vectors[1] = plane;
			vectors[2] = plane;
			vectors[3] = attackZone;

            roadPointPrefab.transform.position = vectors[3];

            showTag = false;
            showRoadUI = false;

            Vector3 planeUIPos = componentPlane.transform.position;
            planeUIPos.y = 0.2f;
            planeUI.transform.position = planeUIPos;

            Vector3 planeUIAngle = componentPlane.transform.eulerAngles;
            planeUIAngle.z = 0f;
            planeUI.transform.eulerAngles = planeUIAngle;
            showAirUI = true;
        } else if( state == ECComponentPlane.PlaneState.BACK ) {
            // Returning gives two segments, the vertical one and then plane to player. This branch
            // leaves showRoadUI at whatever value it already had.
            const short pointCount1 = 2;
            vectors = new Vector3[pointCount1 * 2];
            Vector3 player1 = componentPlane.Player.transform.position;
            Vector3 plane1 = gameObject.transform.position;
            Vector3 planeXZ1 = new Vector3( plane1.x, player1.y , plane1.z );
            vectors[ 0 ] = planeXZ1;
            vectors[ 1 ] = plane1;
            vectors[ 2 ] = plane1;
            vectors[ 3 ] = player1;
            roadPointPrefab.transform.position = vectors[ 3 ];
            showTag = false;

            Vector3 planeUIPos1 = componentPlane.transform.position;
            planeUIPos1.y = 0.2f;
            planeUI.transform.position = planeUIPos1;

            Vector3 planeUIAngle1 = componentPlane.transform.eulerAngles;
            planeUIAngle1.z = 0f;
            planeUI.transform.eulerAngles = planeUIAngle1;
            showAirUI = true;
        }
        else  if( state == ECComponentPlane.PlaneState.AROUND ) 
		{
			//行进过程中成环绕攻击
			vectors = new Vector3[6];
			// Same three path segments as FLY_TO_POS but without road points; here the vertical
			// segment starts at y = 0 rather than the player's height. showRoadUI is not changed
			// in this branch.
			Vector3 plane = gameObject.transform.position;
			Vector3 planeXZ = new Vector3( plane.x , 0 , plane.z );
			Vector3 dest = componentPlane.Destination;
			Vector3 destXZ = new Vector3 (dest.x, plane.y, dest.z );

			//行进路线
			vectors [0] = planeXZ;
			vectors [1] = plane;
			vectors [2] = plane;
			vectors [3] = destXZ;
			vectors [4] = destXZ;
			vectors [5] = dest;

            // 环绕飞行目标状态 : 指示飞机轨迹
            roadPointPrefab.transform.position = vectors[5];

            //指示箭头
            Vector3 indicatorPos = destXZ;
			indicatorPos.y += 0.05f;
			planeIndicator.transform.position = indicatorPos;
			//设置角度
			Vector3 indicatorAngle = MainCamera.controledCamera.transform.localEulerAngles;
			indicatorAngle.z = 0;
			planeIndicator.transform.localEulerAngles = indicatorAngle;
			showTag = true;

			Vector3 planeUIPos = componentPlane.transform.position;
			planeUIPos.y = 0.2f;
			planeUI.transform.position = planeUIPos;
			Vector3 planeUIAngle = componentPlane.transform.eulerAngles;
			planeUIAngle.z = 0f;
			planeUI.transform.eulerAngles = planeUIAngle;
			showAirUI = true;
        }
		else
        { 
			// Any other state returns no points and shows only the plane icon. Unlike the other
			// branches, the icon's roll is copied unchanged here.
			Vector3 planeUIPos = componentPlane.transform.position;
			planeUIPos.y = 0.2f;
			planeUI.transform.position = planeUIPos;
			Vector3 planeUIAngle = componentPlane.transform.eulerAngles;
			planeUI.transform.eulerAngles = planeUIAngle;
			showAirUI = true;
            showRoadUI = false;
            showTag = false;
        }
		return vectors;
	}

	void OnDestroy()
	{
		// Only the pooled lines and markers are destroyed; the shared container stays for other
		// instances.
		ClearPoints ();
		if (lines != null) 
		{
			foreach (GameObject line in lines) {
				GameObject.Destroy(line);
			}
			lines = null;
		}
		if (roadPointPrefab) {
			GameObject.Destroy(roadPointPrefab);
			roadPointPrefab = null;
		}
		if(planeUI){
            GameObject.Destroy(planeUI);
			planeUI = null;
		}
		if (planeIndicator) {
            GameObject.Destroy(planeIndicator);
			planeIndicator = null;
		}
	}

	public void ClearPoints()
	{
		// Draw replaces points on the next selected frame, so clearing or setting them only
		// matters while the plane is unselected.
		points = null;
	}

	public void SetPoints(Vector3[] points)
	{
		this.points = points;
	}
}
