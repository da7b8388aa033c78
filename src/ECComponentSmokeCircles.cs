/*
 * Draws the outline of the union of equal circles of radius circleR on the XZ plane as one flat
 * ring mesh. Each circle keeps a list of angle arcs that are still drawn. Whenever circles are
 * added, expire or are cleared, UpdateInfo resets every arc to a full turn and erases each part of
 * a circle that lies inside another. It then turns the remaining arcs into quads and uploads them
 * to the MeshFilter's mesh.
 */
using UnityEngine;
using System.Collections.Generic;

public class ECComponentSmokeCircles : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
		mf = transform.GetComponent<MeshFilter>();
		mf.mesh = new Mesh();	
	}
	
	// Update is called once per frame
	void Update () {
		if(scs.Count == 0) return;
		for( int i = 0; i < scs.Count; i ++){
			// At most one expired circle is removed per frame, since removal shifts the list and
			// triggers a full rebuild.
			if(scs[i].timeEnd < Time.time) {
				scs.RemoveAt(i);
				UpdateInfo();
				break;
			}
		}
	}
	// need:  x,z, timeEnd
	public void addCircle(float x, float z, float timeEnd){
		// A circle with exactly the same x and z only has its expiry updated, with no rebuild.
		for(int i = 0; i < scs.Count; i ++){
			if(x == scs[i].c.x && z == scs[i].c.z) {
				scs[i].timeEnd = timeEnd;
				return;
			}
		}
		scs.Add(new SmokeCircle(new Vector3(x, ringY, z), timeEnd));
		UpdateInfo();
	}

	public void ClearAll() {
		scs.Clear();
		UpdateInfo();
	}

	public float circleR = 2.5f;
	
	private MeshFilter mf;
	public float ringWidth = 0.1f;
	public float ringY = 0.02f;
	public float segmentDeg = 0.2f;
	
	private List<Vector3> listVertice = new List<Vector3>();
	private List<int> listTriangle = new List<int>();
	private List<SmokeCircle> scs = new List<SmokeCircle>();
	
	private class SmokeCircle {
		public Vector3 c;
		public float r;
		public float timeEnd;
		/// <summary>
		/// Arcs as (start, end) in radians, reset to one arc from 0 to 2π.
		/// </summary>
		public List<Vector2> segments = new List<Vector2>();
		
		public SmokeCircle(Vector3 cc, float te){ c = cc; timeEnd = te; Reset(); }
		public void Reset(){ segments.Clear(); segments.Add(new Vector2(0, 2*Mathf.PI)); }
		public void eraseSegment(float deg1, float deg2){
			float d1 = deg1;
			float d2 = deg2;
			if(d1 > d2){ float tmp = d1; d1 = d2; d2 = tmp; }
			// If the span between the sorted angles is at most π, it is the short arc and is
			// trimmed from or split out of the segments it overlaps. Otherwise the short arc wraps
			// through 0, so the segments are clipped to keep [d1, d2].
			if(d2 - d1 <= Mathf.PI){ // erase interactlion
				for(int i = 0; i < segments.Count; i ++){
					Vector2 seg = segments[i];
					if(seg.y <= d1 || seg.x >= d2) continue;
					if(d1 >= seg.x && d2 <= seg.y){
						segments[i] = new Vector2(seg.x, d1);
						segments.Add(new Vector2(d2, seg.y));
						break;
					} else if(d2 >= seg.x && d2 >= seg.y){
						segments[i] = new Vector2(seg.x, d1);
					} else if(d1 <= seg.y && d1 <= seg.x){
						segments[i] = new Vector2(d2, seg.y);
					} else {
						Debug.LogError("should not happen");
					}
				}
			} else { // erase except interactlion
				for(int i = 0; i < segments.Count; i ++){
					Vector2 seg = segments[i];
					if(seg.y <= d2 && seg.x >= d1) continue;
					if(seg.x <= d1 && seg.y >= d2) {
						segments.Clear();
						segments.Add(new Vector2(d1, d2));
						break;
					} else if(d1 >= seg.x){
						segments[i] = new Vector2(d1, seg.y);
					} else if(d2 <= seg.y){
						segments[i] = new Vector2(seg.x, d2);
					} else {
						Debug.LogError("should not happen");
					}
				}
			}
		}
	}

	private float formatAngle(float ang){
		float ret = ang;
		while(ret > 2*Mathf.PI) ret -= 2*Mathf.PI;
		while(ret < 0) ret += 2*Mathf.PI;
		return ret;
	}

	private void CalcIntersections(){
		for(int i = 0; i < scs.Count; i ++){
			scs[i].Reset();
		}
		for(int i = 0; i < scs.Count - 1; i ++){
			for(int j = i + 1; j < scs.Count; j ++){
				if(i == j) continue;
				Vector3 c1 = scs[i].c, c2 = scs[j].c;
				Vector3 delta = c2 - c1;
				float squares = delta.magnitude * delta.magnitude;
				float dx  = delta.x, dz = delta.z;
				float r = circleR;
				if(squares > 4*r*r) continue; // total not intersect
				float ix1, ix2, iz1, iz2;
				// Points are relative to c1, and with equal radii they satisfy 2·dx·x + 2·dz·z =
				// |delta|². The general branch solves this for z by dividing by dz, so near-zero
				// dx or dz use the midpoint form instead.
				if(Mathf.Abs(dx) < 0.0001f){
					iz1 = delta.z/2  ;
					iz2 = delta.z/2 ;
					ix1 = Mathf.Sqrt(r*r - iz1*iz1) ;
					ix2 = - Mathf.Sqrt(r*r- iz1*iz1);
				} else if(Mathf.Abs(dz) < 0.0001f){
					ix1 = delta.x/2  ;
					ix2 = delta.x/2 ;
					iz1 = Mathf.Sqrt(r*r - ix1*ix1) ;
					iz2 = - Mathf.Sqrt(r*r- ix1*ix1);
				} else{
					ix1 = (dx + Mathf.Sqrt(4*dz*dz*r*r/squares - dz*dz))/2;
					ix2 = (dx - Mathf.Sqrt(4*dz*dz*r*r/squares - dz*dz))/2;
					iz1 = (squares - 2*dx*ix1)/(2*dz);
					iz2 = (squares - 2*dx*ix2)/(2*dz);
				}
				// Example: r 2.5, c1 (0,0), c2 (0,3) gives points (±2, 1.5). Circle i loses the
				// arc from 0.64 to 2.50 facing c2. Circle j, measured from its own center, loses
				// the arc from 3.79 to 5.64.
				float deg1 = formatAngle(Mathf.Atan2(iz1, ix1));
				float deg2 = formatAngle(Mathf.Atan2(iz2, ix2));
				scs[i].eraseSegment(deg1, deg2);
				
				deg1 = formatAngle(Mathf.Atan2(iz1 - delta.z, ix1 - delta.x));
				deg2 = formatAngle(Mathf.Atan2(iz2 - delta.z, ix2 - delta.x));
				scs[j].eraseSegment(deg1, deg2);
			}
		}
	}
	
	private void UpdateCircles(){
		listVertice.Clear();
		listTriangle.Clear();
		for(int i = 0; i < scs.Count; i ++){
			for(int j = 0; j < scs[i].segments.Count; j ++){
				AddCircle(scs[i].c, circleR, scs[i].segments[j].x, scs[i].segments[j].y);
			}
		}
	}
	
	private void AddCircle(Vector3 c, float r, float degStart, float degEnd){
		float inner_r = r - ringWidth;
		int idx = listVertice.Count;
		// Each step adds an outer and an inner vertex and two triangles to the next pair, and the
		// pair after the loop closes the last quad. An arc from 0 to 2π with step 0.2 gives 32
		// steps, 66 vertices and 64 triangles.
		for(float ang = degStart; ang < degEnd; ang += segmentDeg){
			listVertice.Add(c + new Vector3(r * Mathf.Cos(ang), ringY, r * Mathf.Sin(ang)));
			listVertice.Add(c + new Vector3(inner_r * Mathf.Cos(ang), ringY, inner_r * Mathf.Sin(ang)));
			listTriangle.Add(idx);     listTriangle.Add(idx + 1); listTriangle.Add(idx + 2);
			listTriangle.Add(idx + 2); listTriangle.Add(idx+1);   listTriangle.Add(idx + 3);
			idx += 2;
		}
		listVertice.Add(c + new Vector3(r * Mathf.Cos(degEnd), ringY, r * Mathf.Sin(degEnd)));
		listVertice.Add(c + new Vector3(inner_r * Mathf.Cos(degEnd), ringY, inner_r * Mathf.Sin(degEnd)));
	}
	
	private void UpdateDisplay(){
		Vector3[] vertice = new Vector3[listVertice.Count];
		for(int i = 0; i < listVertice.Count; i ++) vertice[i] = listVertice[i];
		
		int[] triangle = new int[listTriangle.Count];
		for(int i = 0; i < listTriangle.Count; i ++) triangle[i] = listTriangle[i];
		
		Mesh m = mf.mesh;
		// Clearing first stops old triangle indices from referring past the end of a shorter new
		// vertex array.
		m.Clear();
		m.vertices = vertice;
		m.triangles = triangle;
	}
	
	private void UpdateInfo(){
		CalcIntersections();
		UpdateCircles();
		UpdateDisplay();
	}
}
