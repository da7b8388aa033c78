// Stands in for UnityEngine.AnimationCurve (held as a value; not evaluated by the callers).
namespace UnityEngine
{
	public class AnimationCurve
	{
	}
}
