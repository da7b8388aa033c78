/*
 * Makes CGLuaEventRotate callable from Lua. Rotate forwards a GameObject, a Vector3 and a float
 * taken from stack slots 2 to 4. get_isnil and unbind sit beside it in the method table that
 * Register stores as mtCGLuaEventRotate, with a proxy stored as mtpCGLuaEventRotate. SetMtLink
 * must follow the Register calls for this type and CGLuaEvent, because it reads mtCGLuaEventRotate
 * and mtpCGLuaEvent to chain the lookups and builds the global class table.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using LuaInterface;

    public class LuaCGLuaEventRotate
    {
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		public LuaCGLuaEventRotate()
		{
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Rotate(IntPtr L)
		{
			// The as cast turns both an unknown handle and an object of another type into null,
			// which triggers the traced error.
			CGLuaEventRotate obj = Funcs.GetObj(L, 1) as CGLuaEventRotate;
			if(obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");

				LuaDLL.lua_error(L);
				return 1;
			}
			GameObject arg0 = null;
			// Nil in slot 2 is passed as a null GameObject. Other values go through Funcs.GetObj
			// and an explicit cast to GameObject.
			if(!LuaDLL.lua_isnil(L, 2)) arg0 = (GameObject)Funcs.GetObj(L, 2); else arg0 = null;
			Vector3 arg1 = default(Vector3);
			arg1 = LuaStatic.ReadVector3FromLua(L, 3);
			Single arg2 = 0;
			// lua_tonumber converts numeric strings too, so "90" arrives as 90f. Non-numeric
			// values arrive as 0.
			arg2 = (float)LuaDLL.lua_tonumber(L, 4);
			obj.Rotate(arg0, arg1, arg2);
			// No values are pushed, so the Lua call returns nothing.
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L)
		{
			IntPtr oh = LuaDLL.lua_touserdata(L, 1);
			CGLuaEventRotate obj = null;
			object temp = null;
			// Lookup by the userdata's address in objs, without raising an error when the entry is
			// missing.
			if(LuaCGLuaEventRotate.objs.TryGetValue(oh.ToInt64(), out temp))
			{
				obj = (CGLuaEventRotate)temp;
				LuaDLL.lua_pushboolean(L, obj == null);
			}
			else LuaDLL.lua_pushboolean(L, true);
			return 1;
		}

        public static void Register(IntPtr L)
        {
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, Rotate);
			LuaDLL.lua_setfield(L, -2, "Rotate");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");

			// The duplicate goes to mtCGLuaEventRotate and the original stays on the stack for the
			// proxy's __index.
			LuaDLL.lua_pushvalue (L, -1);
			LuaDLL.lua_setglobal (L, "mtCGLuaEventRotate");

			LuaDLL.lua_newtable (L);
			LuaDLL.lua_pushvalue (L, -2);
			LuaDLL.lua_setfield (L, -2, "__index");
			LuaDLL.lua_setglobal (L, "mtpCGLuaEventRotate");

			// Removes the method table so Register leaves the stack balanced.
			LuaDLL.lua_pop (L, 1);
        }
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtCGLuaEventRotate");
			// Lookups absent from the CGLuaEventRotate methods continue through mtpCGLuaEvent.
			LuaDLL.lua_getglobal(L, "mtpCGLuaEvent");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "CGLuaEventRotate");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// createcstable is called through pcall with three arguments and zero results.
			// Afterwards the metatable carrying name and __gc is set on the class table.
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "CGLuaEventRotate");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
