// Stand-in for UnityEngine.Material and Shader: a material keeps the properties set on it; shaders are names.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		private static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
		private static readonly Dictionary<string, float> s_globalFloats = new Dictionary<string, float>();

		public static int globalMaximumLOD { get; set; } = int.MaxValue;

		internal Shader(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// Any non-empty name gives a shader here, created on first request and reused after. Unity
		/// returns null when no shader has that name.
		/// </summary>
		public static Shader Find(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			lock (s_shaders)
			{
				Shader shader;
				if (!s_shaders.TryGetValue(name, out shader) || shader == null)
					s_shaders[name] = shader = new Shader(name);
				return shader;
			}
		}

		public static void SetGlobalFloat(string propertyName, float value)
		{
			s_globalFloats[propertyName] = value;
		}

		public static void WarmupAllShaders()
		{
		}
	}

	public sealed class ComputeBuffer
	{
	}

	public class Material : Object
	{
		private Dictionary<string, object> m_props = new Dictionary<string, object>();
		private HashSet<string> m_keywords = new HashSet<string>();
		internal Object m_owner;

		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;

		public Material(Shader shader)
		{
			this.shader = shader;
			name = "";
		}

		internal Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			CopyPropertiesFromMaterial(source);
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public Vector2 mainTextureOffset
		{
			get { return GetTextureOffset("_MainTex"); }
			set { SetTextureOffset("_MainTex", value); }
		}

		public Vector2 mainTextureScale
		{
			get { return GetTextureScale("_MainTex"); }
			set { SetTextureScale("_MainTex", value); }
		}

		public int passCount
		{
			// passCount is always 1 here. Unity reports the number of passes in the material's
			// shader.
			get { return 1; }
		}

		public string[] shaderKeywords
		{
			get { return new List<string>(m_keywords).ToArray(); }
			set { m_keywords = new HashSet<string>(value ?? new string[0]); }
		}

		private T Get<T>(string name, T fallback)
		{
			object value;
			return name != null && m_props.TryGetValue(name, out value) && value is T ? (T)value : fallback;
		}

		public bool HasProperty(string propertyName)
		{
			// Only properties that were set on this material, or that have tiling/offset set,
			// count here. Unity checks the properties that the shader declares.
			return m_props.ContainsKey(propertyName) || m_props.ContainsKey(propertyName + "_ST");
		}

		public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
		public void SetColor(string propertyName, Color color) { m_props[propertyName] = color; }
		public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
		public void SetFloat(string propertyName, float value) { m_props[propertyName] = value; }
		public int GetInt(string propertyName) { return (int)GetFloat(propertyName); }
		public void SetInt(string propertyName, int value) { SetFloat(propertyName, value); }
		public Vector4 GetVector(string propertyName) { return Get(propertyName, new Vector4(0f, 0f, 0f, 0f)); }
		public void SetVector(string propertyName, Vector4 vector) { m_props[propertyName] = vector; }
		public Matrix4x4 GetMatrix(string propertyName) { return Get(propertyName, Matrix4x4.identity); }
		public void SetMatrix(string propertyName, Matrix4x4 matrix) { m_props[propertyName] = matrix; }
		public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
		public void SetTexture(string propertyName, Texture texture) { m_props[propertyName] = texture; }
		public void SetBuffer(string propertyName, ComputeBuffer buffer) { m_props[propertyName] = buffer; }

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector4 st = Get(propertyName + "_ST", new Vector4(1f, 1f, 0f, 0f));
			return new Vector2(st.z, st.w);
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			Vector4 st = Get(propertyName + "_ST", new Vector4(1f, 1f, 0f, 0f));
			m_props[propertyName + "_ST"] = new Vector4(st.x, st.y, offset.x, offset.y);
		}

		public Vector2 GetTextureScale(string propertyName)
		{
			Vector4 st = Get(propertyName + "_ST", new Vector4(1f, 1f, 0f, 0f));
			return new Vector2(st.x, st.y);
		}

		public void SetTextureScale(string propertyName, Vector2 scale)
		{
			Vector4 st = Get(propertyName + "_ST", new Vector4(1f, 1f, 0f, 0f));
			m_props[propertyName + "_ST"] = new Vector4(scale.x, scale.y, st.z, st.w);
		}

		/// <summary>
		/// The default value is always returned here. Unity looks the tag up in the shader.
		/// </summary>
		public string GetTag(string tag, bool searchFallbacks, string defaultValue)
		{
			return defaultValue;
		}

		public void EnableKeyword(string keyword)
		{
			m_keywords.Add(keyword);
		}

		public void DisableKeyword(string keyword)
		{
			m_keywords.Remove(keyword);
		}

		/// <summary>
		/// No pass is activated here; only pass 0 reports success. Unity sets that shader pass up
		/// for drawing.
		/// </summary>
		public bool SetPass(int pass)
		{
			return pass == 0;
		}

		public void Lerp(Material start, Material end, float t)
		{
			foreach (KeyValuePair<string, object> p in start.m_props)
			{
				object other;
				if (!end.m_props.TryGetValue(p.Key, out other))
					continue;
				if (p.Value is Color && other is Color)
					m_props[p.Key] = Color.Lerp((Color)p.Value, (Color)other, t);
				else if (p.Value is float && other is float)
					m_props[p.Key] = Mathf.Lerp((float)p.Value, (float)other, t);
			}
		}

		public void CopyPropertiesFromMaterial(Material mat)
		{
			m_props = new Dictionary<string, object>(mat.m_props);
			m_keywords = new HashSet<string>(mat.m_keywords);
			renderQueue = mat.renderQueue;
		}

		internal override Object CloneObject()
		{
			Material copy = (Material)base.CloneObject();
			copy.CopyPropertiesFromMaterial(this);
			copy.m_owner = null;
			return copy;
		}
	}
}
