// Stand-in for UnityEngine.Time, advanced by PlayerLoop.Tick.
using System.Diagnostics;

namespace UnityEngine
{
	public sealed class Time
	{
		private static readonly Stopwatch s_clock = Stopwatch.StartNew();
		private static float s_timeScale = 1f;

		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
		public static float fixedTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static int frameCount { get; internal set; }
		public static int renderedFrameCount { get; internal set; }
		public static float fixedDeltaTime { get; set; }
		public static float maximumDeltaTime { get; set; }
		public static int captureFramerate { get; set; }

		static Time()
		{
			fixedDeltaTime = 0.02f;
			maximumDeltaTime = 1f / 3f;
		}

		public static float timeScale
		{
			get { return s_timeScale; }
			set { s_timeScale = value; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)s_clock.Elapsed.TotalSeconds; }
		}

		internal static void Advance(float dt)
		{
			frameCount++;
			renderedFrameCount++;
			unscaledDeltaTime = dt;
			unscaledTime += dt;
			deltaTime = Mathf.Min(dt, maximumDeltaTime) * s_timeScale;
			smoothDeltaTime = frameCount == 1 ? deltaTime : smoothDeltaTime * 0.8f + deltaTime * 0.2f;
			time += deltaTime;
			// fixedTime just tracks time and captureFramerate is ignored, whereas in Unity
			// fixedTime moves in fixedDeltaTime steps and captureFramerate fixes each frame's
			// step.
			fixedTime = time;
			timeSinceLevelLoad += deltaTime;
		}
	}
}
