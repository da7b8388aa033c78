// Stand-in for UnityEngine.AssetBundle, AssetBundleRequest and WWW: a bundle is UTF-8 text, one named asset a line (name, tab, type, tab, payload) and loads at once; WWW reads file:// URLs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public sealed class AssetBundle : Object
	{
		private readonly Dictionary<string, Object> m_assets = new Dictionary<string, Object>();

		public static AssetBundle CreateFromFile(string path)
		{
			if (!File.Exists(path))
				return null;
			AssetBundle bundle = CreateFromMemoryImmediate(File.ReadAllBytes(path));
			bundle.name = Path.GetFileName(path);
			return bundle;
		}

		public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
		{
			AssetBundle bundle = new AssetBundle();
			foreach (string line in Encoding.UTF8.GetString(binary).Split('\n'))
			{
				string[] fields = line.TrimEnd('\r').Split('\t');
				if (fields.Length >= 2)
					bundle.m_assets[fields[0]] = CreateAsset(fields[0], fields[1], fields.Length > 2 ? fields[2] : "");
			}
			return bundle;
		}

		private static Object CreateAsset(string name, string type, string payload)
		{
			Object asset;
			if (type == "GameObject")
			{
				// Only the name reaches a GameObject asset: the payload is ignored and the object
				// gets no components, whereas a real bundle holds the full serialized prefab.
				GameObject go = new GameObject(name);
				go.m_dontDestroy = true;
				asset = go;
			}
			else if (type == "TextAsset")
				asset = new TextAsset(Convert.FromBase64String(payload));
			else if (type == "Material")
				asset = new Material(Shader.Find(payload));
			else if (type == "Texture2D")
			{
				// A Texture2D payload gives only a size such as 64x32 (a payload without exactly
				// one x gives 1x1), and no pixel data is loaded.
				string[] size = payload.Split('x');
				asset = size.Length == 2 ? new Texture2D(int.Parse(size[0]), int.Parse(size[1]), TextureFormat.ARGB32, false) : new Texture2D(1, 1, TextureFormat.ARGB32, false);
			}
			else
				asset = (Object)Activator.CreateInstance(typeof(Object).Assembly.GetType("UnityEngine." + type, true), true);
			asset.name = name;
			return asset;
		}

		public bool Contains(string name)
		{
			return m_assets.ContainsKey(name);
		}

		public Object Load(string name)
		{
			Object asset;
			return m_assets.TryGetValue(name, out asset) ? asset : null;
		}

		public AssetBundleRequest LoadAsync(string name, Type type)
		{
			Object asset = Load(name);
			return new AssetBundleRequest(type.IsInstanceOfType(asset) ? asset : null);
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
			{
				foreach (Object asset in m_assets.Values)
					DestroyImmediate(asset);
			}
			m_assets.Clear();
		}
	}

	public sealed class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; private set; }

		internal AssetBundleRequest(Object asset)
		{
			this.asset = asset;
		}
	}

	public sealed class WWW
	{
		private readonly byte[] m_bytes;

		public string error { get; private set; }

		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring(7) : null;
			if (path == null)
				error = "Unsupported URL";
			else if (!File.Exists(path))
				error = "Couldn't open file " + path;
			else
				m_bytes = File.ReadAllBytes(path);
		}

		public Texture2D texture
		{
			get
			{
				if (m_bytes == null)
					return null;
				Texture2D tex = new Texture2D(8, 8, TextureFormat.ARGB32, false);
				tex.LoadImage(m_bytes);
				return tex;
			}
		}
	}
}
