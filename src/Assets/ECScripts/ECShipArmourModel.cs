/*
 * Stores an armour level for each triangle of this object's shared mesh and displays it through
 * UVs. Each vertex's u holds level * generator.uvScale, and its v holds the highlight state: 1.0
 * normal, 0.6 selected level, 0.3 model not selected, 0.5 just edited. Init links the generator
 * and derives levels from the existing UVs, so it must run before any method that reads generator.
 * After that, edits keep armours, the UVs and the sorted list mArmLevelsSingle in step. Since UVs
 * are per vertex, a vertex shared by two triangles keeps whichever value was written last.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class ECShipArmourModel : MonoBehaviour {

	//装甲的等级（在最高一层中每个三角面的装甲，下标为对应的三角形的序号，值为装甲级别）
	[HideInInspector]
	public int[] armours;
	
	//装甲了的管理类（一个船型一个，保存装甲种类）
	public ECShipArmourModelGenerator generator;

	//用于粒度拾取的记录当前阶数的表
	[HideInInspector]
	public List<int> mArmLevelsSingle = new List<int>();

	//uv坐标的缓存
	[HideInInspector]
	public Vector2[] uvs = new Vector2[1];

	// 当前被选中的装甲类型
	private int armourSelect = -1;

	void Awake () 
	{		
	}
	
	//船型的装甲管理结构的添加
	private int ArmFind(int v)
	{
		// Binary search over the sorted list: returns the index of v, else the position where v
		// would be inserted, or -1 for an empty list. For [1,3,5] and v=4, mid 1 moves low to 2,
		// mid 2 moves high to 1, and 2 is returned.
		if (mArmLevelsSingle.Count <= 0)
			return -1;
		int low = 0;
		int high = mArmLevelsSingle.Count -1;
		while (low <= high)
		{
			int mid = (low + high) / 2;
			if (mArmLevelsSingle[mid] == v)
				return mid;
			else if (mArmLevelsSingle[mid] < v)
				low = mid + 1;
			else
				high = mid - 1;
		}
		return low;
	}
	/// <summary>
	/// Inserts v at its sorted position unless it is already present, so the list stays sorted and
	/// free of duplicates.
	/// </summary>
	public void ArmAdd(int v)
	{
		int find = ArmFind(v);
		if (find < 0)
			mArmLevelsSingle.Add(v);
		else if (find >= mArmLevelsSingle.Count || mArmLevelsSingle[find] != v)
			mArmLevelsSingle.Insert(find, v);
	}
	/// <summary>
	/// Removes v only when the search lands on an exact match.
	/// </summary>
	public void ArmRemove(int v)
	{
		int find = ArmFind(v);
		if (find < 0)
			return;
		if (find < mArmLevelsSingle.Count && mArmLevelsSingle[find] == v)
			mArmLevelsSingle.RemoveAt(find);
	}
	
	/// <summary>
	/// Writes the cached uvs back to the mesh only when their count matches the mesh's UV count.
	/// </summary>
	public void InitByEditor()
	{
		MeshFilter mf = gameObject.transform.gameObject.GetComponent<MeshFilter>();
		if(mf == null || mf.sharedMesh == null)
			return;
			
		if (mf.sharedMesh.uv.Length == uvs.Length)
		{
			mf.sharedMesh.uv = uvs;
		}
	}
	
	/// <summary>
	/// Default levels are derived only when armours is empty; every triangle's level, duplicates
	/// included, is then passed to generator.ArmAdd.
	/// </summary>
	public void Init(ECShipArmourModelGenerator generator)
	{
		MeshFilter mf = gameObject.transform.gameObject.GetComponent<MeshFilter>();
		if(mf == null || mf.sharedMesh == null)
			return;
		
		this.generator = generator;

		Mesh mesh = mf.sharedMesh;
		uvs = mesh.uv;
		int[] triangles = mesh.triangles;
		
		// 设置缺省装甲值
		if (armours == null || armours.Length <= 0)
		{
			armours = new int[triangles.Length / 3];
			for (int i = 0; i < triangles.Length / 3; ++i)
			{
				
				// Rounds u/uvScale to the nearest level using the triangle's first vertex: with
				// uvScale 0.1 and u 0.29, 2.9 + 0.5 = 3.4 gives level 3.
				float v = uvs[triangles[i * 3]].x /generator.uvScale + 0.5f;
				armours[i] = (int)(v);
			}
		}
		for (int i = 0; i < armours.Length; ++i)
		{
			generator.ArmAdd(armours[i]);
		}
	}
	
	/// <summary>
	/// index is the position of a triangle's first entry in the triangle list, a multiple of 3, as
	/// SetAll passes it. The old level is dropped from mArmLevelsSingle once no triangle uses it
	/// any more.
	/// </summary>
	public void ChangeUv(int index, int v)
	{
		Mesh mesh = gameObject.transform.gameObject.GetComponent<MeshFilter>().sharedMesh;
		int[] triangles = mesh.triangles;
		uvs = mesh.uv;
		
		int original = armours[index / 3];
		if (original == v)
			return;
		
		armours[index / 3] = v;
		uvs[triangles[index]].x = generator.uvScale * v;
		uvs[triangles[index]].y = 0.5f;

		uvs[triangles[index+1]].x = generator.uvScale * v;
		uvs[triangles[index+1]].y = 0.5f;

		uvs[triangles[index+2]].x = generator.uvScale * v;
		uvs[triangles[index+2]].y = 0.5f;
		mesh.uv = uvs;
		
		ArmAdd(v);
		bool found = false;
		for (int i = 0; i < armours.Length; ++i )
		{
			if (armours[i] == original)
			{
				found = true;
				break;
			}
		}
		if (!found)
			ArmRemove(original);
	}
	
	/// <summary>
	/// Highlights (v 0.6) every triangle whose level is v and resets the rest to 1.0; the level is
	/// remembered for SelectModel.
	/// </summary>
	public void SelectArmour(int v)
	{		
		armourSelect = v;
		MeshFilter mf = gameObject.transform.gameObject.GetComponent<MeshFilter>();
		Mesh mesh = mf.sharedMesh;
		int[] triangles = mesh.triangles;
		uvs = mesh.uv;

		for (int i = 0; i < triangles.Length / 3; ++i )
		{
			if (armours[i] == v)
			{
				uvs[triangles[i * 3]].y = 0.6f;
				uvs[triangles[i * 3 + 1]].y = 0.6f;
				uvs[triangles[i * 3 + 2]].y = 0.6f;
			}
			else
			{
				uvs[triangles[i * 3]].y = 1.0f;
				uvs[triangles[i * 3 + 1]].y = 1.0f;
				uvs[triangles[i * 3 + 2]].y = 1.0f;
			}
		}
		mesh.uv = uvs;
	}
	
	public void UnSelectArmours()
	{
		armourSelect = -1;
		MeshFilter mf = gameObject.transform.gameObject.GetComponent<MeshFilter>();
		Mesh mesh = mf.sharedMesh;
		uvs = mesh.uv;

		for (int i = 0; i < uvs.Length; ++i )
		{
			uvs[i].y = 1.0f;
		}
		
		mesh.uv = uvs;
	}
	
	/// <summary>
	/// false dims every triangle to 0.3; true restores the highlight of the remembered selection.
	/// </summary>
	public void SelectModel(bool s)
	{ 	
		MeshFilter mf = gameObject.transform.gameObject.GetComponent<MeshFilter>();
		if (mf == null)
			return;
		Mesh mesh = mf.sharedMesh;
		if (mesh == null)
			return;
		uvs = mesh.uv;
		int[] triangles = mesh.triangles;

		for (int i = 0; i < triangles.Length / 3; ++i)
		{
			if (!s)
			{
				uvs[triangles[i * 3]].y = 0.3f;
				uvs[triangles[i * 3 + 1]].y = 0.3f;
				uvs[triangles[i * 3 + 2]].y = 0.3f;
			}
			else
			{
				if (armours[i] == armourSelect)
				{
					uvs[triangles[i * 3]].y = 0.6f;
					uvs[triangles[i * 3 + 1]].y = 0.6f;
					uvs[triangles[i * 3 + 2]].y = 0.6f;
				}
				else
				{
					uvs[triangles[i * 3]].y = 1.0f;
					uvs[triangles[i * 3 + 1]].y = 1.0f;
					uvs[triangles[i * 3 + 2]].y = 1.0f;
				}				
			}
		}
		mesh.uv = uvs;
	}
	
	/// <summary>
	/// Snaps each triangle to a generator level. If the first vertex's u lies within 0.0001 of some
	/// level*uvScale, that u is copied to the other two vertices; otherwise all three take the
	/// nearest level and armours is updated. With levels [10, 20], uvScale 0.01 and u 0.16, the
	/// distances 0.06 and 0.04 pick 20.
	/// </summary>
	public void RemoveUndefined()
	{
		List<int> armourLevels = generator.mArmLevels;
		MeshFilter mf = gameObject.transform.gameObject.GetComponent<MeshFilter>();
		Mesh mesh = mf.sharedMesh;
        int[] triangles = mesh.triangles;
        uvs = mesh.uv;
        for (int i = 0; i < triangles.Length; i += 3)
        {
        	float orig = uvs[triangles[i]].x;
        	bool find = false;
        	float minDist = 99999.0f;
        	int index = (-1);
        	for (int j = 0; j < armourLevels.Count; ++j )
        	{
        		float dist = Mathf.Abs(orig - armourLevels[j] * generator.uvScale);
        		if (dist < 0.0001f)
        		{
        			find = true;
        			break;
        		}
        		if (dist < minDist )
        		{
        			index = j;
        			minDist = dist;
        		}
        	}
        	if (!find)
        	{
        		uvs[triangles[i]].x = armourLevels[index] * generator.uvScale;
        		uvs[triangles[i+1]].x = armourLevels[index] * generator.uvScale;
        		uvs[triangles[i+2]].x = armourLevels[index] * generator.uvScale;
        		armours[i / 3] = armourLevels[index];
        	}
        	else
        	{
        		uvs[triangles[i+1]].x = orig;
        		uvs[triangles[i+2]].x = orig;
        	}
        }
        mesh.uv = uvs;
	}
	
	public void SetAll(int v)
	{
		Mesh mesh = gameObject.transform.gameObject.GetComponent<MeshFilter>().sharedMesh;
		int[] triangles = mesh.triangles;

		for (int i = 0; i < triangles.Length / 3; ++i)
		{
			ChangeUv(i * 3, v);
		}
	}
	
	/// <summary>
	/// Writes an int32 triangle count, then for each triangle a ushort level and its three vertices
	/// as world-space floats taken through the current transform.
	/// </summary>
	public void Export(BinaryWriter bw)
	{
		MeshFilter mf = gameObject.transform.gameObject.GetComponent<MeshFilter>();
		Mesh mesh = mf.sharedMesh;
		 int[] triangles = mesh.triangles;
		 Vector3[] vertices = mesh.vertices;
		 uvs = mesh.uv;
		 bw.Write(triangles.Length / 3);
		 for (int i = 0; i < triangles.Length / 3; ++i)
		 {
		 	bw.Write((ushort)armours[i]);
		 	WriteTransformedVertex(bw, vertices[triangles[3 * i]]);
		 	WriteTransformedVertex(bw, vertices[triangles[3 * i + 1]]);
		 	WriteTransformedVertex(bw, vertices[triangles[3 * i + 2]]);
		 }
	}
	
	/// <summary>
	/// Reads the Export layout. Levels are applied only when the stored count equals the mesh's
	/// triangle count, but the nine vertex floats are always consumed so the stream stays aligned
	/// with the next record.
	/// </summary>
	public void Import(BinaryReader br)
	{
		MeshFilter mf = gameObject.transform.gameObject.GetComponent<MeshFilter>();
		Mesh mesh = mf.sharedMesh;
		 int[] triangles = mesh.triangles;
		 uvs = mesh.uv;
		 int top = br.ReadInt32();
		 bool fit = top * 3 == triangles.Length;
		 for (int i = 0; i < top * 3; i += 3)
		 {
		 	ushort v = br.ReadUInt16();
		 	if (fit)
		 	{
		 		uvs[triangles[i]].x = v * generator.uvScale;
		 		uvs[triangles[i + 1]].x = v * generator.uvScale;
		 		uvs[triangles[i + 2]].x = v * generator.uvScale;
		 		armours[i / 3] = v;
                ArmAdd(v);
                generator.ArmAdd(v);
		 	}
		 	for (int j = 0; j < 9; ++j)
		 		br.ReadSingle();
		 }
		 mesh.uv = uvs;
	}
	
	private void WriteTransformedVertex(BinaryWriter bw, Vector3 v)
	{
		Vector3 v1 = transform.TransformPoint(v);
		bw.Write(v1.x);
		bw.Write(v1.y);
		bw.Write(v1.z);
	}
	
	/// <summary>
	/// Resets every vertex and triangle to the generator's first level and leaves it as the only
	/// entry in mArmLevelsSingle; generator.mArmLevels must not be empty.
	/// </summary>
	public void ArmRemoveAll()
	{
		MeshFilter mf = gameObject.transform.gameObject.GetComponent<MeshFilter>();
		if (mf == null || mf.sharedMesh == null)
			return;
		mArmLevelsSingle.Clear();
		mArmLevelsSingle.Add(generator.mArmLevels[0]);
		uvs = mf.sharedMesh.uv;
		for (int i = 0; i < uvs.Length; ++i )
		{
			uvs[i].x = generator.mArmLevels[0] * generator.uvScale;
		}
		mf.sharedMesh.uv = uvs;
		for (int i = 0; i < armours.Length; ++i)
			armours[i] = generator.mArmLevels[0];
	}
	
	/// <summary>
	/// Rebuilds u on all three vertices of each triangle from armours.
	/// </summary>
	public void UpdateDisplay()
	{
		MeshFilter mf = gameObject.transform.gameObject.GetComponent<MeshFilter>();
		if (mf == null || mf.sharedMesh == null)
			return;
		uvs = mf.sharedMesh.uv;
		int[] triangles = mf.sharedMesh.triangles;
		
		for (int i = 0; i < armours.Length; ++i)
		{
			uvs[triangles[3 * i]].x = armours[i] * generator.uvScale;
			uvs[triangles[3 * i + 1]].x = armours[i] * generator.uvScale;
			uvs[triangles[3 * i + 2]].x = armours[i] * generator.uvScale;
		}
		mf.sharedMesh.uv = uvs;
	}
	
	/// <summary>
	/// Moves every triangle at level orig to value; armours gets value truncated to int, while the
	/// UVs use it unrounded.
	/// </summary>
	public void ChangeArm(float orig, float value)
	{
		MeshFilter mf = gameObject.transform.gameObject.GetComponent<MeshFilter>();
		Mesh mesh = mf.sharedMesh;
		uvs = mesh.uv;
		int[] triangles = mesh.triangles;
		for (int i = 0; i < armours.Length; ++i)
		{
			if (armours[i] == orig)
			{
				armours[i] = (int)value;
				uvs[triangles[3 * i]].x = value * generator.uvScale;
				uvs[triangles[3 * i + 1]].x = value * generator.uvScale;
				uvs[triangles[3 * i + 2]].x = value * generator.uvScale;
			}
		}
		mesh.uv = uvs;
	}
	
	/// <summary>
	/// Moves the triangles at the generator level at index to the nearer neighbouring level: the
	/// ends take their only neighbour, and ties go to the lower one. With [10, 20, 25] and index 1,
	/// 25-20 = 5 is less than 20-10 = 10, so 20 becomes 25. Nothing happens when the generator has
	/// fewer than two levels.
	/// </summary>
	public void ArmRemoveIndex(int index)
	{
		List<int> armourLevels = generator.mArmLevels;
		if (armourLevels.Count <= 1)
			return;

		float value = 0;
		if (index == 0)
			value = armourLevels[1];
		else if (index == armourLevels.Count - 1)
			value = armourLevels[armourLevels.Count - 2];
		else if (armourLevels[index + 1] - armourLevels[index] < armourLevels[index] - armourLevels[index - 1])
			value = armourLevels[index + 1];
		else
			value = armourLevels[index - 1];

		ChangeArm(armourLevels[index], value);
		ArmRemove(armourLevels[index]);
	}
}
