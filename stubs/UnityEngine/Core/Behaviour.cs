// Stand-in for UnityEngine.Behaviour and MonoBehaviour: the life cycle (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy), Invoke and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		private static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
		private bool m_enabled = true;
		internal bool m_awoken;
		internal bool m_started;
		internal bool m_running;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
					return;
				m_enabled = value;
				if (m_gameObject == null || !m_gameObject.activeInHierarchy)
					return;
				if (value)
					Activate();
				else
					Deactivate();
			}
		}

		public bool isActiveAndEnabled
		{
			get { return m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy; }
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "::" + name;
			MethodInfo m;
			lock (s_methods)
			{
				if (s_methods.TryGetValue(key, out m))
					return m;
				for (Type t = type; t != null && m == null; t = t.BaseType)
				{
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (mi.Name == name && mi.GetParameters().Length <= 1)
						{
							m = mi;
							break;
						}
					}
				}
				s_methods[key] = m;
			}
			return m;
		}

		internal object Call(string name)
		{
			MethodInfo m = FindMethod(GetType(), name);
			if (m == null || m.GetParameters().Length != 0)
				return null;
			try
			{
				return m.Invoke(this, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal void Activate()
		{
			if (!m_awoken)
			{
				m_awoken = true;
				Call("Awake");
				if (m_destroyed || m_gameObject == null || !m_gameObject.activeInHierarchy)
					return;
			}
			if (m_enabled && !m_running)
			{
				m_running = true;
				PlayerLoop.Register(this);
				Call("OnEnable");
			}
		}

		internal void Deactivate()
		{
			if (!m_running)
				return;
			m_running = false;
			Call("OnDisable");
		}

		internal override void DestroyComponent()
		{
			if (m_awoken)
				Call("OnDestroy");
			base.DestroyComponent();
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();
		internal readonly List<InvokeEntry> m_invokes = new List<InvokeEntry>();

		/// <summary>
		/// Starts false in this stub, while Unity starts useGUILayout at true.
		/// </summary>
		public bool useGUILayout { get; set; }

		internal class InvokeEntry
		{
			public string method;
			public float time;
			public float repeat;
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine(this, routine);
			m_coroutines.Add(co);
			co.Step();
			return co;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = FindMethod(GetType(), methodName);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			Coroutine co = StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value }));
			co.m_methodName = methodName;
			return co;
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine)
		{
			return StartCoroutine(routine);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in m_coroutines.ToArray())
			{
				if (co.m_methodName == methodName)
					co.Stop();
			}
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine co in m_coroutines.ToArray())
			{
				if (co.m_routine == routine)
					co.Stop();
			}
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
				routine.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in m_coroutines.ToArray())
				co.Stop();
		}

		public void Invoke(string methodName, float time)
		{
			m_invokes.Add(new InvokeEntry { method = methodName, time = Time.time + time, repeat = -1f });
			PlayerLoop.Register(this);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			m_invokes.Add(new InvokeEntry { method = methodName, time = Time.time + time, repeat = repeatRate });
			PlayerLoop.Register(this);
		}

		public void CancelInvoke()
		{
			m_invokes.Clear();
		}

		public void CancelInvoke(string methodName)
		{
			m_invokes.RemoveAll(i => i.method == methodName);
		}

		public bool IsInvoking()
		{
			return m_invokes.Count > 0;
		}

		public bool IsInvoking(string methodName)
		{
			return m_invokes.Exists(i => i.method == methodName);
		}

		internal void RunInvokes()
		{
			foreach (InvokeEntry entry in m_invokes.ToArray())
			{
				if (entry.time > Time.time || !m_invokes.Contains(entry))
					continue;
				if (entry.repeat > 0f)
					entry.time += entry.repeat;
				else
					m_invokes.Remove(entry);
				Call(entry.method);
			}
		}

		internal override void DestroyComponent()
		{
			StopAllCoroutines();
			m_invokes.Clear();
			base.DestroyComponent();
		}
	}
}
