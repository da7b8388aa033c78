// Stands in for MMT.MobileMovieTexture: keeps its path, materials and play state, decodes nothing.
using UnityEngine;

namespace MMT
{
	/// <summary>
	/// AspectRatio is fixed at 1; Play just sets IsPlaying when Path is non-empty.
	/// </summary>
	public class MobileMovieTexture : MonoBehaviour
	{
		public Material[] MovieMaterial = new Material[0];

		public string Path { get; set; }
		public bool AbsolutePath { get; set; }
		public bool PlayAutomatically { get; set; } = true;
		public int LoopCount { get; set; } = -1;
		public float PlaySpeed { get; set; } = 1f;
		public bool Pause { get; set; }
		public bool IsPlaying { get; private set; }

		public float AspectRatio
		{
			get { return 1f; }
		}

		void Start()
		{
			if (PlayAutomatically)
			{
				Play();
			}
		}

		public void Play()
		{
			IsPlaying = !string.IsNullOrEmpty(Path);
		}

		public void Stop()
		{
			IsPlaying = false;
		}
	}
}
