/*
 * Scatters copies of a water-foam template over random grid cells inside the innermost water LOD
 * area, fading each in and out and replacing expired ones. Init reads the area size and cell size
 * from the required ECComponentWaterLod, finds the template and parent container, and seeds a
 * first batch. TickFoamList then fades or destroys each foam and, each time the timer expires,
 * adds a new batch. positionHash is shared by both paths so that two live foams never occupy the
 * same cell.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof (ECComponentWaterLod))]
[AddComponentMenu ("Game/WaterFoam")]
public class ECComponentWaterFoam : MonoBehaviour {
	bool isInited = false;
	public int maxNum = 20;
	public float minLife = 3f;
	public float maxLife = 5f ;
	public float freq = 0.2f;

	int foamAreaOuterBound;
	int foamAreaInnerBound;
	int randomBound;
	float unitScale;
	int numLimit;

	float timer;

	int slotLimit;

	GameObject foamTemplate;
	GameObject foamParent;
	ECComponentWaterLod waterLodComponent;
	/// <summary>
	/// Cell size in world units for each LOD level, indexed by the innermost level found in Init.
	/// </summary>
	private float[] LODMeshUnit = new float[] {0.5f, 2f, 4f, 8f};
	List<Foam> foamList = new List<Foam> ();
	HashSet<Vector3> positionHash = new HashSet<Vector3>();
	
	class Foam {
		public float lifetime;
		public float begTime;
		public GameObject foamObj;
		public Vector3 pos;
		public Foam (float lifetime, Vector3 p, GameObject foamobj) {
			this.begTime = Time.time;
			this.lifetime = lifetime;
			this.pos = p;
			this.foamObj = foamobj;
		}
	};
	
	/// <summary>
	/// Makes one random attempt per call and returns Vector3.zero when the cap is reached or the
	/// cell is taken. Real positions have y = 0.01, so zero cannot be mistaken for a valid cell.
	/// </summary>
	Vector3 TryGetNewPosition() {
		if (positionHash.Count >= maxNum || positionHash.Count >= numLimit) {
			return Vector3.zero;
		}
		float randomX = Random.Range (-randomBound, randomBound);
		float randomZ = Random.Range (-randomBound, randomBound);
		Vector3 pos = new Vector3 (randomX * unitScale, 0.01f, randomZ * unitScale);
		if (!positionHash.Contains(pos)) {
			positionHash.Add (pos);
			return pos;
		}
		return Vector3.zero;
	}

	void AddFoam() {
		Vector3 pos = TryGetNewPosition ();
		if (pos == Vector3.zero) {
			return;
		}
		float lifetime = Random.Range (minLife, maxLife);
		if (lifetime < 0.1f) {
			return;
		}
		GameObject newFoamObj = Instantiate (foamTemplate) as GameObject;
		newFoamObj.transform.parent = foamParent.transform;
		newFoamObj.transform.localPosition = pos;
		Foam newFoam = new Foam (lifetime, pos, newFoamObj);
		// Each foam starts invisible and is faded in by TickFoamList.
		SetTransparency (newFoam.foamObj, 0f);
		foamList.Add (newFoam);
	}

	void Init() {

		waterLodComponent = this.gameObject.GetComponent<ECComponentWaterLod> ();
		if (waterLodComponent == null) {
			return;
		}
		if (!waterLodComponent.IsInited) {
			return;
		}
		foamAreaOuterBound = (int)waterLodComponent.InnerMostWaterBound;
		int innerLevel = waterLodComponent.InnerMostLodLevel;
		if (innerLevel < 0) {
			return;
		}
		Transform waterShore = transform.FindChild (string.Format ("lods/waterfoam0{0}", innerLevel + 1));
		if (waterShore == null) {
			return;
		}
		foamTemplate = waterShore.gameObject;
		unitScale = LODMeshUnit [innerLevel];
		// Example: a bound of 10 with a cell size of 2 gives randomBound 4, so numLimit is 9 × 9 =
		// 81.
		randomBound = (int)(foamAreaOuterBound / unitScale) - 1;

		if (randomBound <= 0) {
			return;
		}

		numLimit = (2 * randomBound + 1) * (2 * randomBound + 1);
		Transform container = this.transform.FindChild ("lodTotalContainer");
		if (container == null) {
			return;
		}
		foamParent = container.gameObject;
		if (foamParent == null) {
			return;
		}
		int count = Mathf.Min (maxNum, numLimit);
		int initFoamNum = Random.Range (0, count);
		for (int i = 0; i < initFoamNum; ++i) {
			AddFoam();
		}
		// With the defaults, the next batch is due after (3 + 5) × 0.2 = 1.6 s.
		timer = Time.time + (minLife + maxLife) * freq;
		isInited = true;
	}

	void Start () {

	}

	void Update () {

	}
	
	void TickFoamList() {
		float nowTime = Time.time;
		for (int i = 0; i < foamList.Count; ) {
			Foam foam = foamList [i];
			if (foam.lifetime + foam.begTime <= nowTime) {
				// i is not advanced after RemoveAt, because the next foam shifts into slot i.
				foamList.RemoveAt(i);
				Vector3 position = foam.pos;
				if (positionHash.Contains(position)) {
					positionHash.Remove(position);
				}
				Destroy (foam.foamObj);
			} else {
				float k = Mathf.PI / foam.lifetime;
				// Opacity follows a half sine wave over the foam's life. With a lifetime of 4,
				// opacity is 0 at birth, 1 at 2 s, and back to 0 at 4 s.
				float trans = Mathf.Sin( k * (nowTime - foam.begTime) );
				SetTransparency(foam.foamObj, trans);
				i++;
			}
		}

		if (timer <= nowTime) {
			// Example: with maxNum 20 and 10 live foams, the batch size is a random number from 0
			// up to 6.18, truncated to an integer.
			float num = (maxNum - foamList.Count) * 0.618f;
			float addNum = Mathf.Min(numLimit, num);
			int initFoamNum = (int) Random.Range(0, addNum);
			for (int i = 0; i < initFoamNum; ++i) {
				AddFoam();
			}
			timer = nowTime + (maxLife + minLife) * freq;
		}
	}

	void SetTransparency(GameObject go, float trans) {
		if (! go || trans < 0) {
			return;
		}
		MeshRenderer meshRenderer = go.GetComponent<MeshRenderer> ();
		// Reading .material gives each foam its own material instance, so setting _Trans on one
		// foam leaves the others unchanged.
		Material mat = meshRenderer.material;
		mat.SetFloat ("_Trans", trans);
	}
}
