// Stand-in for UnityEngine.Mesh and MeshFilter: a mesh keeps its vertex data and indices and computes bounds, normals and combined meshes; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum MeshTopology
	{
		Triangles = 0,
		Quads = 2,
		Lines = 3,
		LineStrip = 4,
		Points = 5
	}

	public struct BoneWeight
	{
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}

	public class Mesh : Object
	{
		private Vector3[] m_vertices = new Vector3[0];
		private Vector3[] m_normals = new Vector3[0];
		private Vector4[] m_tangents = new Vector4[0];
		private Vector2[] m_uv = new Vector2[0];
		private Vector2[] m_uv2 = new Vector2[0];
		private Color[] m_colors = new Color[0];
		private Matrix4x4[] m_bindposes = new Matrix4x4[0];
		private BoneWeight[] m_boneWeights = new BoneWeight[0];
		private List<int[]> m_indices = new List<int[]> { new int[0] };
		private List<MeshTopology> m_topologies = new List<MeshTopology> { MeshTopology.Triangles };
		internal Object m_owner;

		public Bounds bounds { get; set; }

		public Mesh()
		{
		}

		private static T[] Copy<T>(T[] a)
		{
			return a == null ? new T[0] : (T[])a.Clone();
		}

		public Vector3[] vertices { get { return Copy(m_vertices); } set { m_vertices = Copy(value); } }
		public Vector3[] normals { get { return Copy(m_normals); } set { m_normals = Copy(value); } }
		public Vector4[] tangents { get { return Copy(m_tangents); } set { m_tangents = Copy(value); } }
		public Vector2[] uv { get { return Copy(m_uv); } set { m_uv = Copy(value); } }
		public Vector2[] uv1 { get { return uv2; } set { uv2 = value; } }
		public Vector2[] uv2 { get { return Copy(m_uv2); } set { m_uv2 = Copy(value); } }
		public Color[] colors { get { return Copy(m_colors); } set { m_colors = Copy(value); } }
		public Matrix4x4[] bindposes { get { return Copy(m_bindposes); } set { m_bindposes = Copy(value); } }
		public BoneWeight[] boneWeights { get { return Copy(m_boneWeights); } set { m_boneWeights = Copy(value); } }

		public Color32[] colors32
		{
			get { return Array.ConvertAll(m_colors, c => (Color32)c); }
			set { m_colors = value == null ? new Color[0] : Array.ConvertAll(value, c => (Color)c); }
		}

		public int vertexCount { get { return m_vertices.Length; } }
		/// <summary>
		/// blendShapeCount is always 0 and isReadable always true in this stub. Unity reports the
		/// mesh's real blend shapes and its readability.
		/// </summary>
		public int blendShapeCount { get { return 0; } }
		public bool isReadable { get { return true; } }

		public int subMeshCount
		{
			get { return m_indices.Count; }
			set
			{
				while (m_indices.Count > Math.Max(1, value))
				{
					m_indices.RemoveAt(m_indices.Count - 1);
					m_topologies.RemoveAt(m_topologies.Count - 1);
				}
				while (m_indices.Count < value)
				{
					m_indices.Add(new int[0]);
					m_topologies.Add(MeshTopology.Triangles);
				}
			}
		}

		public int[] triangles
		{
			get
			{
				List<int> all = new List<int>();
				for (int i = 0; i < m_indices.Count; i++)
				{
					if (m_topologies[i] == MeshTopology.Triangles)
						all.AddRange(m_indices[i]);
				}
				return all.ToArray();
			}
			set
			{
				subMeshCount = 1;
				SetTriangles(value, 0);
			}
		}

		public void Clear()
		{
			Clear(true);
		}

		public void Clear(bool keepVertexLayout)
		{
			// keepVertexLayout is ignored here, and all data is dropped either way. In Unity, true
			// keeps the vertex attribute layout.
			m_vertices = new Vector3[0];
			m_normals = new Vector3[0];
			m_tangents = new Vector4[0];
			m_uv = new Vector2[0];
			m_uv2 = new Vector2[0];
			m_colors = new Color[0];
			m_bindposes = new Matrix4x4[0];
			m_boneWeights = new BoneWeight[0];
			m_indices = new List<int[]> { new int[0] };
			m_topologies = new List<MeshTopology> { MeshTopology.Triangles };
			bounds = new Bounds();
		}

		private void CheckSubMesh(int submesh)
		{
			if (submesh < 0 || submesh >= m_indices.Count)
				throw new IndexOutOfRangeException("Failed getting triangles. Submesh index is out of bounds.");
		}

		public int[] GetIndices(int submesh)
		{
			CheckSubMesh(submesh);
			return Copy(m_indices[submesh]);
		}

		public void SetIndices(int[] indices, MeshTopology topology, int submesh)
		{
			CheckSubMesh(submesh);
			m_indices[submesh] = Copy(indices);
			m_topologies[submesh] = topology;
			RecalculateBounds();
		}

		public MeshTopology GetTopology(int submesh)
		{
			CheckSubMesh(submesh);
			return m_topologies[submesh];
		}

		public int[] GetTriangles(int submesh)
		{
			CheckSubMesh(submesh);
			return m_topologies[submesh] == MeshTopology.Triangles ? Copy(m_indices[submesh]) : new int[0];
		}

		public void SetTriangles(int[] triangles, int submesh)
		{
			SetIndices(triangles, MeshTopology.Triangles, submesh);
		}

		public int[] GetTriangleStrip(int submesh)
		{
			return GetTriangles(submesh);
		}

		public void SetTriangleStrip(int[] triangles, int submesh)
		{
			List<int> list = new List<int>();
			for (int i = 0; i + 2 < triangles.Length; i++)
			{
				int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
				if (a == b || b == c || a == c)
					continue;
				list.AddRange((i & 1) == 0 ? new[] { a, b, c } : new[] { b, a, c });
			}
			SetTriangles(list.ToArray(), submesh);
		}

		public void RecalculateBounds()
		{
			if (m_vertices.Length == 0)
			{
				bounds = new Bounds();
				return;
			}
			Bounds b = new Bounds(m_vertices[0], Vector3.zero);
			foreach (Vector3 v in m_vertices)
				b.Encapsulate(v);
			bounds = b;
		}

		public void RecalculateNormals()
		{
			Vector3[] normals = new Vector3[m_vertices.Length];
			for (int s = 0; s < m_indices.Count; s++)
			{
				int[] t = m_indices[s];
				for (int i = 0; m_topologies[s] == MeshTopology.Triangles && i + 2 < t.Length; i += 3)
				{
					Vector3 n = Vector3.Cross(m_vertices[t[i + 1]] - m_vertices[t[i]], m_vertices[t[i + 2]] - m_vertices[t[i]]);
					normals[t[i]] += n;
					normals[t[i + 1]] += n;
					normals[t[i + 2]] += n;
				}
			}
			for (int i = 0; i < normals.Length; i++)
				normals[i] = normals[i].normalized;
			m_normals = normals;
		}

		public void Optimize()
		{
		}

		public void MarkDynamic()
		{
		}

		/// <summary>
		/// UploadMeshData does nothing in this stub, so the mesh stays readable even when the
		/// argument is true. In Unity, true frees the CPU copy and makes the mesh unreadable.
		/// </summary>
		public void UploadMeshData(bool markNoLogerReadable)
		{
		}

		public string GetBlendShapeName(int index)
		{
			throw new ArgumentOutOfRangeException("index", "Blend shape index out of range.");
		}

		public int GetBlendShapeIndex(string blendShapeName)
		{
			return -1;
		}

		private static T[] Part<T>(T[] a, int count)
		{
			return a.Length == count ? a : new T[count];
		}

		public void CombineMeshes(CombineInstance[] combine)
		{
			CombineMeshes(combine, true, true);
		}

		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes)
		{
			CombineMeshes(combine, mergeSubMeshes, true);
		}

		/// <summary>
		/// This stub combines only positions, normals, first UVs and colours, and the result has no
		/// tangents or second UVs. Unity carries those channels into the combined mesh too.
		/// </summary>
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			List<Vector3> vertices = new List<Vector3>(), normals = new List<Vector3>();
			List<Vector2> uv = new List<Vector2>();
			List<Color> colors = new List<Color>();
			List<int[]> indices = new List<int[]>();
			List<int> merged = new List<int>();
			foreach (CombineInstance ci in combine)
			{
				Mesh m = ci.mesh;
				if (m == null)
					continue;
				int offset = vertices.Count, n = m.m_vertices.Length;
				Matrix4x4 matrix = useMatrices ? ci.transform : Matrix4x4.identity;
				foreach (Vector3 v in m.m_vertices)
					vertices.Add(matrix.MultiplyPoint3x4(v));
				foreach (Vector3 v in Part(m.m_normals, n))
					normals.Add(matrix.MultiplyVector(v).normalized);
				uv.AddRange(Part(m.m_uv, n));
				colors.AddRange(m.m_colors.Length == n ? m.m_colors : Array.ConvertAll(new Color[n], c => Color.white));
				int[] part = Array.ConvertAll(m.GetIndices(ci.subMeshIndex), i => i + offset);
				if (mergeSubMeshes)
					merged.AddRange(part);
				else
					indices.Add(part);
			}
			Clear();
			m_vertices = vertices.ToArray();
			m_normals = normals.ToArray();
			m_uv = uv.ToArray();
			m_colors = colors.ToArray();
			if (mergeSubMeshes)
				indices.Add(merged.ToArray());
			subMeshCount = indices.Count;
			for (int i = 0; i < indices.Count; i++)
				SetTriangles(indices[i], i);
		}

		internal void CopyFrom(Mesh source)
		{
			Clear();
			m_vertices = source.m_vertices;
			m_normals = source.m_normals;
			m_tangents = source.m_tangents;
			m_uv = source.m_uv;
			m_uv2 = source.m_uv2;
			m_colors = source.m_colors;
			m_bindposes = source.m_bindposes;
			m_boneWeights = source.m_boneWeights;
			m_indices = new List<int[]>(source.m_indices);
			m_topologies = new List<MeshTopology>(source.m_topologies);
			bounds = source.bounds;
		}

		internal override Object CloneObject()
		{
			Mesh copy = (Mesh)base.CloneObject();
			copy.CopyFrom(this);
			copy.m_owner = null;
			return copy;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }

		public Mesh mesh
		{
			get
			{
				if (sharedMesh == null || sharedMesh.m_owner == this)
					return sharedMesh;
				Mesh copy = new Mesh();
				copy.CopyFrom(sharedMesh);
				copy.name = sharedMesh.name + " Instance";
				copy.m_owner = this;
				sharedMesh = copy;
				return copy;
			}
			set
			{
				sharedMesh = value;
				if (value != null)
					value.m_owner = this;
			}
		}
	}
}
