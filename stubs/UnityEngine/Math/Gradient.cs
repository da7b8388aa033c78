// Stands in for UnityEngine.Gradient and its colour and alpha keys.
namespace UnityEngine
{
	public struct GradientColorKey
	{
		public Color color;
		public float time;

		public GradientColorKey(Color col, float time)
		{
			color = col;
			this.time = time;
		}
	}

	public struct GradientAlphaKey
	{
		public float alpha;
		public float time;

		public GradientAlphaKey(float alpha, float time)
		{
			this.alpha = alpha;
			this.time = time;
		}
	}

	public class Gradient
	{
		/// <summary>
		/// These are plain arrays here, so changing one element changes the gradient; Unity's
		/// colorKeys and alphaKeys return copies that must be assigned back.
		/// </summary>
		public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
		public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

		public Color Evaluate(float time)
		{
			Color c = colorKeys[0].color;
			for (int i = 1; i < colorKeys.Length; i++)
			{
				GradientColorKey k0 = colorKeys[i - 1], k1 = colorKeys[i];
				if (time <= k0.time)
					break;
				c = time >= k1.time ? k1.color : Color.Lerp(k0.color, k1.color, (time - k0.time) / (k1.time - k0.time));
			}
			float a = alphaKeys[0].alpha;
			for (int i = 1; i < alphaKeys.Length; i++)
			{
				GradientAlphaKey k0 = alphaKeys[i - 1], k1 = alphaKeys[i];
				if (time <= k0.time)
					break;
				a = time >= k1.time ? k1.alpha : Mathf.Lerp(k0.alpha, k1.alpha, (time - k0.time) / (k1.time - k0.time));
			}
			c.a = a;
			return c;
		}
	}
}
