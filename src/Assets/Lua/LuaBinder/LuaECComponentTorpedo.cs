/*
 * Lets Lua read and write an ECComponentTorpedo's integer t_Mode and check whether a bound
 * instance still exists. The getter and setter fetch the component from slot 1 and raise a Lua
 * error when it is missing or of another type. Register must run before SetMtLink, which chains
 * the callback table to MonoBehaviour's proxy and publishes the global ECComponentTorpedo.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaECComponentTorpedo
    {
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Pushes t_Mode as a Lua integer and returns 1 for one result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_t_Mode(IntPtr L)
        {
            ECComponentTorpedo obj = Funcs.GetObj(L, 1) as ECComponentTorpedo;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.t_Mode);
            return 1;
        }

        /// <summary>
        /// lua_tointeger gives 0 for a missing or non-numeric argument, so set_t_Mode(obj) stores
        /// 0, and a fractional number is converted by Lua's own integer rule.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_t_Mode(IntPtr L)
        {
            ECComponentTorpedo obj = Funcs.GetObj(L, 1) as ECComponentTorpedo;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.t_Mode = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        #region Create

        /// <summary>
        /// Pushes true when slot 1's userdata address has no entry in objs or its entry is null.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr p = LuaDLL.lua_touserdata(L, 1);
            ECComponentTorpedo obj = null;
            object ostr = null;
            if (objs.TryGetValue(p.ToInt64(), out ostr))
            {
                obj = (ECComponentTorpedo)ostr;
                LuaDLL.lua_pushboolean(L, obj == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Only t_Mode, get_isnil and unbind are published.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_t_Mode);
            LuaDLL.lua_setfield(L, -2, "get_t_Mode");
            LuaDLL.lua_pushstdcallcfunction(L, set_t_Mode);
            LuaDLL.lua_setfield(L, -2, "set_t_Mode");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");

            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECComponentTorpedo");

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpECComponentTorpedo");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Links the callback table to mtpMonoBehaviour, then builds the name/__gc table and passes
        /// it through createcstable like the other binders.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtECComponentTorpedo");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ECComponentTorpedo");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "ECComponentTorpedo");
            LuaDLL.lua_pop(L, 1);
        }

        #endregion
    }
}
