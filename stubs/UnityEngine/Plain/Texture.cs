// Stand-in for UnityEngine's textures (Texture, Texture2D with real pixels, RenderTexture, Cubemap) and Font: they keep what they are given and draw nothing.
using System;

namespace UnityEngine
{
	public enum FilterMode
	{
		Point,
		Bilinear,
		Trilinear
	}

	public enum TextureWrapMode
	{
		Repeat,
		Clamp
	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}

	public enum RenderTextureFormat
	{
		ARGB32 = 0,
		Depth = 1,
		Default = 7
	}

	public enum RenderTextureReadWrite
	{
		Default,
		Linear,
		sRGB
	}

	public enum FontStyle
	{
		Normal,
		Bold,
		Italic,
		BoldAndItalic
	}

	public class Texture : Object
	{
		internal int m_width, m_height;

		public virtual int width { get { return m_width; } set { m_width = value; } }
		public virtual int height { get { return m_height; } set { m_height = value; } }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public int anisoLevel { get; set; } = 1;
		public TextureWrapMode wrapMode { get; set; }
		public float mipMapBias { get; set; }

		public static void SetGlobalAnisotropicFilteringLimits(int forcedMin, int globalMax)
		{
		}
	}

	public class Texture2D : Texture
	{
		private Color[] m_pixels;
		private byte[] m_encoded;
		private bool m_mipmap;

		public TextureFormat format { get; private set; }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
		{
			Resize(width, height, format, mipmap);
		}

		public override int width { get { return m_width; } set { Resize(value, m_height); } }
		public override int height { get { return m_height; } set { Resize(m_width, value); } }

		public int mipmapCount
		{
			get
			{
				int count = 1;
				for (int size = Math.Max(m_width, m_height); m_mipmap && size > 1; size >>= 1)
					count++;
				return count;
			}
		}

		public bool Resize(int width, int height)
		{
			return Resize(width, height, format, m_mipmap);
		}

		public bool Resize(int width, int height, TextureFormat format, bool hasMipMap)
		{
			m_width = Math.Max(0, width);
			m_height = Math.Max(0, height);
			this.format = format;
			m_mipmap = hasMipMap;
			m_pixels = new Color[m_width * m_height];
			return true;
		}

		private int Wrap(int v, int size)
		{
			if (wrapMode == TextureWrapMode.Clamp)
				return Mathf.Clamp(v, 0, size - 1);
			v %= size;
			return v < 0 ? v + size : v;
		}

		public Color GetPixel(int x, int y)
		{
			if (m_pixels.Length == 0)
				return Color.clear;
			return m_pixels[Wrap(y, m_height) * m_width + Wrap(x, m_width)];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < m_width && y < m_height)
				m_pixels[y * m_width + x] = color;
		}

		public Color GetPixelBilinear(float u, float v)
		{
			float fx = u * m_width - 0.5f, fy = v * m_height - 0.5f;
			int x = Mathf.FloorToInt(fx), y = Mathf.FloorToInt(fy);
			float tx = fx - x, ty = fy - y;
			Color bottom = Color.Lerp(GetPixel(x, y), GetPixel(x + 1, y), tx);
			Color top = Color.Lerp(GetPixel(x, y + 1), GetPixel(x + 1, y + 1), tx);
			return Color.Lerp(bottom, top, ty);
		}

		public Color[] GetPixels()
		{
			return (Color[])m_pixels.Clone();
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			return GetPixels(x, y, blockWidth, blockHeight, 0);
		}

		/// <summary>
		/// The mip level is ignored here, so every level reads the full-size pixels, whereas Unity
		/// reads the given mip level.
		/// </summary>
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight, int miplevel)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					block[j * blockWidth + i] = GetPixel(x + i, y + j);
			return block;
		}

		public void SetPixels(Color[] colors)
		{
			SetPixels(0, 0, m_width, m_height, colors, 0);
		}

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			SetPixels(x, y, blockWidth, blockHeight, colors, 0);
		}

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors, int miplevel)
		{
			if (colors == null || colors.Length < blockWidth * blockHeight)
				throw new ArgumentException("Array size must be at least width*height");
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					SetPixel(x + i, y + j, colors[j * blockWidth + i]);
		}

		public void Apply()
		{
		}

		public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
		{
		}

		public void Compress(bool highQuality)
		{
		}

		/// <summary>
		/// Does nothing in this stub, whereas Unity copies the given screen region into the
		/// texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
		}

		public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize, bool makeNoLongerReadable)
		{
			// Textures are laid in one row from left to right and maximumAtlasSize is ignored,
			// whereas Unity packs them into a two-dimensional atlas within that size.
			int w = 0, h = 0;
			foreach (Texture2D t in textures)
			{
				w += t.width + padding;
				h = Math.Max(h, t.height);
			}
			Resize(Math.Max(1, w), Math.Max(1, h));
			Rect[] rects = new Rect[textures.Length];
			for (int i = 0, x = 0; i < textures.Length; x += textures[i].width + padding, i++)
			{
				SetPixels(x, 0, textures[i].width, textures[i].height, textures[i].GetPixels());
				rects[i] = new Rect((float)x / m_width, 0f, (float)textures[i].width / m_width, (float)textures[i].height / m_height);
			}
			return rects;
		}

		public bool LoadImage(byte[] data)
		{
			// Unlike Unity, which decodes the image into pixels, this stub only keeps the bytes;
			// for a PNG it takes the width and height from the header and resizes, which clears
			// the pixels, and a JPEG keeps the current size.
			if (data == null || data.Length < 24)
				return false;
			bool png = data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G';
			if (!png && !(data[0] == 0xFF && data[1] == 0xD8))
				return false;
			if (png)
				Resize(data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19], data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23]);
			m_encoded = (byte[])data.Clone();
			return true;
		}

		public byte[] EncodeToPNG()
		{
			// Returns the bytes last given to LoadImage rather than an encoding of the current
			// pixels, and EncodeToJPG returns the same bytes, whereas Unity encodes the pixels.
			return m_encoded == null ? new byte[0] : (byte[])m_encoded.Clone();
		}

		public byte[] EncodeToJPG()
		{
			return EncodeToPNG();
		}

		internal override Object CloneObject()
		{
			Texture2D copy = (Texture2D)base.CloneObject();
			copy.m_pixels = (Color[])m_pixels.Clone();
			return copy;
		}
	}

	public struct RenderBuffer
	{
	}

	public class RenderTexture : Texture
	{
		private bool m_created;
		private RenderTextureReadWrite m_readWrite;

		public static RenderTexture active { get; set; }
		public static bool enabled { get; set; } = true;

		public int depth { get; set; }
		public RenderTextureFormat format { get; set; }
		public int antiAliasing { get; set; } = 1;
		public bool enableRandomWrite { get; set; }
		public bool generateMips { get; set; } = true;
		public bool useMipMap { get; set; }
		public bool isCubemap { get; set; }
		public bool isVolume { get; set; }
		public bool isPowerOfTwo { get; set; }
		public int volumeDepth { get; set; }
		public RenderBuffer colorBuffer { get { return new RenderBuffer(); } }
		public RenderBuffer depthBuffer { get { return new RenderBuffer(); } }

		public bool sRGB
		{
			get { return m_readWrite == RenderTextureReadWrite.sRGB; }
		}

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			m_width = width;
			m_height = height;
			this.depth = depth;
			this.format = format;
		}

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default, RenderTextureReadWrite readWrite = RenderTextureReadWrite.Default, int antiAliasing = 1)
		{
			RenderTexture rt = new RenderTexture(width, height, depthBuffer, format);
			rt.m_readWrite = readWrite;
			rt.antiAliasing = antiAliasing;
			return rt;
		}

		public static void ReleaseTemporary(RenderTexture temp)
		{
			if (temp != null)
				temp.Release();
		}

		public static bool SupportsStencil(RenderTexture rt)
		{
			return rt != null && rt.depth >= 24;
		}

		public bool Create()
		{
			m_created = true;
			return true;
		}

		public bool IsCreated()
		{
			return m_created;
		}

		public void Release()
		{
			m_created = false;
		}

		public void DiscardContents()
		{
		}

		public void DiscardContents(bool discardColor, bool discardDepth)
		{
		}

		public void MarkRestoreExpected()
		{
		}

		public Vector2 GetTexelOffset()
		{
			return Vector2.zero;
		}

		public void SetGlobalShaderProperty(string propertyName)
		{
		}
	}

	public class Cubemap : Texture
	{
	}

	public class Font : Object
	{
		public Material material { get; set; }
	}
}
