// Stand-in for UnityEngine's animation (Animation, AnimationState, AnimationClip, AnimationEvent, AnimationInfo, Animator): states play, stop and keep time by Time.time; nothing moves.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	public enum QueueMode
	{
		CompleteOthers = 0,
		PlayNow = 2
	}

	public enum AnimationPlayMode
	{
		Stop,
		Queue,
		Mix
	}

	public enum AnimationBlendMode
	{
		Blend,
		Additive
	}

	public enum AnimationCullingType
	{
		AlwaysAnimate,
		BasedOnRenderers,
		BasedOnClipBounds,
		BasedOnUserBounds
	}

	public sealed class AnimationEvent
	{
		public float time { get; set; }
		public string functionName { get; set; } = "";
		public string stringParameter { get; set; } = "";
		public float floatParameter { get; set; }
		public int intParameter { get; set; }
		public Object objectReferenceParameter { get; set; }
		public SendMessageOptions messageOptions { get; set; }
		public AnimationState animationState { get; internal set; }
	}

	public sealed class AnimationClip : Object
	{
		private readonly List<AnimationEvent> m_events = new List<AnimationEvent>();

		public float length { get; internal set; }
		public float frameRate { get; set; } = 60f;
		public WrapMode wrapMode { get; set; }
		public Bounds localBounds { get; set; }

		public AnimationClip()
		{
		}

		/// <summary>
		/// Events are stored but never fired, unlike Unity, which calls each event's function when
		/// the clip reaches its time.
		/// </summary>
		public void AddEvent(AnimationEvent evt)
		{
			m_events.Add(evt);
		}

		/// <summary>
		/// Curves are dropped and length is left as it is, unlike Unity, where set curves animate
		/// properties and extend the clip.
		/// </summary>
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
		}

		public void ClearCurves()
		{
		}

		public void EnsureQuaternionContinuity()
		{
		}
	}

	public struct AnimationInfo
	{
		public AnimationClip clip { get; internal set; }
		public float weight { get; internal set; }
	}

	public sealed class AnimationState
	{
		private bool m_enabled;
		private float m_time, m_startTime;

		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
		public float weight { get; set; }
		public float speed { get; set; } = 1f;
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationBlendMode blendMode { get; set; }

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				m_time = time;
				m_startTime = Time.time;
				m_enabled = value;
			}
		}

		public float time
		{
			get { return m_enabled ? m_time + (Time.time - m_startTime) * speed : m_time; }
			set
			{
				m_time = value;
				m_startTime = Time.time;
			}
		}

		public float length
		{
			get { return clip == null ? 0f : clip.length; }
		}

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}

		public float normalizedSpeed
		{
			get { return length > 0f ? speed / length : 0f; }
			set { speed = value * length; }
		}

		internal bool playing
		{
			get { return m_enabled && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever || time < length); }
		}

		/// <summary>
		/// Mixing transforms are ignored, unlike Unity, which limits the state to the given part of
		/// the hierarchy.
		/// </summary>
		public void AddMixingTransform(Transform mix, bool recursive = true)
		{
		}

		public void RemoveMixingTransform(Transform mix)
		{
		}

		internal AnimationState Copy()
		{
			return (AnimationState)MemberwiseClone();
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		private List<AnimationState> m_states = new List<AnimationState>();

		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public bool animatePhysics { get; set; }
		public bool animateOnlyIfVisible { get; set; } = true;
		public AnimationCullingType cullingType { get; set; }
		public Bounds localBounds { get; set; }

		public AnimationState this[string name]
		{
			get { return m_states.Find(s => s.name == name); }
		}

		public bool isPlaying
		{
			get { return m_states.Exists(s => s.playing); }
		}

		public IEnumerator GetEnumerator()
		{
			return new List<AnimationState>(m_states).GetEnumerator();
		}

		public int GetClipCount()
		{
			return m_states.Count;
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState state = this[name];
			return state == null ? null : state.clip;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			RemoveClip(newName);
			AnimationState state = new AnimationState();
			state.clip = clip;
			state.name = newName;
			state.wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrapMode;
			m_states.Add(state);
		}

		/// <summary>
		/// firstFrame and lastFrame are ignored and the whole clip is added, unlike Unity, which
		/// makes a clip from that frame range.
		/// </summary>
		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame)
		{
			AddClip(clip, newName);
		}

		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame)
		{
			AddClip(clip, newName);
		}

		public void RemoveClip(AnimationClip clip)
		{
			m_states.RemoveAll(s => s.clip == clip);
		}

		public void RemoveClip(string clipName)
		{
			m_states.RemoveAll(s => s.name == clipName);
		}

		public bool IsPlaying(string name)
		{
			AnimationState state = this[name];
			return state != null && state.playing;
		}

		public bool Play()
		{
			return Play(PlayMode.StopSameLayer);
		}

		public bool Play(PlayMode mode)
		{
			if (clip == null)
				return false;
			if (this[clip.name] == null)
				AddClip(clip, clip.name);
			return Play(clip.name, mode);
		}

		public bool Play(string animation)
		{
			return Play(animation, PlayMode.StopSameLayer);
		}

		public bool Play(string animation, PlayMode mode)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState s in m_states)
			{
				if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer))
					Stop(s);
			}
			if (!state.playing)
			{
				state.enabled = false;
				state.time = 0f;
				state.enabled = true;
			}
			state.weight = 1f;
			return true;
		}

		public bool Play(AnimationPlayMode mode)
		{
			return Play();
		}

		public bool Play(string animation, AnimationPlayMode mode)
		{
			return Play(animation);
		}

		/// <summary>
		/// Switches at once with no fade over fadeLength, unlike Unity's CrossFade.
		/// </summary>
		public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer)
		{
			Play(animation, mode);
		}

		public void Blend(string animation, float targetWeight = 1f, float fadeLength = 0.3f)
		{
			AnimationState state = this[animation];
			if (state == null)
				return;
			if (!state.enabled)
			{
				state.time = 0f;
				state.enabled = true;
			}
			state.weight = targetWeight;
		}

		public AnimationState CrossFadeQueued(string animation, float fadeLength = 0.3f, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
		{
			return PlayQueued(animation, queue, mode);
		}

		/// <summary>
		/// Plays at once instead of waiting for the others, and returns the named state itself
		/// rather than the queued copy Unity returns.
		/// </summary>
		public AnimationState PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
		{
			return Play(animation, mode) ? this[animation] : null;
		}

		private static void Stop(AnimationState state)
		{
			state.enabled = false;
			state.time = 0f;
		}

		public void Stop()
		{
			m_states.ForEach(Stop);
		}

		public void Stop(string name)
		{
			m_states.FindAll(s => s.name == name).ForEach(Stop);
		}

		public void Rewind()
		{
			m_states.ForEach(s => s.time = 0f);
		}

		public void Rewind(string name)
		{
			m_states.FindAll(s => s.name == name).ForEach(s => s.time = 0f);
		}

		public void Sample()
		{
		}

		public void SyncLayer(int layer)
		{
		}

		internal override Component CloneComponent()
		{
			Animation copy = (Animation)base.CloneComponent();
			copy.m_states = m_states.ConvertAll(s => s.Copy());
			return copy;
		}
	}

	public class Animator : Behaviour
	{
		private Dictionary<string, object> m_params = new Dictionary<string, object>();
		internal string m_state;

		private T Get<T>(string name)
		{
			object value;
			return m_params.TryGetValue(name, out value) && value is T ? (T)value : default(T);
		}

		public bool GetBool(string name) { return Get<bool>(name); }
		public void SetBool(string name, bool value) { m_params[name] = value; }
		public float GetFloat(string name) { return Get<float>(name); }
		public void SetFloat(string name, float value) { m_params[name] = value; }
		public int GetInteger(string name) { return Get<int>(name); }
		public void SetInteger(string name, int value) { m_params[name] = value; }

		/// <summary>
		/// Only the state name is kept, layer and normalizedTime are ignored, and no state machine
		/// runs.
		/// </summary>
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			m_state = stateName;
		}

		internal override Component CloneComponent()
		{
			Animator copy = (Animator)base.CloneComponent();
			copy.m_params = new Dictionary<string, object>(m_params);
			return copy;
		}
	}
}
