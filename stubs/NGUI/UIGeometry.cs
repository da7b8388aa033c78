// Stand-in for NGUI's UIGeometry: a widget's vertex buffer, kept empty since nothing is drawn.
using UnityEngine;

public class UIGeometry
{
	public BetterList<Vector3> verts = new BetterList<Vector3>();

	public bool hasVertices { get { return verts.size > 0; } }

	public void Clear() { verts.Clear(); }
}
