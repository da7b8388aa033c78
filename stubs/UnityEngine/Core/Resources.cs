// Stand-in for UnityEngine.Resources and TextAsset: Load reads text and bytes from the Resources folder (Application.dataPath/Resources unless set).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private readonly byte[] m_bytes;

		public TextAsset() : this(new byte[0])
		{
		}

		public TextAsset(byte[] bytes)
		{
			m_bytes = bytes;
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(m_bytes); }
		}

		public byte[] bytes
		{
			get { return m_bytes; }
		}

		public override string ToString()
		{
			return text;
		}
	}

	public sealed class Resources
	{
		private static string s_folder;

		public static string folder
		{
			get { return s_folder ?? Path.Combine(Application.dataPath, "Resources"); }
			set { s_folder = value; }
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string full = Path.Combine(folder, path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir))
				return null;
			foreach (string file in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
			{
				if (Path.GetFileNameWithoutExtension(file) != Path.GetFileName(full))
					continue;
				// Every matching file becomes a TextAsset, so asking for another type gives null,
				// unlike Unity, which loads textures, prefabs and other imported assets.
				Object asset = new TextAsset(File.ReadAllBytes(file));
				asset.name = Path.GetFileName(full);
				if (systemTypeInstance.IsInstanceOfType(asset))
					return asset;
			}
			return null;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation();
		}
	}
}
