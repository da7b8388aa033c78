// Stand-in for NGUI's EventDelegate: a callback given as a delegate or as a target and method name, and the list helpers.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Wraps a no-argument void callback, given directly or looked up by name through the target's base
/// types on first Execute and then cached; the static helpers run a list, logging exceptions and
/// dropping one-shot entries, and add callbacks without duplicates.
/// </summary>
public class EventDelegate
{
	public delegate void Callback();

	MonoBehaviour mTarget;
	string mMethodName;
	Callback mCachedCallback;
	bool oneShot = false;

	public EventDelegate(Callback call)
	{
		mCachedCallback = call;
		mTarget = call.Target as MonoBehaviour;
		mMethodName = call.Method.Name;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	public bool isValid
	{
		get
		{
			if (mCachedCallback != null)
				return ReferenceEquals(mTarget, null) || mTarget != null;
			return mTarget != null && !string.IsNullOrEmpty(mMethodName);
		}
	}

	Callback Get()
	{
		if (mCachedCallback == null && mTarget != null && !string.IsNullOrEmpty(mMethodName))
		{
			for (System.Type t = mTarget.GetType(); t != null && mCachedCallback == null; t = t.BaseType)
			{
				MethodInfo mi = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
				if (mi != null && mi.ReturnType == typeof(void))
					mCachedCallback = (Callback)System.Delegate.CreateDelegate(typeof(Callback), mTarget, mi);
			}
			if (mCachedCallback == null)
				Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
		}
		return mCachedCallback;
	}

	public bool Execute()
	{
		Callback call = Get();
		if (call == null)
			return false;
		call();
		return true;
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
			return !isValid;
		if (obj is Callback)
		{
			Callback callback = (Callback)obj;
			if (mCachedCallback != null)
				return mCachedCallback.Equals(callback);
			return ReferenceEquals(mTarget, callback.Target) && string.Equals(mMethodName, callback.Method.Name);
		}
		EventDelegate del = obj as EventDelegate;
		if (del == null)
			return false;
		if (mCachedCallback != null && del.mCachedCallback != null)
			return mCachedCallback.Equals(del.mCachedCallback);
		return ReferenceEquals(mTarget, del.mTarget) && string.Equals(mMethodName, del.mMethodName);
	}

	public override int GetHashCode() { return 0; }

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
			return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				try
				{
					del.Execute();
				}
				catch (System.Exception ex) { Debug.LogException(ex); }
				if (i >= list.Count)
					break;
				if (list[i] != del)
					continue;
				if (del.oneShot)
				{
					list.RemoveAt(i);
					continue;
				}
			}
			++i;
		}
	}

	public static bool IsValid(List<EventDelegate> list)
	{
		if (list != null)
		{
			foreach (EventDelegate del in list)
				if (del != null && del.isValid)
					return true;
		}
		return false;
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

	/// <summary>
	/// NGUI's Add logs a warning when the list is null; this stub just returns null.
	/// </summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null)
			return null;
		foreach (EventDelegate existing in list)
			if (existing != null && existing.Equals(callback))
				return existing;
		EventDelegate del = new EventDelegate(callback);
		del.oneShot = oneShot;
		list.Add(del);
		return del;
	}
}
