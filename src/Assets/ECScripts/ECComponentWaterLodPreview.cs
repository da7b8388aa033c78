/*
 * Builds a square field of water tiles around the object's origin in four LOD rings, plus three
 * seam strips between neighbouring rings, by cloning template children under "lods/" into new
 * containers named ContainerLod0..3 and ContainerLod01/12/23. Update builds once from the private
 * per-level widths. After that it watches the four public Edit widths, and when any differs it
 * copies them over, destroys the containers and rebuilds everything. UpdatePos re-places every
 * clone shifted by deltaX/deltaZ, walking the cells in the same order the Create methods filled
 * the arrays, so it must only run after a build with the same widths.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Game/WaterLodPreview")]
public class ECComponentWaterLodPreview : MonoBehaviour {

	// LOD0, 1, 2, 3迭代距离
	protected float tileWidth = 8;
	private float lodDist1 = 50;
	private float lodDist2 = 200;
	private float lodDist3 = 500;
	
	// 第一层：主摄像机，第二层：瞄准摄像机
	private GameObject mainCamera = null;
	private GameObject aimingCamera = null;
	
	/// <summary>
	/// Tile clones per LOD level, stored in the exact order CreateLodGameObjects produces;
	/// UpdatePosLod relies on that order to find each tile.
	/// </summary>
	private GameObject[] lodGo0, lodGo1, lodGo2, lodGo3;
	/// <summary>
	/// Seam clones per level pair, indexed [side, slot]: side 0..3 is the -z, -x, +z, +x edge, and
	/// the even or odd slot holds the tile on the positive or negative side of that edge's midline.
	/// </summary>
	private GameObject[,] lodGo01, lodGo12, lodGo23;

	private Transform lodGoLod3CacheParent = null;
	private List<GameObject> lodGoLod3Cache = new List<GameObject>();

	/// <summary>
	/// Offset added to every tile's local position by UpdatePos; the creation methods ignore it and
	/// place tiles around zero.
	/// </summary>
	private float deltaX = 0;
	private float deltaZ = 0;
	
	private float aimingX = 0;
	private float aimingZ = 0;
	
	/// <summary>
	/// Half-width of each ring in tiles: level 0 fills a 2n-by-2n square, and each later level
	/// fills its own square minus the block inside the previous level's seam ring.
	/// </summary>
	private int lodTileWidthNum0 = 1;
	private int lodTileWidthNum1 = 4;
	private int lodTileWidthNum2 = 8;
	private int lodTileWidthNum3 = 16;
	private int aimingTileWidth = 4;

	private bool aiming = false;
	private bool topView = false;

	/// <summary>
	/// Set by InitLodWater; until then Update builds the water instead of comparing the Edit
	/// widths.
	/// </summary>
	protected bool Inited=false;

	/// <summary>
	/// Compared with the live widths every frame, and any change triggers a rebuild; their defaults
	/// equal the live defaults, so the first build is not immediately rebuilt.
	/// </summary>
	public int lodTileWidthNum0Edit = 1;
	public int lodTileWidthNum1Edit = 4;
	public int lodTileWidthNum2Edit = 8;
	public int lodTileWidthNum3Edit = 16;

	/// <summary>
	/// Destroys the seven containers by name, which also removes every tile cloned under them.
	/// Object.Destroy is deferred to the end of the frame, so the old containers still exist while
	/// InitLodWater creates the new ones. Each container must exist, because .gameObject is read on
	/// every lookup result.
	/// </summary>
	private void DestroyWaters()
	{
		Object.Destroy(transform.FindChild("ContainerLod0").gameObject);
		Object.Destroy(transform.FindChild("ContainerLod1").gameObject);
		Object.Destroy(transform.FindChild("ContainerLod2").gameObject);
		Object.Destroy(transform.FindChild("ContainerLod3").gameObject);
		Object.Destroy(transform.FindChild("ContainerLod01").gameObject);
		Object.Destroy(transform.FindChild("ContainerLod12").gameObject);
		Object.Destroy(transform.FindChild("ContainerLod23").gameObject);
	}
	
	/// <summary>
	/// Each ring receives the previous level's width so it can leave a hole for that ring and its
	/// seam; level 0 gets 0. Calling this again without DestroyWaters adds a second set of
	/// containers.
	/// </summary>
	public void InitLodWater(int l0 , int l1, int l2, int l3)
	{
		lodTileWidthNum0 = l0;
		lodTileWidthNum1 = l1;
		lodTileWidthNum2 = l2;
		lodTileWidthNum3 = l3;

		CreateLodGameObjects(0, ref lodGo0, lodTileWidthNum0, 0);
		CreateLodGameObjects(1, ref lodGo1, lodTileWidthNum1, lodTileWidthNum0);
		CreateLodGameObjects(2, ref lodGo2, lodTileWidthNum2, lodTileWidthNum1);
		CreateLodGameObjects(3, ref lodGo3, lodTileWidthNum3, lodTileWidthNum2);
		
		// Seam strip i sits just outside ring i, so it takes ring i's width rather than ring
		// i+1's.
		CreateLodSeamGameObjects(0, ref lodGo01, lodTileWidthNum0);
		CreateLodSeamGameObjects(1, ref lodGo12, lodTileWidthNum1);
		CreateLodSeamGameObjects(2, ref lodGo23, lodTileWidthNum2);
		Inited = true;
	}
	
	/// <summary>
	/// Any value other than 3 or 2, including 0 or negatives, selects Low; a WaterBase component
	/// must be on this object.
	/// </summary>
	public void SetQuality(int q)
	{
		WaterBase wb = transform.GetComponent<WaterBase>();
		if(q == 3)
		{
			wb.waterQuality = WaterQuality.High;
		}
		else if(q == 2)
		{
			wb.waterQuality = WaterQuality.Medium;
		}
		else
		{
			wb.waterQuality = WaterQuality.Low;
		}
	}

 	void Awake () {
	}	 
 
	void Start () 
	{
	}
	
	void Init () 
	{
	}
	
	private void Update () 
	{	
		if(!Inited)		{
			InitLodWater(lodTileWidthNum0, lodTileWidthNum1, lodTileWidthNum2, lodTileWidthNum3);
			return;
		}

		if(lodTileWidthNum0Edit != lodTileWidthNum0 ||
		   lodTileWidthNum1Edit != lodTileWidthNum1 ||
		   lodTileWidthNum2Edit != lodTileWidthNum2 ||
		   lodTileWidthNum3Edit != lodTileWidthNum3)
		{
			lodTileWidthNum0 = lodTileWidthNum0Edit;
			lodTileWidthNum1 = lodTileWidthNum1Edit;
			lodTileWidthNum2 = lodTileWidthNum2Edit;
			lodTileWidthNum3 = lodTileWidthNum3Edit;
			
			// The old containers go first, otherwise the rebuild would leave two sets of rings.
			DestroyWaters();
			InitLodWater(lodTileWidthNum0, lodTileWidthNum1, lodTileWidthNum2, lodTileWidthNum3);
		}
	}

	private void UpdatePos()
	{
		UpdatePosLod(0, lodGo0, lodTileWidthNum0, 0);
		UpdatePosLod(1, lodGo1, lodTileWidthNum1, lodTileWidthNum0);
		UpdatePosLod(2, lodGo2, lodTileWidthNum2, lodTileWidthNum1);
		UpdatePosLod(3, lodGo3, lodTileWidthNum3, lodTileWidthNum2);
		
		UpdatePosLodSeam(0, lodGo01, lodTileWidthNum0);
		UpdatePosLodSeam(1, lodGo12, lodTileWidthNum1);
		UpdatePosLodSeam(2, lodGo23, lodTileWidthNum2);
	}

	void OnDestroy()
	{
	}
	
	/// <summary>
	/// Clones the template lods/Lod0{level+1} into a new container. The container and the template
	/// lookup come before the width check, so a width of 0 still leaves an empty container and does
	/// not reassign lodGoes.
	/// </summary>
	private void CreateLodGameObjects(int lodLevel, ref GameObject[] lodGoes, int width, int widthLastLevel)
	{
	    GameObject go = new GameObject(string.Format("ContainerLod{0}", lodLevel));
		
	    Transform trans1 = go.transform;
	    trans1.parent = transform;
	    trans1.localPosition = Vector3.zero;
	    
	    GameObject goLod = transform.FindChild(string.Format("lods/Lod0{0}", lodLevel + 1)).gameObject;
		
		if (width == 0)
			return;
			     
	    if (lodLevel == 0)
	    {
	        // Level 0 is a full block of cells x,z in [-w, w), each centred at
	        // (cell+0.5)*tileWidth; with w=1 and tileWidth 8 this gives four tiles at (±4, 0, ±4).
	        lodGoes = new GameObject[width * width * 4];
	        
	        for (int x = -width; x < width; ++x )
	            for(int z = -width; z < width; ++z )
	            {
	                float fx = (x + 0.5f) * tileWidth;
	                float fz = (z + 0.5f) * tileWidth;
		            GameObject newGo = GameObject.Instantiate(goLod) as GameObject;
		            newGo.transform.parent = trans1;
		            newGo.transform.localPosition = new Vector3(fx, 0, fz);
		            // Row-major index with rows of 2w cells: for w=1, cell (-1,-1) maps to 0 and
		            // cell (0,0) maps to (0+1)*2+0+1 = 3.
		            lodGoes[(x + width) * width * 2 + z + width] = newGo;
	            }
	    }
	    else
	    {
	        // The count is the full (2w)² square minus the (2w'+2)² block holding the previous
	        // ring and its seam ring, plus that block's four corner cells, which this ring fills.
	        // For w=4 and w'=1: 64 - 12 = 52, which is 32 tiles from the first loop and 20 from
	        // the second.
	        int n = width * width * 4 - widthLastLevel * 2 * (widthLastLevel * 2 + 4);
	        lodGoes = new GameObject[n];
	        
	        int index = 0;
	        // Outer columns: each x from w'+1 to w-1 yields a full column of 2w cells, cloned at
	        // +fx and mirrored at -fx; the mirror of cell x is cell -x-1.
	        for(int x = widthLastLevel + 1; x < width; ++x)
	        {
	            for( int z = -width; z < width; ++z)
	            {
	                float fx = (x + 0.5f) * tileWidth;
	                float fz = (z + 0.5f) * tileWidth;
		            GameObject newGo = GameObject.Instantiate(goLod) as GameObject;
		            newGo.transform.parent = trans1;
		            newGo.transform.localPosition = new Vector3(fx, 0, fz);
		            lodGoes[index++] = newGo;
		            
		            newGo = GameObject.Instantiate(goLod) as GameObject;
		            newGo.transform.parent = trans1;
		            newGo.transform.localPosition = new Vector3(-fx, 0, fz);
		            lodGoes[index++] = newGo;
	            }
	        }
	        // Inner columns 0..w' only cover rows from w' outward, and each cell is cloned into
	        // all four quadrants. For w=4 and w'=1 these are cells (0,2), (0,3), (1,1), (1,2) and
	        // (1,3): five cells times four.
	        for (int x = 0; x <= widthLastLevel; ++x )
	        {
	            for(int z = widthLastLevel; z < width; ++z)
	            {
	                // Row z = w' is the seam row and is left to the seam strips, except at the
	                // corner x = w', which no seam tile covers.
	                if (z == widthLastLevel && x != widthLastLevel)
	                    continue;
	        
	                float fx = (x + 0.5f) * tileWidth;
	                float fz = (z + 0.5f) * tileWidth;
		            GameObject newGo = GameObject.Instantiate(goLod) as GameObject;
		            newGo.transform.parent = trans1;
		            newGo.transform.localPosition = new Vector3(fx, 0, fz);
		            lodGoes[index++] = newGo;
		            
		            newGo = GameObject.Instantiate(goLod) as GameObject;
		            newGo.transform.parent = trans1;
		            newGo.transform.localPosition = new Vector3(-fx, 0, fz);
		            lodGoes[index++] = newGo;
		            
		            newGo = GameObject.Instantiate(goLod) as GameObject;
		            newGo.transform.parent = trans1;
		            newGo.transform.localPosition = new Vector3(fx, 0, -fz);
		            lodGoes[index++] = newGo;
		            
		            newGo = GameObject.Instantiate(goLod) as GameObject;
		            newGo.transform.parent = trans1;
		            newGo.transform.localPosition = new Vector3(-fx, 0, -fz);
		            lodGoes[index++] = newGo;
	            }
	        }
	    }
	}
		
	/// <summary>
	/// Builds the four seam strips around ring lodLevel from the templates
	/// lods/{l+1}{l+2}_{side+1}, for example lods/12_1 to lods/12_4 for level 0; each side gets
	/// 2*width tiles on a line borderDist from the centre.
	/// </summary>
	private void CreateLodSeamGameObjects(int lodLevel, ref GameObject[,] lodGos, int width)
	{	
	    GameObject go = new GameObject(string.Format("ContainerLod{0}{1}", lodLevel, lodLevel + 1));
		
	    Transform trans1 = go.transform;
	    trans1.parent = transform;
	    trans1.localPosition = Vector3.zero;
		
		lodGos = new GameObject[4, width * 2];
		
		
		// Centre of the cell row just outside the ring: for width 1 and tileWidth 8 it is 12, the
		// cell at index 1 on the positive side and index -2 on the negative side.
		float borderDist = (width + 0.5f) * tileWidth;	
		for (int dire = 0; dire < 4; ++dire)
		{
		    GameObject goLod = transform.FindChild(string.Format("lods/{0}{1}_{2}", (lodLevel + 1), (lodLevel + 2), (dire + 1))).gameObject;
			// A width of 0 still creates the container and looks up all four templates, but places
			// no tiles.
			if (width == 0)
				continue;
			for (int i = 0; i < width; ++i)
			{
				GameObject newGo = GameObject.Instantiate(goLod) as GameObject;
				
				GameObject newGoObj = GameObject.Instantiate(goLod) as GameObject;

				float dist = (i + 0.5f) * tileWidth;

				newGo.transform.parent = trans1;
				newGoObj.transform.parent = trans1;
				
				// newGo takes the +dist offset along the edge and newGoObj takes the -dist offset.
				if (dire == 0)
				{
					newGo.transform.localPosition = new Vector3(dist, 0, -borderDist);
					newGoObj.transform.localPosition = new Vector3(-dist, 0, -borderDist);
				}
				else if (dire == 1)
				{
					newGo.transform.localPosition = new Vector3(-borderDist, 0, dist);
					newGoObj.transform.localPosition = new Vector3(-borderDist, 0, -dist);
				}
				else if (dire == 2)
				{
					newGo.transform.localPosition = new Vector3(dist, 0, borderDist);
					newGoObj.transform.localPosition = new Vector3(-dist, 0, borderDist);
				}
				else if ( dire == 3)
				{	
					newGo.transform.localPosition = new Vector3(borderDist, 0, dist);
					newGoObj.transform.localPosition = new Vector3(borderDist, 0, -dist);
				}
				lodGos[dire, i * 2] = newGo;
				lodGos[dire, i * 2 + 1] = newGoObj;
			}
		}
	}
	

	/// <summary>
	/// Repeats the cell walk of CreateLodGameObjects, taking the full-block branch when
	/// widthLastLevel is 0, and writes positions shifted by deltaX/deltaZ into the existing clones.
	/// </summary>
	private void UpdatePosLod(int lodLevel, GameObject[] lodGoes, int width, int widthLastLevel)
	{
		if (width == 0)
			return;
		if (widthLastLevel == 0)
		{
			for (int x = -width; x < width ;++x )
				for(int z = -width; z < width; ++z)
				{
					float fx = (x + 0.5f) * tileWidth;
					float fz = (z + 0.5f) * tileWidth;
					lodGoes[(x + width) * width * 2 + z + width].transform.localPosition = new Vector3(fx + deltaX, 0, fz + deltaZ);
				}
		}
		else
		{
			int index = 0;
			for (int x = widthLastLevel + 1; x < width; ++x)
			{
				for(int z = -width; z < width; ++z)
				{
					float fx = (x + 0.5f) * tileWidth;
					float fz = (z + 0.5f) * tileWidth;
					lodGoes[index++].transform.localPosition = new Vector3(fx + deltaX, 0, fz + deltaZ);
					lodGoes[index++].transform.localPosition = new Vector3(-fx + deltaX, 0, fz + deltaZ);
				}
			}
			
			for (int x = 0; x <= widthLastLevel; ++x)
			{
				for(int z = widthLastLevel; z < width; ++z)
				{
					if (z == widthLastLevel && x != widthLastLevel)
						continue;

					float fx = (x + 0.5f) * tileWidth;
					float fz = (z + 0.5f) * tileWidth;
					lodGoes[index++].transform.localPosition = new Vector3(fx + deltaX, 0, fz + deltaZ);
					lodGoes[index++].transform.localPosition = new Vector3(-fx + deltaX, 0, fz + deltaZ);
					lodGoes[index++].transform.localPosition = new Vector3(fx + deltaX, 0, -fz + deltaZ);
					lodGoes[index++].transform.localPosition = new Vector3(-fx + deltaX, 0, -fz + deltaZ);
				}
			}
		}
	}
	
	/// <summary>
	/// Re-places each seam pair on the same lines as CreateLodSeamGameObjects, shifted by
	/// deltaX/deltaZ; slots [side, 2i] and [side, 2i+1] must hold the tiles created for those
	/// offsets.
	/// </summary>
	private void UpdatePosLodSeam(int lodLevel, GameObject[,] lodGos, int width)
	{
		if (width == 0)
			return;
			
		float borderDist = (width + 0.5f) * tileWidth;
		for (int dire = 0; dire < 4; ++dire)
		{
			GameObject goLod = transform.FindChild(string.Format("{0}{1}_{2}", (lodLevel + 1), (lodLevel + 2), (dire + 1))).gameObject;

			for (int i = 0; i < width; ++i)
			{	
				float dist = (i + 0.5f) * tileWidth;

				GameObject obj = lodGos[dire, i * 2];
				GameObject objInv = lodGos[dire, i * 2 + 1];
				
				if (dire == 0)
				{
					obj.transform.localPosition = new Vector3(dist + deltaX, 0, -borderDist + deltaZ);
					objInv.transform.localPosition = new Vector3(-dist + deltaX, 0, -borderDist + deltaZ);
				}
				else if (dire == 1)
				{
					obj.transform.localPosition = new Vector3(-borderDist + deltaX, 0, dist + deltaZ);
					objInv.transform.localPosition = new Vector3(-borderDist + deltaX, 0, -dist + deltaZ);
				}
				else if (dire == 2)
				{
					obj.transform.localPosition = new Vector3(dist + deltaX, 0, borderDist + deltaZ);
					objInv.transform.localPosition = new Vector3(-dist + deltaX, 0, borderDist + deltaZ);
				}
				else if ( dire == 3)
				{	
					obj.transform.localPosition = new Vector3(borderDist + deltaX, 0, dist + deltaZ);
					objInv.transform.localPosition = new Vector3(borderDist + deltaX, 0, -dist + deltaZ);
				}
			}
		}
	}
}
