/*
 * Draws a polyline through up to six points as stretched line prefabs, recomputed every frame.
 * Start pools five segments under a container found or created by name. Draw places segment i
 * between points i and i+1, reading the list that addPoint and ClearPoints edit.
 */
using UnityEngine;
using System.Collections.Generic;

public class ECComponentRoadLine : MonoBehaviour {
	private static int LINES_COUNT_MAX = 5;
	private GameObject linePrefab;
	private GameObject[] lines = new GameObject[LINES_COUNT_MAX];
	private GameObject routLineContainer;
	public List<Vector3> points = new List<Vector3>();

	bool planeSelected = false;
	private void Start(){
		routLineContainer = GameObject.Find("routLineContainer");
		if (routLineContainer == null) {
			routLineContainer = new GameObject();
			routLineContainer.transform.position = Vector3.zero;
			routLineContainer.name = "routLineContainer";
		}
		linePrefab = (GameObject)AssetUtility.ResourceManager.LoadResourceAndCleanUp ("Arts/Res/Models/Line.prefab.u3dext");
		for(int i= 0;i < LINES_COUNT_MAX;i++){
			GameObject line = (GameObject)Instantiate (linePrefab,Vector3.zero,Quaternion.identity);
			line.transform.parent = routLineContainer.transform;
			line.SetActive(false);
			lines [i] = line;
		}
	}
	
	private void Update(){
		Draw();
	}
	 
	public void Draw(){
		int pointMax = 0;
		if (points != null) {
			pointMax = points.Count;
		}
		int lineMax = pointMax - 1;
		for (int i = 0; i < LINES_COUNT_MAX; i++) {
			GameObject go = lines[i];
			// With n points there are n-1 segments, so segment i is shown only when i < n-1; e.g.
			// 3 points show segments 0 and 1, and points past the sixth are never drawn.
			go.SetActive(i <= lineMax-1);
		}

		if (lineMax > 0) {
			for(int i = 0; i < lineMax && i < LINES_COUNT_MAX; i++){
				Vector3 start = points[i];
				Vector3 end = points[i+1];
				
				Vector3 direct = start - end;
				float distance = direct.magnitude;
				
				GameObject line = lines[i];
				line.transform.position = (start + end)/2f;
				// The prefab's z axis is aligned with the segment and its z scale is set to the
				// segment length.
				line.transform.forward = direct;
				
				Vector3 scale = line.transform.localScale;
				scale.z = distance;
				
				Vector3 posCam = MainCamera.controledCamera.transform.position;
				
				Vector3 line2Cam = posCam - start;
				
				
				float fangle = Vector3.Angle(line2Cam,direct);
				// Camera offset from start, projected on direct using only x and y; below the
				// segment length, width is |line2Cam|·sin(angle), the camera's distance to the
				// line, otherwise its distance to the nearer endpoint.
				float offsetAngle =Vector2.Dot(new Vector2(direct.x,direct.y),new Vector2(line2Cam.x,line2Cam.y))/distance;
				
				float width = 1;
				
				if( offsetAngle < distance){
					width = line2Cam.magnitude*Mathf.Sin(fangle*Mathf.Deg2Rad);
				} else {
					Vector3 otherEnd = posCam - end;
					float len1 = line2Cam.magnitude , len2 = otherEnd.magnitude;
					width = len1 < len2 ? len1 : len2;
				}
				
				// Thickness grows with that distance: 100 units gives 3.
				float finalScale = width*0.03f;
				scale.x = finalScale ;
				scale.y = finalScale ;
				
				line.transform.localScale =  scale  ;
			}
		}
	}
	
	private void OnDestroy (){
		if (lines != null) {
			foreach (GameObject line in lines) {
				Destroy(line);
			}
			lines = null;
		}
		// Destroy is deferred to the end of the frame, so childCount still counts this component's
		// own five lines; the container is removed only if it holds no more than those.
		if (routLineContainer != null && routLineContainer.transform.childCount <= LINES_COUNT_MAX) {
			Destroy (routLineContainer);
		}
	}

	public void ClearPoints(){
		points.Clear ();
	}

	public void addPoint(Vector3 pos){
		pos.y = 2;
		points.Add (pos);
	}
}
