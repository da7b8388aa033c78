/*
 * Shows a movie texture on a quad built in front of the main camera at distance dist2Cam, sized to
 * the camera's vertical field of view and the aspect ratio. Start removes the object when the
 * movie component has no material or path. The first Update then builds the mesh, and each later
 * change to the distance or aspect rebuilds it.
 */
using UnityEngine;
using MMT;

public class ECGUIComponentMovieBackground : MonoBehaviour {

	private Mesh mesh;

	private bool inited = false;
	
	private float dist2Cam = 3f;
	private float aspect = 16.0f / 9;
	
	public float Dist2Came {
		get {
			return dist2Cam;
		}
		set {
			dist2Cam = value;
			
			// A distance at or inside the near clip plane is pushed to half a unit beyond it, so
			// the quad is not clipped away.
			if (Camera.main && dist2Cam <= Camera.main.nearClipPlane)
				dist2Cam = Camera.main.nearClipPlane + 0.5f;
			
			GenerateScreenMesh ();
		}
	}
	
	public float Aspect {
		get{
			return aspect;
		}
		set{
			aspect = value;
			
			GenerateScreenMesh();
		}
	}
	
	// Use this for initialization
	void Start () {
		MobileMovieTexture tex = GetComponent<MobileMovieTexture>();
		if ( null == tex || tex.MovieMaterial.Length == 0 || string.IsNullOrEmpty( tex.Path ) )
		{
			// Destroy takes effect at the end of the frame, so the rest of Start still runs.
			Destroy( gameObject );
		}
		
		MeshFilter filter = GetComponent<MeshFilter>();
		if(null == filter){
			filter = gameObject.AddComponent<MeshFilter>();
		}
		
		mesh = filter.mesh;
		
		
		MeshRenderer renderer = GetComponent<MeshRenderer>();
		if(null == renderer){
			renderer = gameObject.AddComponent<MeshRenderer>();
		}
		
		if ( tex.MovieMaterial.Length != 0 )
		    renderer.sharedMaterial = tex.MovieMaterial[0];
	}
	
	// Update is called once per frame
	void Update () {
		if(!inited){
			Init();
		}
	}
	
	void Init() {
		GenerateScreenMesh();
		inited = true;
	}
	
	/// <summary>
	/// With fov 60 and distance 3, the half-height is tan(30°) * 3 ≈ 1.73, and aspect 16/9 gives a
	/// half-width of about 3.08.
	/// </summary>
	void GenerateScreenMesh () {
		if (Camera.main == null)
			return;

		Transform mainCamera = Camera.main.transform;
		
		Vector3 cameraFront = mainCamera.position + mainCamera.forward * dist2Cam;
		
		float vLength = Mathf.Tan(Camera.main.fieldOfView * 0.5f * Mathf.Deg2Rad) * dist2Cam;
		float hLength = vLength * aspect;
		
		Vector3 vOffset = mainCamera.up * vLength;
		Vector3 hOffset = mainCamera.right * hLength;
		
		Vector3 lu = cameraFront + vOffset - hOffset;
		Vector3 ru = cameraFront + vOffset + hOffset;
		Vector3 ld = cameraFront - vOffset + hOffset;
		Vector3 rd = cameraFront - vOffset - hOffset;
		
		
		mesh.Clear ();
		mesh.vertices = new Vector3[]{lu, ru, ld, rd};
		// The third vertex lies at bottom-right and the fourth at bottom-left, matching their UVs.
		// The two triangles split the quad along the line from top-left to bottom-right.
		mesh.uv = new Vector2[]{new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0), new Vector2(0, 0)};
		mesh.triangles = new int[]{0, 1, 2, 0, 2, 3};
	}
}
