/*
 * Exposes Unity Transform properties and methods to a Lua state as native callbacks that read
 * their arguments from the Lua stack and push results back onto it. Every callback first resolves
 * stack slot 1 to a Transform; if that fails it builds a traceback and raises a Lua error instead
 * of touching the object. Vectors cross the boundary through LuaStatic.ReadVector3FromLua and
 * WriteVector3ToLua, while quaternions, matrices and transforms are pushed as wrapped objects by
 * addGameObject2Lua with a type name. Register publishes the callbacks as the globals mtTransform
 * and mtpTransform, and SetMtLink reads mtTransform back, so Register has to run before it.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

namespace LuaInterface
{
	/// <summary>
	/// Holds only static callbacks plus the registration code; no instance state exists, and every
	/// callback works purely on the Lua state passed to it.
	/// </summary>
	public class LuaTransform
	{
		/// <summary>
		/// This is the same dictionary instance as LuaStatic.objs, since only the reference is
		/// copied. Its keys are the userdata addresses that get_isnil looks up directly.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		/// <summary>
		/// Getter pattern repeated below: slot 1 is the Lua-side self object, and the return value
		/// is the number of results pushed, here one integer.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_childCount(IntPtr L)
		{
			// The "as" cast yields null both when the lookup fails and when the object is not a
			// Transform. Unity's overloaded == also makes a destroyed Transform compare equal to
			// null, so destroyed objects take the error path too.
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				// The traceback is built with the fixed message "nullobj call" so the Lua error
				// carries a stack trace rather than failing silently.
				LuaStatic.traceback(L, "nullobj call");
				// The return after lua_error is reached only if the error call comes back to C#.
				LuaDLL.lua_error(L);
				return 1;
			}
			// childCount counts direct children only, not deeper descendants.
			LuaDLL.lua_pushinteger(L, transform.childCount);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_eulerAngles(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// eulerAngles are world-space angles in degrees, written to Lua by the shared Vector3
			// helper.
			LuaStatic.WriteVector3ToLua(L, transform.eulerAngles);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_eulerAngles(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			Vector3 eulerAngles = default(Vector3);
			// Stack slot 2 holds the new value. The default(Vector3) assigned just above is always
			// overwritten here.
			eulerAngles = LuaStatic.ReadVector3FromLua(L, 2);
			transform.eulerAngles = eulerAngles;
			// Setters push nothing, so they report zero results to Lua.
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_forward(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.WriteVector3ToLua(L, transform.forward);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_forward(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			Vector3 forward = default(Vector3);
			forward = LuaStatic.ReadVector3FromLua(L, 2);
			// Assigning forward rotates the transform so that its local z axis points along the
			// given vector.
			transform.forward = forward;
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_hasChanged(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// hasChanged is pushed as a Lua boolean and is not reset by reading it.
			LuaDLL.lua_pushboolean(L, transform.hasChanged);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_hasChanged(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// lua_toboolean follows Lua truthiness: nil and false become false, and everything
			// else becomes true. For example, passing the number 0 sets hasChanged to true.
			transform.hasChanged = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_localEulerAngles(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// localEulerAngles are relative to the parent, unlike get_eulerAngles, which reports
			// world angles.
			LuaStatic.WriteVector3ToLua(L, transform.localEulerAngles);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_localEulerAngles(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			Vector3 localEulerAngles = default(Vector3);
			localEulerAngles = LuaStatic.ReadVector3FromLua(L, 2);
			transform.localEulerAngles = localEulerAngles;
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_localPosition(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// localPosition is relative to the parent; for a transform with no parent it matches
			// position.
			LuaStatic.WriteVector3ToLua(L, transform.localPosition);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_localPosition(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			Vector3 localPosition = default(Vector3);
			localPosition = LuaStatic.ReadVector3FromLua(L, 2);
			transform.localPosition = localPosition;
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_localRotation(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Rotations do not use the Vector3 path; they are pushed as a wrapped object tagged
			// "Quaternion".
			LuaStatic.addGameObject2Lua(L, transform.localRotation, "Quaternion");
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_localRotation(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// A nil argument skips the lookup and stores default(Quaternion) instead.
			if (!LuaDLL.lua_isnil(L, 2))
			{
				// This is an unboxing cast, so it throws if the object found at slot 2 is not a
				// boxed Quaternion.
				transform.localRotation = (Quaternion)Funcs.GetObj(L, 2);
			}
			else
			{
				transform.localRotation = default(Quaternion);
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_localScale(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// localScale is the scale relative to the parent and, unlike lossyScale, can be
			// written back through set_localScale.
			LuaStatic.WriteVector3ToLua(L, transform.localScale);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_localScale(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			Vector3 localScale = default(Vector3);
			localScale = LuaStatic.ReadVector3FromLua(L, 2);
			transform.localScale = localScale;
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_localToWorldMatrix(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The matrix travels as a wrapped object tagged "Matrix4x4", not as separate numbers.
			LuaStatic.addGameObject2Lua(L, transform.localToWorldMatrix, "Matrix4x4");
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_lossyScale(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// lossyScale is the approximate world scale. No setter for it is registered.
			LuaStatic.WriteVector3ToLua(L, transform.lossyScale);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_parent(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// A null parent is pushed through the same helper with a null object and an empty type
			// name, so Lua still receives exactly one result.
			if (transform.parent == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, transform.parent, "Transform");
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_parent(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L, 2))
			{
				// The reference cast throws for a non-Transform object. A null lookup result
				// passes through and unparents the transform.
				transform.parent = (Transform)Funcs.GetObj(L, 2);
			}
			else
			{
				// Setting the parent property keeps the world position, unlike SetParent below
				// when its third argument is false or missing.
				transform.parent = null;
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_position(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.WriteVector3ToLua(L, transform.position);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_position(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			Vector3 position = default(Vector3);
			position = LuaStatic.ReadVector3FromLua(L, 2);
			transform.position = position;
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_right(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.WriteVector3ToLua(L, transform.right);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_right(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			Vector3 right = default(Vector3);
			right = LuaStatic.ReadVector3FromLua(L, 2);
			transform.right = right;
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_root(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// For a transform without a parent, Unity's root returns the transform itself.
			if (transform.root == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, transform.root, "Transform");
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_rotation(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				// The error branch matches the getters above; only the result type differs.
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// World rotation is wrapped as a Quaternion object, like the result of
			// get_localRotation.
			LuaStatic.addGameObject2Lua(L, transform.rotation, "Quaternion");
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_rotation(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L, 2))
			{
				// This uses the same unboxing cast as set_localRotation, so slot 2 must hold a
				// boxed Quaternion.
				transform.rotation = (Quaternion)Funcs.GetObj(L, 2);
			}
			else
			{
				transform.rotation = default(Quaternion);
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_up(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.WriteVector3ToLua(L, transform.up);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_up(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			Vector3 up = default(Vector3);
			up = LuaStatic.ReadVector3FromLua(L, 2);
			// Assigning up rotates the transform so that its local y axis points along the given
			// vector.
			transform.up = up;
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_worldToLocalMatrix(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// This is the inverse of the matrix from get_localToWorldMatrix and is wrapped the
			// same way.
			LuaStatic.addGameObject2Lua(L, transform.worldToLocalMatrix, "Matrix4x4");
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int DetachChildren(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// DetachChildren unparents every direct child; the children keep their world
			// positions.
			transform.DetachChildren();
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Find(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string n = null;
			n = LuaDLL.lua_tostring(L, 2);
			// Unity's Find matches direct children by name, and a slash-separated path such as
			// "a/b" walks deeper.
			Transform transform2 = transform.Find(n);
			// The type name sent to Lua defaults to the runtime type, for example "RectTransform"
			// for a UI element. An optional string in slot 3 overrides it, and because
			// lua_isstring is also true for numbers, passing 5 yields the name "5".
			string text = ((transform2 != null) ? transform2.GetType().Name : string.Empty);
			if (LuaDLL.lua_isstring(L, 3))
			{
				text = LuaDLL.lua_tostring(L, 3);
			}
			if (transform2 == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, transform2, text);
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int GetChild(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int index = 0;
			// lua_tointeger gives 0 for a missing or non-numeric argument. Unity throws for an
			// out-of-range index rather than returning null.
			index = LuaDLL.lua_tointeger(L, 2);
			Transform transform2 = transform.GetChild(index);
			// The type name is chosen the same way as in Find: the runtime type first, then an
			// optional override from slot 3.
			string text = ((transform2 != null) ? transform2.GetType().Name : string.Empty);
			if (LuaDLL.lua_isstring(L, 3))
			{
				text = LuaDLL.lua_tostring(L, 3);
			}
			if (transform2 == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, transform2, text);
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int InverseTransformDirection(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			Vector3 direction = default(Vector3);
			Vector3 direction2 = default(Vector3);
			direction2 = LuaStatic.ReadVector3FromLua(L, 2);
			direction = direction2;
			// A direction is affected only by rotation, so position and scale do not change this
			// result.
			Vector3 v = transform.InverseTransformDirection(direction);
			LuaStatic.WriteVector3ToLua(L, v);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int InverseTransformPoint(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			Vector3 position = default(Vector3);
			Vector3 position2 = default(Vector3);
			position2 = LuaStatic.ReadVector3FromLua(L, 2);
			position = position2;
			// Unlike the direction variant, a point is transformed by position, rotation and
			// scale.
			Vector3 v = transform.InverseTransformPoint(position);
			LuaStatic.WriteVector3ToLua(L, v);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int IsChildOf(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			Transform parent = null;
			// As in set_parent, nil in slot 2 produces a null argument instead of a lookup.
			if (!LuaDLL.lua_isnil(L, 2))
			{
				parent = (Transform)Funcs.GetObj(L, 2);
			}
			else
			{
				parent = null;
			}
			// Unity also reports true when the two transforms are the same object, not just for
			// descendants.
			bool flag = transform.IsChildOf(parent);
			LuaDLL.lua_pushboolean(L, flag);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int LookAt(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			Vector3 target = default(Vector3);
			Vector3 target2 = default(Vector3);
			target2 = LuaStatic.ReadVector3FromLua(L, 2);
			target = target2;
			Vector3 worldUp = default(Vector3);
			Vector3 worldUp2 = default(Vector3);
			// Slot 3 is always read as the world-up vector, so Lua callers must pass both the
			// target and the up vector.
			worldUp2 = LuaStatic.ReadVector3FromLua(L, 3);
			worldUp = worldUp2;
			transform.LookAt(target, worldUp);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Rotate(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			Vector3 eulerAngles = default(Vector3);
			Vector3 eulerAngles2 = default(Vector3);
			eulerAngles2 = LuaStatic.ReadVector3FromLua(L, 2);
			eulerAngles = eulerAngles2;
			Space relativeTo = Space.World;
			// The integer in slot 3 selects the Unity Space, where 0 is World and 1 is Self. A
			// missing argument converts to 0, so a call like Rotate(v) rotates around world axes,
			// while passing 1 uses local axes.
			relativeTo = (Space)LuaDLL.lua_tointeger(L, 3);
			transform.Rotate(eulerAngles, relativeTo);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int RotateAround(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			Vector3 point = default(Vector3);
			Vector3 point2 = default(Vector3);
			point2 = LuaStatic.ReadVector3FromLua(L, 2);
			point = point2;
			Vector3 axis = default(Vector3);
			Vector3 axis2 = default(Vector3);
			axis2 = LuaStatic.ReadVector3FromLua(L, 3);
			axis = axis2;
			float angle = 0f;
			// The angle is in degrees; Lua's double is narrowed to float.
			angle = (float)LuaDLL.lua_tonumber(L, 4);
			transform.RotateAround(point, axis, angle);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int TransformDirection(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			Vector3 direction = default(Vector3);
			Vector3 direction2 = default(Vector3);
			direction2 = LuaStatic.ReadVector3FromLua(L, 2);
			direction = direction2;
			// This is the inverse of InverseTransformDirection: local-space direction in,
			// world-space direction out, unaffected by scale.
			Vector3 v = transform.TransformDirection(direction);
			LuaStatic.WriteVector3ToLua(L, v);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int TransformPoint(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			Vector3 position = default(Vector3);
			Vector3 position2 = default(Vector3);
			position2 = LuaStatic.ReadVector3FromLua(L, 2);
			position = position2;
			// The local point is converted to world space, including position and scale.
			Vector3 v = transform.TransformPoint(position);
			LuaStatic.WriteVector3ToLua(L, v);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Translate(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			Vector3 position = default(Vector3);
			Vector3 position2 = default(Vector3);
			position2 = LuaStatic.ReadVector3FromLua(L, 2);
			position = position2;
			Space relativeTo = Space.World;
			// Space is decoded exactly as in Rotate, so an omitted third argument moves along
			// world axes.
			relativeTo = (Space)LuaDLL.lua_tointeger(L, 3);
			transform.Translate(position, relativeTo);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int SetParent(IntPtr L)
		{
			Transform transform = Funcs.GetObj(L, 1) as Transform;
			if (transform == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			Transform parent = null;
			if (!LuaDLL.lua_isnil(L, 2))
			{
				parent = (Transform)Funcs.GetObj(L, 2);
			}
			else
			{
				parent = null;
			}
			bool worldPositionStays = false;
			// lua_toboolean yields false for a missing argument, so SetParent(p) keeps local
			// values and the world position may jump.
			worldPositionStays = LuaDLL.lua_toboolean(L, 3);
			transform.SetParent(parent, worldPositionStays);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L)
		{
			// get_isnil bypasses Funcs.GetObj and looks up the raw userdata address in objs.
			IntPtr uData = LuaDLL.lua_touserdata(L, 1);
			Transform transform = null;
			object value = null;
			if (objs.TryGetValue(uData.ToInt64(), out value))
			{
				// Unity's == is applied after the cast, so an entry whose Transform was destroyed
				// still reports true.
				transform = (Transform)value;
				LuaDLL.lua_pushboolean(L, transform == null);
			}
			else
			{
				// An address with no entry in objs is treated as nil as well.
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}

		/// <summary>
		/// Builds the method table from the callbacks above, using keys identical to the method
		/// names, and adds "unbind" for LuaStatic.removeGameObjectFrameCache.
		/// </summary>
		public static void Register(IntPtr L)
		{
			// The new table stays at the top of the stack; each push and setfield pair with index
			// -2 stores one function into it and pops that function.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_childCount);
			LuaDLL.lua_setfield(L, -2, "get_childCount");
			LuaDLL.lua_pushstdcallcfunction(L, get_eulerAngles);
			LuaDLL.lua_setfield(L, -2, "get_eulerAngles");
			LuaDLL.lua_pushstdcallcfunction(L, set_eulerAngles);
			LuaDLL.lua_setfield(L, -2, "set_eulerAngles");
			LuaDLL.lua_pushstdcallcfunction(L, get_forward);
			LuaDLL.lua_setfield(L, -2, "get_forward");
			LuaDLL.lua_pushstdcallcfunction(L, set_forward);
			LuaDLL.lua_setfield(L, -2, "set_forward");
			LuaDLL.lua_pushstdcallcfunction(L, get_hasChanged);
			LuaDLL.lua_setfield(L, -2, "get_hasChanged");
			LuaDLL.lua_pushstdcallcfunction(L, set_hasChanged);
			LuaDLL.lua_setfield(L, -2, "set_hasChanged");
			LuaDLL.lua_pushstdcallcfunction(L, get_localEulerAngles);
			LuaDLL.lua_setfield(L, -2, "get_localEulerAngles");
			LuaDLL.lua_pushstdcallcfunction(L, set_localEulerAngles);
			LuaDLL.lua_setfield(L, -2, "set_localEulerAngles");
			LuaDLL.lua_pushstdcallcfunction(L, get_localPosition);
			LuaDLL.lua_setfield(L, -2, "get_localPosition");
			LuaDLL.lua_pushstdcallcfunction(L, set_localPosition);
			LuaDLL.lua_setfield(L, -2, "set_localPosition");
			LuaDLL.lua_pushstdcallcfunction(L, get_localRotation);
			LuaDLL.lua_setfield(L, -2, "get_localRotation");
			LuaDLL.lua_pushstdcallcfunction(L, set_localRotation);
			LuaDLL.lua_setfield(L, -2, "set_localRotation");
			LuaDLL.lua_pushstdcallcfunction(L, get_localScale);
			LuaDLL.lua_setfield(L, -2, "get_localScale");
			LuaDLL.lua_pushstdcallcfunction(L, set_localScale);
			LuaDLL.lua_setfield(L, -2, "set_localScale");
			LuaDLL.lua_pushstdcallcfunction(L, get_localToWorldMatrix);
			LuaDLL.lua_setfield(L, -2, "get_localToWorldMatrix");
			LuaDLL.lua_pushstdcallcfunction(L, get_lossyScale);
			LuaDLL.lua_setfield(L, -2, "get_lossyScale");
			LuaDLL.lua_pushstdcallcfunction(L, get_parent);
			LuaDLL.lua_setfield(L, -2, "get_parent");
			LuaDLL.lua_pushstdcallcfunction(L, set_parent);
			LuaDLL.lua_setfield(L, -2, "set_parent");
			LuaDLL.lua_pushstdcallcfunction(L, get_position);
			LuaDLL.lua_setfield(L, -2, "get_position");
			LuaDLL.lua_pushstdcallcfunction(L, set_position);
			LuaDLL.lua_setfield(L, -2, "set_position");
			LuaDLL.lua_pushstdcallcfunction(L, get_right);
			LuaDLL.lua_setfield(L, -2, "get_right");
			LuaDLL.lua_pushstdcallcfunction(L, set_right);
			LuaDLL.lua_setfield(L, -2, "set_right");
			LuaDLL.lua_pushstdcallcfunction(L, get_root);
			LuaDLL.lua_setfield(L, -2, "get_root");
			LuaDLL.lua_pushstdcallcfunction(L, get_rotation);
			LuaDLL.lua_setfield(L, -2, "get_rotation");
			LuaDLL.lua_pushstdcallcfunction(L, set_rotation);
			LuaDLL.lua_setfield(L, -2, "set_rotation");
			LuaDLL.lua_pushstdcallcfunction(L, get_up);
			LuaDLL.lua_setfield(L, -2, "get_up");
			LuaDLL.lua_pushstdcallcfunction(L, set_up);
			LuaDLL.lua_setfield(L, -2, "set_up");
			LuaDLL.lua_pushstdcallcfunction(L, get_worldToLocalMatrix);
			LuaDLL.lua_setfield(L, -2, "get_worldToLocalMatrix");
			LuaDLL.lua_pushstdcallcfunction(L, DetachChildren);
			LuaDLL.lua_setfield(L, -2, "DetachChildren");
			LuaDLL.lua_pushstdcallcfunction(L, Find);
			LuaDLL.lua_setfield(L, -2, "Find");
			LuaDLL.lua_pushstdcallcfunction(L, GetChild);
			LuaDLL.lua_setfield(L, -2, "GetChild");
			LuaDLL.lua_pushstdcallcfunction(L, InverseTransformDirection);
			LuaDLL.lua_setfield(L, -2, "InverseTransformDirection");
			LuaDLL.lua_pushstdcallcfunction(L, InverseTransformPoint);
			LuaDLL.lua_setfield(L, -2, "InverseTransformPoint");
			LuaDLL.lua_pushstdcallcfunction(L, IsChildOf);
			LuaDLL.lua_setfield(L, -2, "IsChildOf");
			LuaDLL.lua_pushstdcallcfunction(L, LookAt);
			LuaDLL.lua_setfield(L, -2, "LookAt");
			LuaDLL.lua_pushstdcallcfunction(L, Rotate);
			LuaDLL.lua_setfield(L, -2, "Rotate");
			LuaDLL.lua_pushstdcallcfunction(L, RotateAround);
			LuaDLL.lua_setfield(L, -2, "RotateAround");
			LuaDLL.lua_pushstdcallcfunction(L, TransformDirection);
			LuaDLL.lua_setfield(L, -2, "TransformDirection");
			LuaDLL.lua_pushstdcallcfunction(L, TransformPoint);
			LuaDLL.lua_setfield(L, -2, "TransformPoint");
			LuaDLL.lua_pushstdcallcfunction(L, Translate);
			LuaDLL.lua_setfield(L, -2, "Translate");
			LuaDLL.lua_pushstdcallcfunction(L, SetParent);
			LuaDLL.lua_setfield(L, -2, "SetParent");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			// setglobal pops a value, so a copy is pushed first to keep the table on the stack for
			// the next step.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtTransform");
			// A second table gets __index pointing at the method table, so mtpTransform can act as
			// a metatable that forwards missing keys to mtTransform.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpTransform");
			// Only the method table is left on the stack at this point; popping it restores the
			// caller's stack height.
			LuaDLL.lua_pop(L, 1);
		}

		/// <summary>
		/// Chains the Transform method table under mtpComponent and creates the global Transform
		/// table. It reads mtTransform, so it depends on Register having run first.
		/// </summary>
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtTransform");
			LuaDLL.lua_getglobal(L, "mtpComponent");
			// Stack is [mtTransform, mtpComponent]. Setting mtpComponent as the metatable of
			// mtTransform pops it, so lookups missing from mtTransform fall through to that
			// table's __index.
			LuaDLL.lua_setmetatable(L, -2);
			// This table becomes the global Transform. It carries the type name and the __gc hook
			// that routes collection to LuaStatic.GameObjectGC.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "Transform");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			// Stack is [mtTransform, M, G]. After the function push, each pushvalue at -4 copies
			// the next of those three tables in order, so createcstable receives (mtTransform, M,
			// G).
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// The call takes three arguments and keeps no results, so on success the stack returns
			// to [mtTransform, M, G].
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// G becomes the metatable of M and is popped. The setglobal that follows pops M into
			// the global Transform, and the final pop removes mtTransform.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "Transform");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
