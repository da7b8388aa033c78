// Stand-in for the rest of UnityEngine's drawing and platform pieces the game names (GUIText, GUITexture, Gizmos, StaticBatchingUtility, AndroidJavaObject): plain, they do nothing.
namespace UnityEngine
{
	public class GUIText : Behaviour
	{
	}

	public class GUITexture : Behaviour
	{
	}

	public sealed class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawSphere(Vector3 center, float radius)
		{
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}

		public static void DrawWireCube(Vector3 center, Vector3 size)
		{
		}
	}

	public sealed class StaticBatchingUtility
	{
		public static void Combine(GameObject staticBatchRoot)
		{
		}

		public static void Combine(GameObject[] gos, GameObject staticBatchRoot)
		{
		}
	}

	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args)
		{
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}

		public void CallStatic(string methodName, params object[] args)
		{
		}
	}
}
