/*
 * Draws a dashed strip on the XZ plane from posStart to posEnd as one mesh, and places an arrow
 * model at the end pointing along the line. Awake creates the mesh and a hidden arrow child. Build
 * regenerates all dashes and shows the arrow; it runs every frame from Update as well as from
 * SetStart and SetEnd.
 */
using UnityEngine;

/// <summary>
/// Dashed line renderer
/// </summary>
public class ECAutoMoveLine : MonoBehaviour
{
	private Mesh m;
	private GameObject arrow;
	public float lineWidth = 0.1f;
	// Start pos and end pos
	public Vector3 posStart = new Vector3(0, 0, 0);
	public Vector3 posEnd = new Vector3(10, 0,  0);

	public float segmentDist = 2;
	public float segmentSolid = 1.5f;
	
	private void Awake ()
	{
		m = new Mesh();
		m.vertices = new Vector3[4];
		m.uv = new Vector2[4];
		int[] tri = new int[] { 0, 1, 2, 0, 2, 3 };
		m.triangles = tri;

		MeshFilter mf = GetComponent<MeshFilter>();
		mf.mesh = m;

		GameObject deviceArrow = (GameObject)AssetUtility.ResourceManager.LoadResourceAndCleanUp("Buildings/icon_Projection/RoadrProjection.prefab.u3dext");
		arrow = (GameObject)GameObject.Instantiate (deviceArrow, Vector3.zero, Quaternion.identity);
		arrow.transform.parent = gameObject.transform;
		arrow.SetActive (false);
	}
	
	public void Build()
	{
		Vector3 dir = posEnd - posStart;
		float dist = dir.magnitude;
		dir.Normalize();

		// Perpendicular in the XZ plane, mapping (x, z) to (-z, x); it gives each dash its
		// half-width on either side of the line.
		Vector3 dirNormal = dir;
		dirNormal.x = -dir.z;
		dirNormal.z = dir.x;
		dirNormal.Normalize();

		// One dash starts every segmentDist and is segmentSolid long, so segmentDist must be
		// positive. E.g. distance 5, segmentDist 2, segmentSolid 1.5 gives three dashes starting
		// at 0, 2 and 4. The remainder of 1 is under 1.5, so the last dash is cut to length 1 and
		// ends at posEnd.
		int SegmentNum = (int)(dist / segmentDist) + 1;

		Vector3[] arr = new Vector3[SegmentNum * 4];
		int[] triArr = new int[SegmentNum * 6];
		Color[] colors = new Color[SegmentNum * 4];

		Vector3 pos = posStart;
		Vector3 deltaLine = dir*segmentSolid;
		int i = 0;
		for ( ; i < SegmentNum-1; i++)
		{
			int index = i*4;
			arr[index] = pos - dirNormal*lineWidth;
			arr[index+1] = pos + dirNormal*lineWidth;
			arr[index+2] = pos + deltaLine + dirNormal*lineWidth;
			arr[index+3] = pos + deltaLine - dirNormal*lineWidth;
			pos += dir*segmentDist;

			index = i*6;
			triArr[index] = i * 4;
			triArr[index + 1] = i * 4 + 1;
			triArr[index + 2] = i * 4 + 2;
			triArr[index + 3] = i * 4;
			triArr[index + 4] = i * 4 + 2;
			triArr[index + 5] = i * 4 + 3;
		}
		float remainDist = dist - segmentDist * (SegmentNum - 1);
		if (remainDist < segmentSolid)
		{
			deltaLine = dir * remainDist;
		}

		{
			int index = i*4;
			arr[index] = pos - dirNormal*lineWidth;
			arr[index+1] = pos + dirNormal*lineWidth;
			arr[index+2] = pos + deltaLine + dirNormal*lineWidth;
			arr[index+3] = pos + deltaLine - dirNormal*lineWidth;			

			index = i*6;
			triArr[index] = i * 4;
			triArr[index + 1] = i * 4 + 1;
			triArr[index + 2] = i * 4 + 2;
			triArr[index + 3] = i * 4;
			triArr[index + 4] = i * 4 + 2;
			triArr[index + 5] = i * 4 + 3;
		}

		// Clearing first drops the old triangles, which may index past a smaller new vertex array.
		m.Clear ();
		m.vertices = arr;
		m.triangles = triArr;
		m.colors = colors;

		Vector3 scale = new Vector3 (lineWidth * 15.0f, 1.0f, lineWidth * 15.0f);
		arrow.transform.localScale = scale;

		Vector3 pos1 = new Vector3 (posEnd.x, 0.5f, posEnd.z);
		arrow.transform.position = pos1;
		arrow.transform.forward = dir;
		arrow.SetActive (true);
	}

	public void SetStart(float x, float z)
	{
		posStart.x = x;
		posStart.z = z;
		Build ();
	}
	
	public void SetEnd(float x, float z)
	{
		posEnd.x = x;
		posEnd.z = z;
		Build ();
	}
	
	public void SetLineWidth(float w)
	{
		lineWidth = w;
		// Dashes keep their proportions to the width: a period of 10w with 7w solid, leaving a 3w
		// gap. Nothing is rebuilt here; the next Update picks up the change.
		segmentDist = w * 10.0f;
		segmentSolid = w * 7.0f;
	}
	
	void Update()
	{
		Build ();
	}
}
