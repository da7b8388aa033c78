// Stand-in for UnityEngine.Camera: real view and projection maths from its transform and settings; it renders nothing.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		Color = 2,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	[Flags]
	public enum DepthTextureMode
	{
		None = 0,
		Depth = 1,
		DepthNormals = 2
	}

	public enum RenderingPath
	{
		UsePlayerSettings = -1,
		VertexLit = 0,
		Forward = 1,
		DeferredLighting = 2
	}

	public enum TransparencySortMode
	{
		Default,
		Perspective,
		Orthographic
	}

	public class Camera : Behaviour
	{
		private static readonly List<Camera> s_cameras = new List<Camera>();
		private float m_aspect = -1f;
		private bool m_customProjection, m_customView;
		private Matrix4x4 m_projection, m_view;

		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public int eventMask { get; set; } = -1;
		public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 0.02f);
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public DepthTextureMode depthTextureMode { get; set; }
		public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;
		public TransparencySortMode transparencySortMode { get; set; }
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture { get; set; }
		public bool hdr { get; set; }
		public bool useOcclusionCulling { get; set; } = true;
		public float[] layerCullDistances { get; set; } = new float[32];
		public bool layerCullSpherical { get; set; }
		public float stereoSeparation { get; set; } = 0.022f;
		public float stereoConvergence { get; set; } = 10f;
		/// <summary>
		/// stereoEnabled is always false here, and velocity is always zero. In Unity these report
		/// whether stereo rendering is on and how fast the camera moved.
		/// </summary>
		public bool stereoEnabled { get { return false; } }
		public Vector3 velocity { get { return Vector3.zero; } }

		/// <summary>
		/// This stub always returns null. In Unity, current gives the camera that is rendering at
		/// the moment, and null only outside rendering.
		/// </summary>
		public static Camera current { get { return null; } }

		public Camera()
		{
			lock (s_cameras)
				s_cameras.Add(this);
		}

		public static Camera[] allCameras
		{
			get
			{
				lock (s_cameras)
				{
					s_cameras.RemoveAll(c => c == null);
					return s_cameras.FindAll(c => c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy).ToArray();
				}
			}
		}

		public static Camera main
		{
			get { return Array.Find(allCameras, c => c.tag == "MainCamera"); }
		}

		public bool isOrthoGraphic
		{
			get { return orthographic; }
			set { orthographic = value; }
		}

		public RenderingPath actualRenderingPath
		{
			// UsePlayerSettings always resolves to Forward here. Unity resolves it from the
			// project's player settings.
			get { return renderingPath == RenderingPath.UsePlayerSettings ? RenderingPath.Forward : renderingPath; }
		}

		private Vector2 TargetSize
		{
			get { return targetTexture != null ? new Vector2(targetTexture.width, targetTexture.height) : new Vector2(Screen.width, Screen.height); }
		}

		public Rect pixelRect
		{
			get
			{
				Vector2 s = TargetSize;
				Rect r = rect;
				return new Rect(r.x * s.x, r.y * s.y, r.width * s.x, r.height * s.y);
			}
			set
			{
				Vector2 s = TargetSize;
				rect = new Rect(value.x / s.x, value.y / s.y, value.width / s.x, value.height / s.y);
			}
		}

		public int pixelWidth { get { return (int)pixelRect.width; } }
		public int pixelHeight { get { return (int)pixelRect.height; } }

		public float aspect
		{
			get { return m_aspect >= 0f ? m_aspect : (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); }
			set { m_aspect = value; }
		}

		public void ResetAspect()
		{
			m_aspect = -1f;
		}

		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (m_customProjection)
					return m_projection;
				if (orthographic)
					return Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane);
				return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
			}
			set
			{
				m_projection = value;
				m_customProjection = true;
			}
		}

		public void ResetProjectionMatrix()
		{
			m_customProjection = false;
		}

		public Matrix4x4 worldToCameraMatrix
		{
			get
			{
				if (m_customView)
					return m_view;
				Matrix4x4 m = Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
				m.m20 = -m.m20;
				m.m21 = -m.m21;
				m.m22 = -m.m22;
				m.m23 = -m.m23;
				return m;
			}
			set
			{
				m_view = value;
				m_customView = true;
			}
		}

		public void ResetWorldToCameraMatrix()
		{
			m_customView = false;
		}

		public Matrix4x4 cameraToWorldMatrix
		{
			get { return worldToCameraMatrix.inverse; }
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 view = worldToCameraMatrix.MultiplyPoint3x4(position);
			Vector3 ndc = projectionMatrix.MultiplyPoint(view);
			return new Vector3((ndc.x + 1f) * 0.5f, (ndc.y + 1f) * 0.5f, -view.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Matrix4x4 inv = projectionMatrix.inverse;
			float x = position.x * 2f - 1f, y = position.y * 2f - 1f;
			Vector3 near = inv.MultiplyPoint(new Vector3(x, y, -1f));
			Vector3 far = inv.MultiplyPoint(new Vector3(x, y, 1f));
			float t = (-position.z - near.z) / (far.z - near.z);
			return cameraToWorldMatrix.MultiplyPoint3x4(near + (far - near) * t);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return ViewportToScreenPoint(WorldToViewportPoint(position));
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(ScreenToViewportPoint(position));
		}

		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 further = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
			return new Ray(origin, further - origin);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return ViewportPointToRay(ScreenToViewportPoint(position));
		}

		public Matrix4x4 CalculateObliqueMatrix(Vector4 clipPlane)
		{
			Matrix4x4 p = projectionMatrix, inv = p.inverse;
			float sx = Math.Sign(clipPlane.x), sy = Math.Sign(clipPlane.y);
			Vector4 q = new Vector4(inv.m00 * sx + inv.m01 * sy + inv.m02 + inv.m03, inv.m10 * sx + inv.m11 * sy + inv.m12 + inv.m13, inv.m20 * sx + inv.m21 * sy + inv.m22 + inv.m23, inv.m30 * sx + inv.m31 * sy + inv.m32 + inv.m33);
			float k = 2f / (clipPlane.x * q.x + clipPlane.y * q.y + clipPlane.z * q.z + clipPlane.w * q.w);
			p.m20 = clipPlane.x * k - p.m30;
			p.m21 = clipPlane.y * k - p.m31;
			p.m22 = clipPlane.z * k - p.m32;
			p.m23 = clipPlane.w * k - p.m33;
			return p;
		}

		public void CopyFrom(Camera other)
		{
			foreach (FieldInfo f in typeof(Camera).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				f.SetValue(this, f.GetValue(other));
			layerCullDistances = (float[])other.layerCullDistances.Clone();
			transform.position = other.transform.position;
			transform.rotation = other.transform.rotation;
			gameObject.layer = other.gameObject.layer;
		}

		/// <summary>
		/// Render does nothing in this stub. In Unity it renders the camera's view into its target
		/// straight away.
		/// </summary>
		public void Render()
		{
		}

		/// <summary>
		/// This stub renders nothing and always returns false. Unity renders the selected faces
		/// into the cubemap and returns true when it succeeds.
		/// </summary>
		public bool RenderToCubemap(Cubemap cubemap, int faceMask)
		{
			return false;
		}

		/// <summary>
		/// This is empty here. In Unity, DoClear clears the camera's target using its clear flags
		/// and background colour.
		/// </summary>
		public void DoClear()
		{
		}

		public void ResetReplacementShader()
		{
		}

		internal override Component CloneComponent()
		{
			Camera copy = (Camera)base.CloneComponent();
			copy.layerCullDistances = (float[])layerCullDistances.Clone();
			lock (s_cameras)
				s_cameras.Add(copy);
			return copy;
		}
	}
}
