// Stands in for UnityEngine.Random.
namespace UnityEngine
{
	public sealed class Random
	{
		static System.Random s_Random = new System.Random();

		/// <summary>
		/// max is never returned, unlike Unity's float Range, which includes it.
		/// </summary>
		public static float Range(float min, float max)
		{
			return min + (float)s_Random.NextDouble() * (max - min);
		}

		public static int Range(int min, int max)
		{
			if (min >= max)
				return min;
			return s_Random.Next(min, max);
		}
	}
}
