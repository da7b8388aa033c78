// Stand-in for UnityEngine's physics (Physics, colliders, rigidbodies, joints) and LayerMask: components keep their settings; there is no physics world, so casts hit nothing.
namespace UnityEngine
{
	public struct LayerMask
	{
		private static readonly string[] s_names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Terrain", "Building", "Player", "NPC", "UI_Camera", "Matter" };
		private static readonly string[] s_layers = new string[32];
		private int m_Mask;

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask;
			mask.m_Mask = intVal;
			return mask;
		}

		/// <summary>
		/// A name that is not found takes the first free slot from 8 up and returns that index.
		/// Unity returns -1 for a layer that is not defined.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			lock (s_layers)
			{
				if (s_layers[0] == null)
					s_names.CopyTo(s_layers, 0);
				int free = -1;
				for (int i = 0; i < s_layers.Length; i++)
				{
					if (s_layers[i] == layerName)
						return i;
					if (free < 0 && i >= 8 && s_layers[i] == null)
						free = i;
				}
				if (free >= 0 && !string.IsNullOrEmpty(layerName))
					s_layers[free] = layerName;
				return free;
			}
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string name in layerNames)
			{
				int layer = NameToLayer(name);
				if (layer >= 0)
					mask |= 1 << layer;
			}
			return mask;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Vector3 barycentricCoordinate { get; set; }
		public Vector2 textureCoord { get; internal set; }
		public Collider collider { get; internal set; }
	}

	public sealed class Physics
	{
		/// <summary>
		/// Raycast and SphereCast always miss here. In Unity they test the scene's colliders.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public class PhysicMaterial : Object
	{
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public PhysicMaterial sharedMaterial { get; set; }

		public PhysicMaterial material
		{
			get { return sharedMaterial; }
			set { sharedMaterial = value; }
		}

		public Rigidbody attachedRigidbody
		{
			get { return GetComponentInParent<Rigidbody>(); }
		}

		public virtual Bounds bounds
		{
			// A plain collider gives zero-size bounds at its position here. Unity gives the
			// world-space box around the collider's shape.
			get { return new Bounds(transform.position, Vector3.zero); }
		}

		public Vector3 ClosestPointOnBounds(Vector3 position)
		{
			Bounds b = bounds;
			return Vector3.Max(b.min, Vector3.Min(b.max, position));
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		public override Bounds bounds
		{
			get { return Renderer.ToWorld(transform.localToWorldMatrix, center, size * 0.5f); }
		}
	}

	public class MeshCollider : Collider
	{
	}

	public class Rigidbody : Component
	{
	}

	public class HingeJoint : Component
	{
	}

	public class ConstantForce : Behaviour
	{
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 center { get; set; }
		public Vector2 size { get; set; }
	}

	public class Rigidbody2D : Component
	{
	}
}
