/*
 * Exposes TweenVolume objects to Lua. Instance callbacks take the tween from slot 1, raise a Lua
 * error with a traceback if it is missing, and then read audioSource, get or set the float value,
 * or copy the current value into the start or end point. Begin creates a tween from a GameObject
 * and two numbers. Register publishes mtTweenVolume and its proxy mtpTweenVolume. SetMtLink, run
 * after Register, chains them to mtpUITweener and creates the global TweenVolume through
 * createcstable.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using UnityEngine;

    public class LuaTweenVolume
    {
        /// <summary>
        /// Same dictionary instance as LuaStatic.objs, keyed by userdata address as long.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Pushes the AudioSource labelled "AudioSource", or null with an empty label when unset;
        /// one result either way.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_audioSource(IntPtr L)
        {
            TweenVolume volume = Funcs.GetObj(L, 1) as TweenVolume;
            if (volume == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                // lua_error does not return in the Lua C API; the return only completes the C#
                // method.
                LuaDLL.lua_error(L);
                return 1;
            }
            if (volume.audioSource == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, volume.audioSource, "AudioSource");
            return 1;
        }

        /// <summary>
        /// The float value is widened to a Lua number by lua_pushnumber.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_value(IntPtr L)
        {
            TweenVolume volume = Funcs.GetObj(L, 1) as TweenVolume;
            if (volume == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, volume.value);
            return 1;
        }

        /// <summary>
        /// lua_tonumber gives 0 for a non-numeric slot 2, so set_value(t, "x") sets the value to 0
        /// instead of failing. A numeric string such as "0.5" converts to 0.5.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_value(IntPtr L)
        {
            TweenVolume volume = Funcs.GetObj(L, 1) as TweenVolume;
            if (volume == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Narrowing to float: 0.1 becomes the nearest float, 0.100000001.
            volume.value = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// Slot 1 is a GameObject or nil, and slots 2 and 3 are numbers passed to TweenVolume.Begin
        /// in that order. A non-numeric slot counts as 0. Slot 4 is an optional label.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Begin(IntPtr L)
        {
            GameObject go = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                go = (GameObject) Funcs.GetObj(L, 1);
            }
            else
            {
                go = null;
            }
            float num = 0f;
            num = (float) LuaDLL.lua_tonumber(L, 2);
            float num2 = 0f;
            num2 = (float) LuaDLL.lua_tonumber(L, 3);
            TweenVolume volume = TweenVolume.Begin(go, (float) num, (float) num2);
            // The label defaults to the runtime type name and is replaced when slot 4 is a string
            // or a number.
            string str = !(volume != null) ? string.Empty : ((MemberInfo) volume.GetType()).Name;
            if (LuaDLL.lua_isstring(L, 4))
            {
                str = LuaDLL.lua_tostring(L, 4);
            }
            // A null tween still gives Lua one result, passed with an empty label.
            if (volume == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, volume, str);
            return 1;
        }

        /// <summary>
        /// Forwards after the guard and pushes nothing, so it returns 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetStartToCurrentValue(IntPtr L)
        {
            TweenVolume volume = Funcs.GetObj(L, 1) as TweenVolume;
            if (volume == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            volume.SetStartToCurrentValue();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetEndToCurrentValue(IntPtr L)
        {
            TweenVolume volume = Funcs.GetObj(L, 1) as TweenVolume;
            if (volume == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            volume.SetEndToCurrentValue();
            return 0;
        }

        /// <summary>
        /// Pushes true for an address missing from objs or a stored entry equal to null. A stored
        /// entry of another type makes the cast throw.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            TweenVolume volume = null;
            object obj2 = null;
            if (objs.TryGetValue(ptr.ToInt64(), out obj2))
            {
                volume = (TweenVolume) obj2;
                LuaDLL.lua_pushboolean(L, volume == null);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, true);
            return 1;
        }

        /// <summary>
        /// No set_audioSource is registered, so through this table Lua can read the AudioSource but
        /// not replace it.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenVolume.get_audioSource));
            LuaDLL.lua_setfield(L, -2, "get_audioSource");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenVolume.get_value));
            LuaDLL.lua_setfield(L, -2, "get_value");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenVolume.set_value));
            LuaDLL.lua_setfield(L, -2, "set_value");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenVolume.Begin));
            LuaDLL.lua_setfield(L, -2, "Begin");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenVolume.SetStartToCurrentValue));
            LuaDLL.lua_setfield(L, -2, "SetStartToCurrentValue");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenVolume.SetEndToCurrentValue));
            LuaDLL.lua_setfield(L, -2, "SetEndToCurrentValue");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenVolume.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The copy is consumed by setglobal, so the method table stays for the __index step
            // and the final pop.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtTweenVolume");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpTweenVolume");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            // Reads the global that Register created, so Register must run first.
            LuaDLL.lua_getglobal(L, "mtTweenVolume");
            LuaDLL.lua_getglobal(L, "mtpUITweener");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "TweenVolume");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Calls createcstable with copies of the method table, the {name, __gc} table and the
            // empty table. The function and its arguments are popped, and no result is kept.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The empty table becomes the metatable of the {name, __gc} table, which is then
            // stored as the global TweenVolume. The last pop removes mtTweenVolume.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "TweenVolume");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
