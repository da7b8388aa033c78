/*
 * Exposes a cooldown component to Lua through getters and setters for four members: a boolean
 * IsForward, an integer CDIndex, a TimeLeft UILabel and a GraySprite UISprite. Every accessor
 * resolves the component from argument 1 with Funcs.GetObj and raises a Lua error if nothing of
 * this type is found. Getters leave one value for Lua and setters none. Register builds the method
 * table and its __index wrapper. SetMtLink, run afterwards, chains that table to the MonoBehaviour
 * one and publishes the ECCoolDownComponent global.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaECCoolDownComponent
    {
        /// <summary>
        /// Same dictionary instance as LuaStatic.objs; only get_isnil reads it here.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_IsForward(IntPtr L)
        {
            ECCoolDownComponent obj = Funcs.GetObj(L, 1) as ECCoolDownComponent;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, obj.IsForward);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_TimeLeft(IntPtr L)
        {
            ECCoolDownComponent obj = Funcs.GetObj(L, 1) as ECCoolDownComponent;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
            }
            else if (obj.TimeLeft == null)
            {
                // A missing label is still passed to addGameObject2Lua, with an empty type name,
                // so both branches push through the same call.
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                // Passes the type name UILabel along with the label.
                LuaStatic.addGameObject2Lua(L, obj.TimeLeft, "UILabel");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_CDIndex(IntPtr L)
        {
            ECCoolDownComponent obj = Funcs.GetObj(L, 1) as ECCoolDownComponent;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
            }
            else
            {
                // CDIndex goes to Lua as an integer.
                LuaDLL.lua_pushinteger(L, obj.CDIndex);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_CDIndex(IntPtr L)
        {
            ECCoolDownComponent obj = Funcs.GetObj(L, 1) as ECCoolDownComponent;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Per the Lua API, lua_tointeger gives 0 for a value that is neither a number nor a
            // numeric string, so such an argument sets CDIndex to 0.
            obj.CDIndex = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_GraySprite(IntPtr L)
        {
            ECCoolDownComponent obj = Funcs.GetObj(L, 1) as ECCoolDownComponent;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
            }
            else if (obj.GraySprite == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                // Same null split as get_TimeLeft, with the type name UISprite.
                LuaStatic.addGameObject2Lua(L, obj.GraySprite, "UISprite");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr key = LuaDLL.lua_touserdata(L, 1);
            ECCoolDownComponent component = null;
            object obj = null;
            if (objs.TryGetValue(key.ToInt64(), out obj))
            {
                component = (ECCoolDownComponent) obj;
                // True when the handle's address has no entry in objs or the stored entry is null;
                // an entry of another type makes the cast throw.
                LuaDLL.lua_pushboolean(L, component == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_GraySprite(IntPtr L)
        {
            ECCoolDownComponent obj = Funcs.GetObj(L, 1) as ECCoolDownComponent;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // nil clears the reference. Any other value must resolve to a UISprite, since the hard
            // cast throws InvalidCastException for any other type.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.GraySprite = (UISprite) Funcs.GetObj(L, 2);
            }
            else
            {
                obj.GraySprite = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_IsForward(IntPtr L)
        {
            ECCoolDownComponent obj = Funcs.GetObj(L, 1) as ECCoolDownComponent;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_toboolean follows Lua truth: only nil and false give false, so 0 or an empty
            // string set IsForward to true.
            obj.IsForward = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_TimeLeft(IntPtr L)
        {
            ECCoolDownComponent obj = Funcs.GetObj(L, 1) as ECCoolDownComponent;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same nil rule as set_GraySprite, but a non-nil value must resolve to a UILabel.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.TimeLeft = (UILabel) Funcs.GetObj(L, 2);
            }
            else
            {
                obj.TimeLeft = null;
            }
            return 0;
        }

        public static void Register(IntPtr L)
        {
            // Fields are named get_X and set_X per member, plus get_isnil and unbind, which maps
            // to LuaStatic.removeGameObjectFrameCache.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECCoolDownComponent.get_IsForward));
            LuaDLL.lua_setfield(L, -2, "get_IsForward");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECCoolDownComponent.set_IsForward));
            LuaDLL.lua_setfield(L, -2, "set_IsForward");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECCoolDownComponent.get_TimeLeft));
            LuaDLL.lua_setfield(L, -2, "get_TimeLeft");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECCoolDownComponent.set_TimeLeft));
            LuaDLL.lua_setfield(L, -2, "set_TimeLeft");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECCoolDownComponent.get_CDIndex));
            LuaDLL.lua_setfield(L, -2, "get_CDIndex");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECCoolDownComponent.set_CDIndex));
            LuaDLL.lua_setfield(L, -2, "set_CDIndex");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECCoolDownComponent.get_GraySprite));
            LuaDLL.lua_setfield(L, -2, "get_GraySprite");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECCoolDownComponent.set_GraySprite));
            LuaDLL.lua_setfield(L, -2, "set_GraySprite");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECCoolDownComponent.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The duplicate is consumed by setglobal, keeping the method table on the stack for
            // the wrapper.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECCoolDownComponent");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            // The wrapper, whose __index points at the method table, becomes
            // mtpECCoolDownComponent. The following pop returns the stack to its state on entry.
            LuaDLL.lua_setglobal(L, "mtpECCoolDownComponent");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtECCoolDownComponent");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            // Chains lookups missing from this method table to the MonoBehaviour table, so
            // mtpMonoBehaviour must already be registered.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ECCoolDownComponent");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // createcstable receives the method table, the name/__gc table and a fresh table, in
            // that order; its results are discarded.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            // The fresh table is now the metatable of the name/__gc table, which is stored as the
            // global ECCoolDownComponent. The final pop removes the method table.
            LuaDLL.lua_setglobal(L, "ECCoolDownComponent");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
