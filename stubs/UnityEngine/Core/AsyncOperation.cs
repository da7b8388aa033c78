// Stand-in for UnityEngine.AsyncOperation: work the stand-in does at once, so it is done when handed out.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : 0f; } }
		public int priority { get; set; }
		public bool allowSceneActivation { get; set; }

		public AsyncOperation()
		{
			isDone = true;
			allowSceneActivation = true;
		}
	}
}
