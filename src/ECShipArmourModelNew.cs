/*
 * Writes the armour value into every vertex UV of the shared mesh as u = armor × 0.005, with v
 * fixed at 0.5.
 */
using UnityEngine;

public class ECShipArmourModelNew : MonoBehaviour
{
	void Awake ()
	{
	}

	public int armor;

	public void updateArm()
	{
		Mesh mesh = transform.gameObject.GetComponent<MeshFilter>().sharedMesh;

		int[] triangles = mesh.triangles;

		Vector2[] mesh_uv = mesh.uv;

		for (int i=0; i<mesh.vertexCount; i++)
		{
			// For example, armor 100 gives u = 0.5 for every vertex.
			mesh_uv[i].x = armor * 0.005f;
			mesh_uv[i].y = 0.5f;
		}

		mesh.uv = mesh_uv;
	}
}
