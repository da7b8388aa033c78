// Stand-in for UnityEngine's renderers (Renderer, MeshRenderer, SkinnedMeshRenderer, LineRenderer, SpriteRenderer): they keep what they are given and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material[] m_materials = new Material[0];

		public bool enabled { get; set; } = true;
		public bool castShadows { get; set; } = true;
		public bool receiveShadows { get; set; } = true;
		public int lightmapIndex { get; set; } = -1;
		public Vector4 lightmapTilingOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);
		public bool isPartOfStaticBatch { get; internal set; }
		public Transform lightProbeAnchor { get; set; }
		public bool useLightProbes { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingLayerID { get; set; }
		public int sortingOrder { get; set; }

		public bool isVisible
		{
			// Visibility here depends only on enabled and on the game object being active in the
			// hierarchy, whereas Unity reports true only when some camera renders the renderer.
			get { return enabled && gameObject != null && gameObject.activeInHierarchy; }
		}

		public Matrix4x4 localToWorldMatrix
		{
			get { return transform.localToWorldMatrix; }
		}

		public Matrix4x4 worldToLocalMatrix
		{
			get { return transform.worldToLocalMatrix; }
		}

		internal static Bounds ToWorld(Matrix4x4 m, Vector3 center, Vector3 extents)
		{
			Bounds world = new Bounds(m.MultiplyPoint3x4(center), Vector3.zero);
			for (int i = 0; i < 8; i++)
				world.Encapsulate(m.MultiplyPoint3x4(center + new Vector3((i & 1) == 0 ? -extents.x : extents.x, (i & 2) == 0 ? -extents.y : extents.y, (i & 4) == 0 ? -extents.z : extents.z)));
			return world;
		}

		internal virtual Mesh BoundsMesh
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				return filter == null ? null : filter.sharedMesh;
			}
		}

		public Bounds bounds
		{
			get
			{
				Mesh mesh = BoundsMesh;
				if (mesh == null)
					return new Bounds(transform.position, Vector3.zero);
				return ToWorld(transform.localToWorldMatrix, mesh.bounds.center, mesh.bounds.extents);
			}
		}

		public Material sharedMaterial
		{
			get { return m_materials.Length > 0 ? m_materials[0] : null; }
			set
			{
				Material[] copy = m_materials.Length > 0 ? (Material[])m_materials.Clone() : new Material[1];
				copy[0] = value;
				m_materials = copy;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_materials.Clone(); }
			set { m_materials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}

		public Material material
		{
			get
			{
				if (m_materials.Length == 0 || m_materials[0] == null)
					return null;
				InstanceMaterials(1);
				return m_materials[0];
			}
			set { sharedMaterial = value; }
		}

		public Material[] materials
		{
			get
			{
				InstanceMaterials(m_materials.Length);
				return (Material[])m_materials.Clone();
			}
			set { sharedMaterials = value; }
		}

		private void InstanceMaterials(int count)
		{
			Material[] copy = null;
			for (int i = 0; i < count; i++)
			{
				Material m = m_materials[i];
				if (m == null || m.m_owner == this)
					continue;
				if (copy == null)
					copy = (Material[])m_materials.Clone();
				copy[i] = new Material(m);
				copy[i].name = m.name + " (Instance)";
				copy[i].m_owner = this;
			}
			if (copy != null)
				m_materials = copy;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public enum SkinQuality
	{
		Auto = 0,
		Bone1 = 1,
		Bones2 = 2,
		Bones4 = 4
	}

	public class SkinnedMeshRenderer : Renderer
	{
		private Dictionary<int, float> m_blendShapeWeights = new Dictionary<int, float>();

		public Mesh sharedMesh { get; set; }
		public Transform[] bones { get; set; } = new Transform[0];
		public SkinQuality quality { get; set; }
		public bool updateWhenOffscreen { get; set; }
		public Bounds localBounds { get; set; }

		/// <summary>
		/// Bounds here come from the shared mesh alone, so localBounds and bone poses are ignored,
		/// whereas Unity bounds a skinned renderer by its skinned pose.
		/// </summary>
		internal override Mesh BoundsMesh
		{
			get { return sharedMesh; }
		}

		public void BakeMesh(Mesh mesh)
		{
			// Only the shared mesh is copied, with no bone or blend shape deformation, whereas
			// Unity bakes the current skinned pose.
			if (sharedMesh != null)
				mesh.CopyFrom(sharedMesh);
		}

		public float GetBlendShapeWeight(int index)
		{
			float weight;
			return m_blendShapeWeights.TryGetValue(index, out weight) ? weight : 0f;
		}

		public void SetBlendShapeWeight(int index, float value)
		{
			m_blendShapeWeights[index] = value;
		}

		internal override Component CloneComponent()
		{
			SkinnedMeshRenderer copy = (SkinnedMeshRenderer)base.CloneComponent();
			copy.m_blendShapeWeights = new Dictionary<int, float>(m_blendShapeWeights);
			return copy;
		}
	}

	public class LineRenderer : Renderer
	{
		private Vector3[] m_positions = new Vector3[0];

		public bool useWorldSpace { get; set; } = true;
		internal float m_startWidth = 1f, m_endWidth = 1f;
		internal Color m_startColor = Color.white, m_endColor = Color.white;

		public void SetVertexCount(int count)
		{
			Vector3[] copy = new Vector3[Math.Max(0, count)];
			Array.Copy(m_positions, copy, Math.Min(copy.Length, m_positions.Length));
			m_positions = copy;
		}

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= m_positions.Length)
				throw new IndexOutOfRangeException("LineRenderer.SetPosition index out of bounds!");
			m_positions[index] = position;
		}

		public void SetWidth(float start, float end)
		{
			m_startWidth = start;
			m_endWidth = end;
		}

		public void SetColors(Color start, Color end)
		{
			m_startColor = start;
			m_endColor = end;
		}

		internal override Component CloneComponent()
		{
			LineRenderer copy = (LineRenderer)base.CloneComponent();
			copy.m_positions = (Vector3[])m_positions.Clone();
			return copy;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; internal set; }
		public Rect textureRect { get; internal set; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}
}
