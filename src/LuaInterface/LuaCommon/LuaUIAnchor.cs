/*
 * Exposes members of a UIAnchor object to Lua as C callbacks: each getter reads the object from
 * stack slot 1 and pushes one value, and each setter reads the new value from slot 2. Register
 * collects these callbacks, plus get_isnil and unbind, into one table stored as global mtUIAnchor,
 * and stores a second table whose __index is that table as global mtpUIAnchor. SetMtLink must run
 * after Register and after mtpMonoBehaviour has been set. It gives mtUIAnchor the metatable
 * mtpMonoBehaviour and publishes the global UIAnchor table. Objects are resolved through
 * Funcs.GetObj, and get_isnil checks the shared objs map.
 */
using System;

namespace LuaInterface
{
	public class LuaUIAnchor
	{
		public LuaUIAnchor()
		{
		}

		/// <summary>
		/// The same dictionary instance as LuaStatic.objs, keyed by a userdata address converted to
		/// long, so get_isnil sees every object the shared binder has recorded.
		/// </summary>
		public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;

		//"uiCamera", get_uiCamera, set_uiCamera
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_uiCamera(IntPtr L)
		{
			// The `as` cast makes a missing argument and an object of another type both end up as
			// null, and both are handled by the check below.
			UIAnchor o = Funcs.GetObj(L,1) as UIAnchor;
			if(o == null)
			{
				// A nil or wrong self is turned into a Lua error here rather than being
				// dereferenced; the return value after lua_error only satisfies the compiler.
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if(o.uiCamera == null)
			{
				// A null camera is passed to the binder with an empty type name instead of
				// "Camera".
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			}
			else
			{
			LuaStatic.addGameObject2Lua(L,o.uiCamera,"Camera");
			}
			// The return value is the number of results pushed for Lua, so getters return 1 and
			// setters return 0.
			return 1;
		}
		//"uiCamera", get_uiCamera, set_uiCamera
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_uiCamera(IntPtr L)
		{
			UIAnchor o = Funcs.GetObj(L,1) as UIAnchor;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Passing nil from Lua clears the reference. Any other value is resolved to an object
			// and direct-cast, so an object of the wrong type throws InvalidCastException instead
			// of being stored as null.
			if(!LuaDLL.lua_isnil(L,2))
			{
					o.uiCamera = (UnityEngine.Camera)Funcs.GetObj(L,2);
			}
			else
			{
					o.uiCamera = null;
			}
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_container(IntPtr L)
		{
			UIAnchor o = Funcs.GetObj(L,1) as UIAnchor;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if(o.container == null)
			{
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			}
			else
			{
			LuaStatic.addGameObject2Lua(L,o.container,"GameObject");
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_container(IntPtr L)
		{
			UIAnchor o = Funcs.GetObj(L,1) as UIAnchor;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if(!LuaDLL.lua_isnil(L,2))
			{
					o.container = (UnityEngine.GameObject)Funcs.GetObj(L,2);
			}
			else
			{
					o.container = null;
			}
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_side(IntPtr L)
		{
			UIAnchor.Side v;
			UIAnchor o = Funcs.GetObj(L,1) as UIAnchor;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			v = o.side;
			// The enum crosses to Lua as its underlying integer value, for example a member with
			// value 2 is pushed as 2.
			LuaDLL.lua_pushinteger(L,(int)v);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_side(IntPtr L)
		{
			UIAnchor o = Funcs.GetObj(L,1) as UIAnchor;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
				 int v;
				// The integer is cast back to UIAnchor.Side as given, with no check that a member
				// has that value.
				v = (int)LuaDLL.lua_tointeger(L,2);
			o.side = (UIAnchor.Side)v;
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_runOnlyOnce(IntPtr L)
		{
			UIAnchor o = Funcs.GetObj(L,1) as UIAnchor;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L,o.runOnlyOnce);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_runOnlyOnce(IntPtr L)
		{
			UIAnchor o = Funcs.GetObj(L,1) as UIAnchor;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
				 bool v;
				// Lua truthiness applies: nil and false give false, and any other value, including
				// 0, gives true.
				v = LuaDLL.lua_toboolean(L,2);
			o.runOnlyOnce = v;
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_relativeOffset(IntPtr L)
		{
			UnityEngine.Vector2 v;
			UIAnchor o = Funcs.GetObj(L,1) as UIAnchor;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			v = o.relativeOffset;
			// The Vector2 is pushed by the shared LuaStatic helper; set_relativeOffset reads it
			// back with the matching ReadVector2FromLua.
			LuaStatic.WriteVector2ToLua(L,v);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_relativeOffset(IntPtr L)
		{
			UIAnchor o = Funcs.GetObj(L,1) as UIAnchor;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			UnityEngine.Vector2 v = new UnityEngine.Vector2();
				v = (UnityEngine.Vector2)LuaStatic.ReadVector2FromLua(L,2);
			o.relativeOffset = v;
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_pixelOffset(IntPtr L)
		{
			UnityEngine.Vector2 v;
			UIAnchor o = Funcs.GetObj(L,1) as UIAnchor;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			v = o.pixelOffset;
			LuaStatic.WriteVector2ToLua(L,v);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_pixelOffset(IntPtr L)
		{
			UIAnchor o = Funcs.GetObj(L,1) as UIAnchor;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			UnityEngine.Vector2 v = new UnityEngine.Vector2();
				v = (UnityEngine.Vector2)LuaStatic.ReadVector2FromLua(L,2);
			o.pixelOffset = v;
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L)
		{
			// The userdata address is the key into objs, so a value that is not userdata gives a
			// pointer that is not found.
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			UIAnchor o = null;
			
			object tempobj;
			// The result is true when the address has no entry, or when its stored reference
			// compares equal to null.
			if (objs.TryGetValue(ptr.ToInt64(), out tempobj))
			{
				o = (UIAnchor)tempobj;
				LuaDLL.lua_pushboolean(L, o == null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
			
			return 1;
		}

		/// <summary>
		/// Stack trace: the method table T is built first and filled by each setfield pair. It is
		/// copied and stored as mtUIAnchor, then a new table P is created with P.__index = T, P is
		/// stored as mtpUIAnchor, and the final pop removes T. This leaves the stack as it was
		/// found.
		/// </summary>
		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			
			LuaDLL.lua_pushstdcallcfunction(L,get_uiCamera);
			LuaDLL.lua_setfield(L,-2,"get_uiCamera");
			
			LuaDLL.lua_pushstdcallcfunction(L,set_uiCamera);
			LuaDLL.lua_setfield(L,-2,"set_uiCamera");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_container);
			LuaDLL.lua_setfield(L,-2,"get_container");
			
			LuaDLL.lua_pushstdcallcfunction(L,set_container);
			LuaDLL.lua_setfield(L,-2,"set_container");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_side);
			LuaDLL.lua_setfield(L,-2,"get_side");
			
			LuaDLL.lua_pushstdcallcfunction(L,set_side);
			LuaDLL.lua_setfield(L,-2,"set_side");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_runOnlyOnce);
			LuaDLL.lua_setfield(L,-2,"get_runOnlyOnce");
			
			LuaDLL.lua_pushstdcallcfunction(L,set_runOnlyOnce);
			LuaDLL.lua_setfield(L,-2,"set_runOnlyOnce");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_relativeOffset);
			LuaDLL.lua_setfield(L,-2,"get_relativeOffset");
			
			LuaDLL.lua_pushstdcallcfunction(L,set_relativeOffset);
			LuaDLL.lua_setfield(L,-2,"set_relativeOffset");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_pixelOffset);
			LuaDLL.lua_setfield(L,-2,"get_pixelOffset");
			
			LuaDLL.lua_pushstdcallcfunction(L,set_pixelOffset);
			LuaDLL.lua_setfield(L,-2,"set_pixelOffset");
			
		LuaDLL.lua_pushstdcallcfunction(L,get_isnil);
		LuaDLL.lua_setfield(L,-2,"get_isnil");
			
			// unbind maps to the shared LuaStatic.removeGameObjectFrameCache callback rather than
			// to a UIAnchor-specific one.
			LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L,-2,"unbind");
			LuaDLL.lua_pushvalue(L,-1);
			LuaDLL.lua_setglobal(L,"mtUIAnchor");
			
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L,-2);
			LuaDLL.lua_setfield(L,-2,"__index");
			
			LuaDLL.lua_setglobal(L,"mtpUIAnchor");
			LuaDLL.lua_pop(L,1);
		}

		public static void SetMtLink(IntPtr L)
		{
			
			LuaDLL.lua_getglobal(L,"mtUIAnchor");
			LuaDLL.lua_getglobal(L,"mtpMonoBehaviour");
			// This sets mtpMonoBehaviour as the metatable of mtUIAnchor. If that global is still
			// nil, the call does not link anything, which is why the order of calls matters.
			LuaDLL.lua_setmetatable(L,-2);
			// This is table M, which receives the type name and the __gc hook and later becomes
			// the global UIAnchor.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L,"UIAnchor");
			LuaDLL.lua_setfield(L,-2,"name");
			LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L,-2,"__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L,"createcstable");
			// The three pushes, each at -4, copy T, M and the new table G in that order, so
			// createcstable is called as createcstable(T, M, G). Its results are discarded.
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pcall(L,3,0,0);
			// This pops G and makes it the metatable of M, which is at -2.
			LuaDLL.lua_setmetatable(L,-2);
			LuaDLL.lua_setglobal(L,"UIAnchor");
			// After UIAnchor is set, only T is left on the stack, and this pop removes it.
			LuaDLL.lua_pop(L,1);
		}
	}
}
