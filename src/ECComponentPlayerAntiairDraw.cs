/*
 * Shows a ring prefab as a child of this object until a deadline set by SetLife, visible only
 * while MainCamera.gameCamMode is 5, and destroys it when the deadline passes or the component is
 * destroyed.
 */
using UnityEngine;

public class ECComponentPlayerAntiairDraw : MonoBehaviour {
	public float redius = 0f;
	public float cd = 0f;
	public GameObject antiairPrefab;
	private GameObject antiairGameObject = null;
	private ECComponentPlayer player;
	
	public void Start(){
		antiairPrefab = (GameObject)AssetUtility.ResourceManager.LoadResourceAndCleanUp ("Arts/Res/Models/domain_yellow.prefab.u3dext");
		player = GetComponent<ECComponentPlayer>();
		
	}
	
	/// <summary>
	/// Turns t seconds into an absolute real-time deadline; until this is called cd stays 0, so
	/// Update only releases.
	/// </summary>
	public void SetLife(float t){
		cd = Time.realtimeSinceStartup+t;
	}
	
	public void Update(){
		if(cd <= Time.realtimeSinceStartup){
			Release();
			return;
		}
		
		if(antiairGameObject == null){
			Vector3 vec = new Vector3(0,1,0);
			antiairGameObject = (GameObject)Instantiate(antiairPrefab);
			antiairGameObject.transform.parent = transform;
			// Scale is redius divided by 10, e.g. redius 20 gives a scale of 2.
			antiairGameObject.transform.localScale = Vector3.one*redius/10f;
			antiairGameObject.transform.localPosition = vec ;
		}
		if (MainCamera.gameCamMode == 5) {
			if(!antiairGameObject.activeSelf){
				antiairGameObject.SetActive(true);
			}
		} else {
			if (antiairGameObject.activeSelf) {
				antiairGameObject.SetActive(false);
			}
		}
	}

	public void OnDestroy(){
		Release();
	}

	public void Release(){
		if(antiairGameObject){
			DestroyImmediate(antiairGameObject);
			antiairGameObject = null;
		}
	}
	
	
}
