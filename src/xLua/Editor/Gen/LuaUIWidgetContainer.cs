/*
 * Exposes UIWidgetContainer to Lua as a method table that offers only a destroyed-object test and
 * an unbind entry. Register builds the table and publishes it as the global mtUIWidgetContainer,
 * plus a proxy mtpUIWidgetContainer whose __index points at it. SetMtLink, run afterwards, chains
 * that table to the MonoBehaviour proxy and installs the public UIWidgetContainer global.
 */
using System;
using LuaInterface;
namespace LuaInterface
{
    public class LuaUIWidgetContainer
    {
        /// <summary>
        /// Refers to the dictionary owned by LuaStatic, so this class looks objects up in the same
        /// store as the other wrappers, keyed by the address of the Lua userdata.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(System.IntPtr L)
        {
            System.IntPtr luaptr = LuaDLL.lua_touserdata(L, 1);
            UIWidgetContainer obj = null;
            object o = null;
            // The userdata address is the key, and a missing entry counts as nil. A found entry
            // goes through UnityEngine.Object's == operator, so a destroyed component also reports
            // true.
            if (objs.TryGetValue(luaptr.ToInt64(), out o))
            {
                obj = (UIWidgetContainer)o;
                LuaDLL.lua_pushboolean(L, (UnityEngine.Object)obj == (UnityEngine.Object)null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }
        public static void Register(System.IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWidgetContainer.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIWidgetContainer");
            LuaDLL.lua_newtable(L);
            // The proxy table gets __index set to the method table, so anything that uses the
            // proxy as its metatable finds these functions.
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIWidgetContainer");
            LuaDLL.lua_pop(L, 1);
        }
        public static void SetMtLink(System.IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUIWidgetContainer");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIWidgetContainer");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIWidgetContainer");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
