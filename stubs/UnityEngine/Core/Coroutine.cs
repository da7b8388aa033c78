// Stand-in for Unity's coroutines: null, WaitForSeconds, WaitForEndOfFrame, nested enumerators and anything with isDone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;

		public WaitForSeconds(float seconds)
		{
			m_seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	/// <summary>
	/// Step sets no wait for this, so it resumes on the next frame as if null were yielded, whereas
	/// Unity resumes it after the next physics step.
	/// </summary>
	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		private readonly MonoBehaviour m_owner;
		private readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal readonly IEnumerator m_routine;
		internal string m_methodName;
		internal bool m_done;
		private float m_resumeTime;
		private int m_resumeFrame;
		private bool m_endOfFrame;
		private Func<bool> m_waitUntil;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_routine = routine;
			if (routine != null)
				m_stack.Push(routine);
		}

		internal bool WaitsForEndOfFrame
		{
			get { return m_endOfFrame; }
		}

		internal bool Ready
		{
			get
			{
				if (m_done)
					return false;
				if (m_waitUntil != null)
					return m_waitUntil();
				return Time.frameCount >= m_resumeFrame && Time.time >= m_resumeTime;
			}
		}

		internal void Stop()
		{
			m_done = true;
			m_owner.m_coroutines.Remove(this);
			PlayerLoop.s_coroutines.Remove(this);
		}

		internal void Step()
		{
			m_endOfFrame = false;
			m_waitUntil = null;
			m_resumeTime = 0f;
			m_resumeFrame = Time.frameCount + 1;
			while (!m_done)
			{
				if (m_stack.Count == 0)
				{
					Stop();
					return;
				}
				IEnumerator top = m_stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Stop();
					return;
				}
				if (m_done)
					return;
				if (!more)
				{
					m_stack.Pop();
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator)
				{
					m_stack.Push((IEnumerator)current);
					continue;
				}
				Wait(current);
				if (!PlayerLoop.s_coroutines.Contains(this))
					PlayerLoop.s_coroutines.Add(this);
				return;
			}
		}

		private void Wait(object current)
		{
			if (current is WaitForSeconds)
			{
				m_resumeTime = Time.time + ((WaitForSeconds)current).m_seconds;
				return;
			}
			if (current is WaitForEndOfFrame)
			{
				m_endOfFrame = true;
				return;
			}
			if (current is Coroutine)
			{
				Coroutine other = (Coroutine)current;
				m_waitUntil = () => other.m_done;
				return;
			}
			if (current == null)
				return;
			PropertyInfo isDone = current.GetType().GetProperty("isDone");
			if (isDone != null && isDone.PropertyType == typeof(bool))
				m_waitUntil = () => (bool)isDone.GetValue(current, null);
		}
	}
}
