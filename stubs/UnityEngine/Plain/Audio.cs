// Stand-in for UnityEngine's audio (AudioSource, AudioClip, AudioListener): sources keep their settings and play silence for the clip's length.
namespace UnityEngine
{
	public enum AudioRolloffMode
	{
		Logarithmic,
		Linear,
		Custom
	}

	public enum AudioVelocityUpdateMode
	{
		Auto,
		Fixed,
		Dynamic
	}

	public enum FFTWindow
	{
		Rectangular,
		Triangle,
		Hamming,
		Hanning,
		Blackman,
		BlackmanHarris
	}

	public sealed class AudioClip : Object
	{
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
		public int samples { get; internal set; }
		public int channels { get; internal set; } = 1;
		public int frequency { get; internal set; } = 44100;
		public bool isReadyToPlay { get { return true; } }
	}

	public sealed class AudioListener : Behaviour
	{
	}

	public sealed class AudioSource : Behaviour
	{
		private bool m_playing;
		private float m_startTime;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool bypassEffects { get; set; }
		public bool ignoreListenerVolume { get; set; }
		public bool ignoreListenerPause { get; set; }
		public int priority { get; set; } = 128;
		public float pan { get; set; }
		public float panLevel { get; set; } = 1f;
		public float spread { get; set; }
		public float dopplerLevel { get; set; } = 1f;
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public AudioRolloffMode rolloffMode { get; set; }
		public AudioVelocityUpdateMode velocityUpdateMode { get; set; }

		public float time
		{
			get
			{
				if (!m_playing || clip == null || clip.length <= 0f)
					return 0f;
				float t = (Time.time - m_startTime) * pitch;
				return loop ? t % clip.length : Mathf.Min(t, clip.length);
			}
			set { m_startTime = Time.time - value / (pitch != 0f ? pitch : 1f); }
		}

		public int timeSamples
		{
			get { return clip == null ? 0 : (int)(time * clip.frequency); }
			set { time = clip == null || clip.frequency == 0 ? 0f : (float)value / clip.frequency; }
		}

		public bool isPlaying
		{
			get { return m_playing && clip != null && (loop || (Time.time - m_startTime) * pitch < clip.length); }
		}

		public void Play()
		{
			m_playing = true;
			m_startTime = Time.time;
		}

		public void PlayDelayed(float delay)
		{
			Play();
			m_startTime += delay;
		}

		/// <summary>
		/// Starts at once and ignores the scheduled DSP time that Unity waits for.
		/// </summary>
		public void PlayScheduled(double time)
		{
			Play();
		}

		public void SetScheduledStartTime(double time)
		{
		}

		public void SetScheduledEndTime(double time)
		{
		}

		public void Pause()
		{
			m_playing = false;
		}

		public void Stop()
		{
			m_playing = false;
		}

		/// <summary>
		/// Does nothing and leaves isPlaying false, whereas Unity plays the clip once, and its
		/// PlayClipAtPoint makes a temporary object to play it.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
		}

		/// <summary>
		/// Buffers come back all zero, unlike Unity, which fills them with the playing signal.
		/// </summary>
		public void GetOutputData(float[] samples, int channel)
		{
			System.Array.Clear(samples, 0, samples.Length);
		}

		public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
		{
			System.Array.Clear(samples, 0, samples.Length);
		}
	}
}
