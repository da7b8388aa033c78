// Stand-in for UnityEngine.Screen, Resolution and QualitySettings: a screen of the size last set (1280x720 at first) and quality settings that keep their values.
namespace UnityEngine
{
	public enum ScreenOrientation
	{
		Unknown,
		Portrait,
		PortraitUpsideDown,
		LandscapeLeft,
		LandscapeRight,
		AutoRotation
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }
	}

	public sealed class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		/// <summary>
		/// Fixed at 96 in this stub, whereas Unity reports the display's real DPI.
		/// </summary>
		public static float dpi { get { return 96f; } }
		public static bool fullScreen { get; set; }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait { get; set; } = true;
		public static bool autorotateToPortraitUpsideDown { get; set; } = true;
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		public static int sleepTimeout { get; set; } = -2;
		public static bool lockCursor { get; set; }
		public static bool showCursor { get; set; } = true;

		public static Resolution currentResolution
		{
			get { return new Resolution { width = width, height = height, refreshRate = 60 }; }
		}

		public static Resolution[] resolutions
		{
			// Only the current size is listed, where Unity lists every supported mode.
			get { return new[] { currentResolution }; }
		}

		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate = 0)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public enum QualityLevel
	{
		Fastest,
		Fast,
		Simple,
		Good,
		Beautiful,
		Fantastic
	}

	public enum ColorSpace
	{
		Uninitialized = -1,
		Gamma = 0,
		Linear = 1
	}

	public enum ShadowProjection
	{
		CloseFit,
		StableFit
	}

	public enum AnisotropicFiltering
	{
		Disable,
		Enable,
		ForceEnable
	}

	public enum BlendWeights
	{
		OneBone = 1,
		TwoBones = 2,
		FourBones = 4
	}

	public sealed class QualitySettings
	{
		private static int s_level = 3;

		public static string[] names
		{
			get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; }
		}

		public static QualityLevel currentLevel
		{
			get { return (QualityLevel)s_level; }
			set { SetQualityLevel((int)value); }
		}

		public static int pixelLightCount { get; set; } = 2;
		public static ShadowProjection shadowProjection { get; set; } = ShadowProjection.StableFit;
		public static int shadowCascades { get; set; } = 2;
		public static float shadowDistance { get; set; } = 70f;
		public static int masterTextureLimit { get; set; }
		public static AnisotropicFiltering anisotropicFiltering { get; set; } = AnisotropicFiltering.Enable;
		public static float lodBias { get; set; } = 1f;
		public static int maximumLODLevel { get; set; }
		public static int particleRaycastBudget { get; set; } = 256;
		public static bool softVegetation { get; set; }
		public static int maxQueuedFrames { get; set; } = 2;
		public static int vSyncCount { get; set; } = 1;
		public static int antiAliasing { get; set; }
		public static BlendWeights blendWeights { get; set; } = BlendWeights.TwoBones;
		public static ColorSpace activeColorSpace { get { return ColorSpace.Gamma; } }
		public static ColorSpace desiredColorSpace { get { return ColorSpace.Gamma; } }

		public static int GetQualityLevel()
		{
			return s_level;
		}

		/// <summary>
		/// Only the index is stored, and applyExpensiveChanges is ignored; in Unity, switching
		/// levels also applies that level's settings, such as pixelLightCount.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
		{
			s_level = Mathf.Clamp(index, 0, names.Length - 1);
		}

		public static void IncreaseLevel(bool applyExpensiveChanges = false)
		{
			SetQualityLevel(s_level + 1, applyExpensiveChanges);
		}

		public static void DecreaseLevel(bool applyExpensiveChanges = false)
		{
			SetQualityLevel(s_level - 1, applyExpensiveChanges);
		}
	}
}
