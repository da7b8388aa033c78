/*
 * Exposes FollowTarget to Lua as a table of C callbacks that read and write its instance fields,
 * its static camera and cull settings, and call its SetVisible and SetAng methods. Instance
 * callbacks take the target object at Lua stack slot 1 and any new value at slot 2. Static
 * callbacks take their value at slot 1. Register must run before SetMtLink, because SetMtLink
 * reads the mtFollowTarget global that Register stores and links it to mtpMonoBehaviour.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

namespace LuaInterface
{
	public class LuaFollowTarget
	{
		/// <summary>
		/// Points at the same dictionary instance as LuaStatic.objs, so get_isnil sees every entry
		/// the shared bridge code adds or removes, keyed by a userdata pointer widened to long.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_Host(IntPtr L)
		{
			// A missing object or one of another type gives null here and takes the error path.
			// Every instance callback below repeats this guard before touching fields.
			FollowTarget followTarget = Funcs.GetObj(L, 1) as FollowTarget;
			if (followTarget == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				// The return that follows only matters if lua_error hands control back; the error
				// is what Lua code sees.
				LuaDLL.lua_error(L);
				return 1;
			}
			if (followTarget.Host == null)
			{
				// Pushes through the same helper with an empty type name, so Lua still receives
				// one result when Host is unset.
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, followTarget.Host, "GameObject");
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_target(IntPtr L)
		{
			FollowTarget followTarget = Funcs.GetObj(L, 1) as FollowTarget;
			if (followTarget == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (followTarget.target == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, followTarget.target, "Transform");
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_target(IntPtr L)
		{
			FollowTarget followTarget = Funcs.GetObj(L, 1) as FollowTarget;
			if (followTarget == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Lua nil clears the field. Any other value goes through a Transform cast, so a
			// userdata wrapping a different type throws InvalidCastException instead of being
			// stored.
			if (!LuaDLL.lua_isnil(L, 2))
			{
				followTarget.target = (Transform)Funcs.GetObj(L, 2);
			}
			else
			{
				followTarget.target = null;
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_gameCamera(IntPtr L)
		{
			// Reads a static field and takes no object argument, so one camera is shared by all
			// FollowTarget instances.
			if (FollowTarget.gameCamera == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, FollowTarget.gameCamera, "Camera");
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_gameCamera(IntPtr L)
		{
			// Takes the value at slot 1 because the static setters are called without an instance.
			// Passing an instance first would make it the value.
			if (!LuaDLL.lua_isnil(L, 1))
			{
				FollowTarget.gameCamera = (Camera)Funcs.GetObj(L, 1);
			}
			else
			{
				FollowTarget.gameCamera = null;
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_uiCamera(IntPtr L)
		{
			if (FollowTarget.uiCamera == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, FollowTarget.uiCamera, "Camera");
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_uiCamera(IntPtr L)
		{
			if (!LuaDLL.lua_isnil(L, 1))
			{
				FollowTarget.uiCamera = (Camera)Funcs.GetObj(L, 1);
			}
			else
			{
				FollowTarget.uiCamera = null;
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_plane(IntPtr L)
		{
			FollowTarget followTarget = Funcs.GetObj(L, 1) as FollowTarget;
			if (followTarget == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (followTarget.plane == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, followTarget.plane, "ECComponentPlane");
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_plane(IntPtr L)
		{
			FollowTarget followTarget = Funcs.GetObj(L, 1) as FollowTarget;
			if (followTarget == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L, 2))
			{
				// Same nil-clears rule as set_target, with the cast to ECComponentPlane.
				followTarget.plane = (ECComponentPlane)Funcs.GetObj(L, 2);
			}
			else
			{
				followTarget.plane = null;
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_disableIfInvisible(IntPtr L)
		{
			FollowTarget followTarget = Funcs.GetObj(L, 1) as FollowTarget;
			if (followTarget == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, followTarget.disableIfInvisible);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_disableIfInvisible(IntPtr L)
		{
			FollowTarget followTarget = Funcs.GetObj(L, 1) as FollowTarget;
			if (followTarget == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Uses Lua truthiness: only nil and false become false, so 0 or an empty string still
			// sets true.
			followTarget.disableIfInvisible = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_enableAll(IntPtr L)
		{
			FollowTarget followTarget = Funcs.GetObj(L, 1) as FollowTarget;
			if (followTarget == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, followTarget.enableAll);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_enableAll(IntPtr L)
		{
			FollowTarget followTarget = Funcs.GetObj(L, 1) as FollowTarget;
			if (followTarget == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			followTarget.enableAll = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_cullDistance(IntPtr L)
		{
			LuaDLL.lua_pushnumber(L, FollowTarget.cullDistance);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_cullDistance(IntPtr L)
		{
			// Converts the Lua double to float. For example, 12.5 is stored as 12.5f, and a
			// non-numeric value such as a table reads as 0 under standard lua_tonumber.
			FollowTarget.cullDistance = (float)LuaDLL.lua_tonumber(L, 1);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_cullZDepth(IntPtr L)
		{
			LuaDLL.lua_pushnumber(L, FollowTarget.cullZDepth);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_cullZDepth(IntPtr L)
		{
			FollowTarget.cullZDepth = (float)LuaDLL.lua_tonumber(L, 1);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int SetVisible(IntPtr L)
		{
			FollowTarget followTarget = Funcs.GetObj(L, 1) as FollowTarget;
			if (followTarget == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			bool v = false;
			// The false default is overwritten at once. A missing second argument reads as nil and
			// therefore as false.
			v = LuaDLL.lua_toboolean(L, 2);
			followTarget.SetVisible(v);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int SetAng(IntPtr L)
		{
			FollowTarget followTarget = Funcs.GetObj(L, 1) as FollowTarget;
			if (followTarget == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			float v = 0f;
			// A missing or non-numeric angle reaches SetAng as 0f.
			v = (float)LuaDLL.lua_tonumber(L, 2);
			followTarget.SetAng(v);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L)
		{
			// Uses the raw userdata address as the lookup key instead of going through
			// Funcs.GetObj, so it works when the wrapped object is gone.
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			FollowTarget followTarget = null;
			object value = null;
			// Pushes true when the pointer has no entry or maps to null. A non-null entry that is
			// not a FollowTarget makes the cast throw.
			if (objs.TryGetValue(ptr.ToInt64(), out value))
			{
				followTarget = (FollowTarget)value;
				LuaDLL.lua_pushboolean(L, followTarget == null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}

		public static void Register(IntPtr L)
		{
			// Builds the method table that stays on the stack while each
			// pushstdcallcfunction/setfield pair adds one entry at index -2.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_Host);
			LuaDLL.lua_setfield(L, -2, "get_Host");
			LuaDLL.lua_pushstdcallcfunction(L, get_target);
			LuaDLL.lua_setfield(L, -2, "get_target");
			LuaDLL.lua_pushstdcallcfunction(L, set_target);
			LuaDLL.lua_setfield(L, -2, "set_target");
			LuaDLL.lua_pushstdcallcfunction(L, get_gameCamera);
			LuaDLL.lua_setfield(L, -2, "get_gameCamera");
			LuaDLL.lua_pushstdcallcfunction(L, set_gameCamera);
			LuaDLL.lua_setfield(L, -2, "set_gameCamera");
			LuaDLL.lua_pushstdcallcfunction(L, get_uiCamera);
			LuaDLL.lua_setfield(L, -2, "get_uiCamera");
			LuaDLL.lua_pushstdcallcfunction(L, set_uiCamera);
			LuaDLL.lua_setfield(L, -2, "set_uiCamera");
			LuaDLL.lua_pushstdcallcfunction(L, get_plane);
			LuaDLL.lua_setfield(L, -2, "get_plane");
			LuaDLL.lua_pushstdcallcfunction(L, set_plane);
			LuaDLL.lua_setfield(L, -2, "set_plane");
			LuaDLL.lua_pushstdcallcfunction(L, get_disableIfInvisible);
			LuaDLL.lua_setfield(L, -2, "get_disableIfInvisible");
			LuaDLL.lua_pushstdcallcfunction(L, set_disableIfInvisible);
			LuaDLL.lua_setfield(L, -2, "set_disableIfInvisible");
			LuaDLL.lua_pushstdcallcfunction(L, get_enableAll);
			LuaDLL.lua_setfield(L, -2, "get_enableAll");
			LuaDLL.lua_pushstdcallcfunction(L, set_enableAll);
			LuaDLL.lua_setfield(L, -2, "set_enableAll");
			LuaDLL.lua_pushstdcallcfunction(L, get_cullDistance);
			LuaDLL.lua_setfield(L, -2, "get_cullDistance");
			LuaDLL.lua_pushstdcallcfunction(L, set_cullDistance);
			LuaDLL.lua_setfield(L, -2, "set_cullDistance");
			LuaDLL.lua_pushstdcallcfunction(L, get_cullZDepth);
			LuaDLL.lua_setfield(L, -2, "get_cullZDepth");
			LuaDLL.lua_pushstdcallcfunction(L, set_cullZDepth);
			LuaDLL.lua_setfield(L, -2, "set_cullZDepth");
			LuaDLL.lua_pushstdcallcfunction(L, SetVisible);
			LuaDLL.lua_setfield(L, -2, "SetVisible");
			LuaDLL.lua_pushstdcallcfunction(L, SetAng);
			LuaDLL.lua_setfield(L, -2, "SetAng");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			// unbind maps to the shared LuaStatic frame-cache removal rather than a
			// FollowTarget-specific callback.
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			// Copies the table before setglobal pops it, so the original stays at the top for the
			// __index step below.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtFollowTarget");
			// Creates a second table whose __index is the method table, published as
			// mtpFollowTarget. Field lookups on objects using it fall through to the callbacks
			// above.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpFollowTarget");
			// Pops the method table, leaving the stack as it was on entry.
			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtFollowTarget");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			// Makes mtpMonoBehaviour the metatable of mtFollowTarget, so names missing here are
			// looked up through the MonoBehaviour chain.
			LuaDLL.lua_setmetatable(L, -2);
			// Starts the table later published as the global FollowTarget. It carries the type
			// name and __gc hook for GameObjectGC.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "FollowTarget");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			// An empty table that becomes the metatable of the FollowTarget global once
			// createcstable has run.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// Each pushvalue at -4 copies the next of the three tables, because every push shifts
			// them down one slot. The call receives mtFollowTarget, the FollowTarget table and the
			// empty metatable, in that order.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// The pcall takes its three arguments and the function off the stack and asks for no
			// results, so the three tables are again on top.
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// Pops the empty table and installs it as the metatable of the FollowTarget table.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "FollowTarget");
			// Removes mtFollowTarget, the last value this method left on the stack.
			LuaDLL.lua_pop(L, 1);
		}
	}
}
