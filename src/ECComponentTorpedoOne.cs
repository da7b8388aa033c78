/*
 * Builds a flat 12-vertex mesh showing a trapezoid area with a border, colored green or orange by
 * setEnable. Awake sets fixed UVs and triangles once. setTopVertex moves the object and rewrites
 * vertex positions, and setEnable rewrites vertex colors.
 */
using UnityEngine;

public class ECComponentTorpedoOne : MonoBehaviour
{
	private MeshFilter mf;
	private MeshRenderer mr;

	private float edgeWidth = 0.1f;
	
	private Vector3[] vertices = new Vector3[12];
	private Color[] colors = new Color[12];
	
	private Color colGreen = new Color(0.05f, 0.6f, 0.05f);
	private Color colOrange = new Color(0.7f, 0.6f, 0.05f);

	void Awake()
	{
		//Use a Mesh
		mf = transform.gameObject.GetComponent<MeshFilter>();
		mr = transform.gameObject.GetComponent<MeshRenderer>();
		
		mf.mesh = new Mesh( );
		
		Vector2[] uvArr = new Vector2[12];
		
		float bottom = 1.0f;
		float top = 0.5f;
		for (int i = 0; i < 8; i++) {
			uvArr[i] = new Vector2(1.0f, 0.0f);
		}
		uvArr[8] = new Vector2(0.0f, top);
		uvArr[9] = new Vector2(1.0f, top);
		uvArr[10] = new Vector2(0.0f, bottom);
		uvArr[11] = new Vector2(1.0f, bottom);
		
		// The first six triangles form border bands along the back edge and the two slanted sides,
		// between outer corners 0-3 and inner corners 4-7; the front edge has no band. The last
		// two fill the inner area using copies 8-11, which carry their own UVs.
		int[] triArr = new int[] {
		0,6,4,
		0,2,6, 
		0,4,5,
		0,5,1,
		3,1,7,
		7,1,5,
		8,10,11,
		8,11,9
		};

		Mesh m = mf.mesh;
		m.Clear( );
		m.vertices = vertices; 
		m.uv = uvArr;
		m.triangles = triArr;
		m.colors = colors;		
		
		setEnable( true );
		setTopVertex(new Vector3(1.0f, 0f, 1.0f), 4, 6, 1.8f, 10.0f, 45);
	}

	public void setEnable(bool b) {
		Color co = colOrange;
		if (b)
			co = colGreen;
						
		for (int i = 0; i < 12; i++) {
			colors[i] = co;
		}
		
		mf.mesh.colors = colors;
	}
		
	/// <param name="range1">船尾与船中心</param>
	/// <param name="range2">船头与船中心</param>
	/// <param name="interval">对方大船的宽度</param>
	public void setTopVertex(Vector3 pos, float range1, float range2, float interval, float offsetAngle, float attackAngle) {
		transform.position = pos;
				
		// 57.29578 converts degrees to radians. The sides widen by tan(offsetAngle) per unit of
		// length, and interval is applied on both sides of center. E.g. interval 1.8, ranges 4 and
		// 6, and 10 degrees give a front half-width of about 1.8 + 10*0.176 = 3.56.
		float angle = Mathf.Tan (offsetAngle / 57.29578f);
		vertices[0].x = -interval; 		vertices[0].z = -range1;
		vertices[1].x = interval;		vertices[1].z = -range1;
		vertices[2].x = -interval-(range1+range2)*angle;	vertices[2].z = range2;
		vertices[3].x = interval+(range1+range2)*angle;	vertices[3].z = range2;
		
		vertices[4].x = vertices[0].x + edgeWidth; 		vertices[4].z = vertices[0].z + edgeWidth;
		vertices[5].x = vertices[1].x - edgeWidth;		vertices[5].z = vertices[1].z + edgeWidth;
		vertices[6].x = vertices[2].x + edgeWidth;		vertices[6].z = vertices[2].z - edgeWidth;
		vertices[7].x = vertices[3].x - edgeWidth;	vertices[7].z = vertices[3].z - edgeWidth;
		
		vertices[8] =  vertices[4];
		vertices[9] =  vertices[5];
		vertices[10] = vertices[6];
		vertices[11] = vertices[7];
		
		mf.mesh.vertices = vertices;
		mr.material.SetFloat("_Ang", -attackAngle / 57.29578f);
		mf.mesh.RecalculateBounds();
	}

	void Update( )
	{
	}
}
