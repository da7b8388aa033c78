// Stands in for UnityStandardAssets.CinematicEffects.Bloom (the project's variant): keeps its settings, draws nothing.
using UnityEngine;

namespace UnityStandardAssets.CinematicEffects
{
	public class Bloom : MonoBehaviour
	{
		public class Settings
		{
			public bool enableColorCC;
			public bool enableBloom;
			public bool enableDistortion;
			public Texture2D distortionTex;
			public Texture2D lutTexture;
			public float lutAmount;
			public float sunRate;
			public float sunIntensity;
			public float sunThresholdLinear;
			public float sunSoftKnee;
			public float sunRangeThresholdLow;
			public float sunRangeThresholdHi;
			public float bloomIntensity;
			public float bloomThresholdLinear;
			public float bloomSoftKnee;
			public float blurPixel;
			public float edgeFadeWidth;
			public float blurStepA;
			public float blurStepB;

			public static Settings defaultSettings
			{
				get { return new Settings(); }
			}
		}

		public static int maxBufferCount;

		public Camera cam;
		public Shader shader;
		public Material material;
		public Settings currentSettings;
		public Settings settingsA;
		public Settings settingsB;
		public Light sunLight;
		public Texture2D lutTexture2;
		public float lutBlend;
		public RenderTextureFormat rtFormat;
		public bool showDebugParameters;
		public bool debugPass;
		public int stopIndex;
		public string shaderPath;
		public string distortionTexPath;
		public Vector4 distortionParams;
		public Vector4 distortionAnimParams;

		public void Blend(float blend, bool immediately)
		{
		}
	}
}
