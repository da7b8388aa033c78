// The stand-in's frame loop: the host calls PlayerLoop.Tick once a frame to run what Unity's player loop runs.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		internal static readonly List<Behaviour> s_behaviours = new List<Behaviour>();
		internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		private static readonly List<KeyValuePair<Object, float>> s_pendingDestroy = new List<KeyValuePair<Object, float>>();

		public static bool QuitRequested { get; internal set; }

		internal static void Register(Behaviour b)
		{
			if (!s_behaviours.Contains(b))
				s_behaviours.Add(b);
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			s_pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		/// <summary>
		/// No FixedUpdate or OnGUI pass runs here, unlike Unity's player loop, which calls
		/// FixedUpdate in fixedDeltaTime steps and OnGUI for GUI events.
		/// </summary>
		public static void Tick(float deltaTime)
		{
			Time.Advance(deltaTime);
			Behaviour[] behaviours = s_behaviours.ToArray();
			foreach (Behaviour b in behaviours)
			{
				if (b.m_running && !b.m_started && !b.m_destroyed)
				{
					b.m_started = true;
					IEnumerator routine = b.Call("Start") as IEnumerator;
					if (routine != null && b is MonoBehaviour)
						((MonoBehaviour)b).StartCoroutine(routine);
				}
			}
			foreach (Behaviour b in behaviours)
			{
				if (b.m_running && b.m_started && !b.m_destroyed)
					b.Call("Update");
				MonoBehaviour mb = b as MonoBehaviour;
				if (mb != null && mb.m_invokes.Count > 0 && !mb.m_destroyed && mb.gameObject.activeInHierarchy)
					mb.RunInvokes();
			}
			RunCoroutines(false);
			foreach (Behaviour b in behaviours)
			{
				if (b.m_running && b.m_started && !b.m_destroyed)
					b.Call("LateUpdate");
			}
			RunCoroutines(true);
			DestroyPending();
			s_behaviours.RemoveAll(b => b.m_destroyed);
			Input.EndFrame();
		}

		private static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (co.WaitsForEndOfFrame == endOfFrame && (endOfFrame || co.Ready) && !co.m_done)
					co.Step();
			}
		}

		private static void DestroyPending()
		{
			for (int i = 0; i < s_pendingDestroy.Count; i++)
			{
				if (s_pendingDestroy[i].Value <= Time.time)
				{
					Object obj = s_pendingDestroy[i].Key;
					s_pendingDestroy.RemoveAt(i--);
					obj.DestroyNow();
				}
			}
		}

		internal static void UnloadScene()
		{
			foreach (GameObject go in GameObject.s_all.ToArray())
			{
				if (go.transform.parent == null && !go.m_dontDestroy)
					go.DestroyNow();
			}
		}

		public static void Reset()
		{
			foreach (GameObject go in GameObject.s_all.ToArray())
			{
				if (go.transform.parent == null)
					go.DestroyNow();
			}
			s_behaviours.Clear();
			s_coroutines.Clear();
			s_pendingDestroy.Clear();
			QuitRequested = false;
		}
	}
}
