/*
 * Binds a combat-operation GUI component to Lua with one method, UpdateGunCd, plus get_isnil and
 * unbind. UpdateGunCd resolves the component from argument 1, reads a flag from argument 2 and
 * forwards it. Register builds the method table and its __index wrapper. SetMtLink, called later,
 * chains that table to the MonoBehaviour one and publishes the ECGUIComponentCombatOperation
 * global.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaECGUIComponentCombatOperation
    {
        /// <summary>
        /// Same dictionary instance as LuaStatic.objs, keyed by userdata address.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr key = LuaDLL.lua_touserdata(L, 1);
            ECGUIComponentCombatOperation component = null;
            object obj = null;
            if (objs.TryGetValue(key.ToInt64(), out obj))
            {
                component = (ECGUIComponentCombatOperation) obj;
                // True when the stored entry is null or no entry exists; an entry of another type
                // makes the cast throw.
                LuaDLL.lua_pushboolean(L, component == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            // UpdateGunCd is declared further down; C# resolves the method group regardless of
            // order.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECGUIComponentCombatOperation.UpdateGunCd));
            LuaDLL.lua_setfield(L, -2, "UpdateGunCd");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECGUIComponentCombatOperation.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECGUIComponentCombatOperation");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpECGUIComponentCombatOperation");
            // The wrapper is stored as mtpECGUIComponentCombatOperation, and the pop restores the
            // stack.
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtECGUIComponentCombatOperation");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            // Requires mtpMonoBehaviour to exist so that names missing here resolve through the
            // MonoBehaviour table.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ECGUIComponentCombatOperation");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // createcstable is called with the method table, the name/__gc table and a fresh
            // table, and its results are dropped.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            // The fresh table has become the metatable of the name/__gc table, which is published
            // as the global; the pop removes the method table.
            LuaDLL.lua_setglobal(L, "ECGUIComponentCombatOperation");
            LuaDLL.lua_pop(L, 1);
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int UpdateGunCd(IntPtr L)
        {
            ECGUIComponentCombatOperation obj = Funcs.GetObj(L, 1) as ECGUIComponentCombatOperation;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            bool isOpen = false;
            // lua_toboolean gives false for nil or a missing argument, so a call with only the
            // component passes false; any value other than nil and false passes true.
            isOpen = LuaDLL.lua_toboolean(L, 2);
            obj.UpdateGunCd(isOpen);
            return 0;
        }
    }
}
