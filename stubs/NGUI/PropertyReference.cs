// Stand-in for NGUI's PropertyReference: a field or property of a component named by string, read and written by reflection.
using System;
using System.Reflection;
using UnityEngine;

public class PropertyReference
{
	Component mTarget;
	string mName;
	FieldInfo mField = null;
	PropertyInfo mProperty = null;

	public Component target
	{
		get { return mTarget; }
		set
		{
			mTarget = value;
			Reset();
		}
	}

	public string name
	{
		get { return mName; }
		set
		{
			mName = value;
			Reset();
		}
	}

	public bool isValid { get { return mTarget != null && !string.IsNullOrEmpty(mName); } }

	public bool isEnabled
	{
		get
		{
			if (mTarget == null)
				return false;
			MonoBehaviour mb = mTarget as MonoBehaviour;
			return mb == null || mb.enabled;
		}
	}

	public Type GetPropertyType()
	{
		if (mProperty == null && mField == null && isValid)
			Cache();
		if (mProperty != null)
			return mProperty.PropertyType;
		if (mField != null)
			return mField.FieldType;
		return typeof(void);
	}

	public void Set(Component target, string methodName)
	{
		mTarget = target;
		mName = methodName;
		Reset();
	}

	public void Clear()
	{
		mTarget = null;
		mName = null;
		Reset();
	}

	public void Reset()
	{
		mField = null;
		mProperty = null;
	}

	public object Get()
	{
		if (mProperty == null && mField == null && isValid)
			Cache();
		if (mProperty != null)
			return mProperty.CanRead ? mProperty.GetValue(mTarget, null) : null;
		return mField != null ? mField.GetValue(mTarget) : null;
	}

	public bool Set(object value)
	{
		if (mProperty == null && mField == null && isValid)
			Cache();
		if (mProperty == null && mField == null)
			return false;
		Type to = GetPropertyType();
		// A null value passes this check and reaches SetValue with no exception handling; NGUI's
		// PropertyReference sets null inside a try block and returns false if that throws.
		if (!Convert(ref value, value != null ? value.GetType() : to, to))
		{
			Debug.LogError("Unable to convert " + (value != null ? value.GetType().ToString() : "null") + " to " + to);
			return false;
		}
		if (mField != null)
		{
			mField.SetValue(mTarget, value);
			return true;
		}
		if (mProperty.CanWrite)
		{
			mProperty.SetValue(mTarget, value, null);
			return true;
		}
		return false;
	}

	bool Cache()
	{
		Type type = mTarget.GetType();
		mField = type.GetField(mName);
		mProperty = type.GetProperty(mName);
		return mField != null || mProperty != null;
	}

	public static bool Convert(Type from, Type to)
	{
		object temp = null;
		return Convert(ref temp, from, to);
	}

	public static bool Convert(object value, Type to) { return Convert(ref value, value != null ? value.GetType() : to, to); }

	static bool Convert(ref object value, Type from, Type to)
	{
		if (to.IsAssignableFrom(from))
			return true;
		if (to == typeof(string))
		{
			value = value != null ? value.ToString() : "null";
			return true;
		}
		if (value == null)
			return false;
		if (to == typeof(int))
		{
			int i;
			if (from == typeof(string) && int.TryParse((string)value, out i))
			{
				value = i;
				return true;
			}
			if (from == typeof(float))
			{
				value = Mathf.RoundToInt((float)value);
				return true;
			}
		}
		else if (to == typeof(float))
		{
			float f;
			if (from == typeof(string) && float.TryParse((string)value, out f))
			{
				value = f;
				return true;
			}
		}
		return false;
	}
}
