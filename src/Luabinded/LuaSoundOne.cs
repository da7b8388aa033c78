/*
 * Exposes SoundOne objects to Lua as static C functions: paired getters and setters for its
 * playing, volume, mute, distance and type fields, plus Play, Stop and a nil check. Each instance
 * function takes the object from argument 1, raises a Lua error if it is not a SoundOne, converts
 * the remaining arguments and calls the member. Register must run before SetMtLink: it builds the
 * method table published as mtSoundOne and the wrapper mtpSoundOne. SetMtLink chains that table
 * onto mtpMonoBehaviour and publishes the global SoundOne class table.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaSoundOne
    {
        /// <summary>
        /// Refers to the dictionary held in LuaStatic.objs, the same one LuaSoundCacheMan.objs
        /// refers to, keyed by userdata address.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_IsPlaying(IntPtr L)
        {
            // Self comes from slot 1 through an as-cast, so both a missing object and one of
            // another type reach the error branch: LuaStatic.traceback with "nullobj call", then
            // lua_error. All functions below repeat this guard; getters return one value and
            // setters none.
            object obj2 = Funcs.GetObj(L, 1);
            SoundOne obj = obj2 as SoundOne;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.IsPlaying);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_IsPlaying(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            SoundOne obj = obj2 as SoundOne;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_toboolean uses Lua truth rules, so only nil and false clear the flag; 0 and ""
            // set it true, and calling the setter with no value writes false.
            obj.IsPlaying = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_volume(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            SoundOne obj = obj2 as SoundOne;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The float field is widened to a Lua number; the matching setter narrows it back, so
            // values round-trip at float precision.
            LuaDLL.lua_pushnumber(L, obj.volume);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_volume(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            SoundOne obj = obj2 as SoundOne;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A non-numeric or missing slot 2 gives 0, so set_volume(nil) stores 0 rather than
            // erroring; the double is narrowed to float.
            obj.volume = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_currentVolume(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            SoundOne obj = obj2 as SoundOne;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Pushes currentVolume as a Lua number; set_currentVolume applies the same 0 default
            // and float narrowing as set_volume.
            LuaDLL.lua_pushnumber(L, obj.currentVolume);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_currentVolume(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            SoundOne obj = obj2 as SoundOne;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.currentVolume = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_mute(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            SoundOne obj = obj2 as SoundOne;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.mute);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_mute(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            SoundOne obj = obj2 as SoundOne;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same truth rules as set_IsPlaying, so a Lua 0 sets mute to true.
            obj.mute = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_minDistance(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            SoundOne obj = obj2 as SoundOne;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.minDistance);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_minDistance(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            SoundOne obj = obj2 as SoundOne;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Each distance setter writes its own field independently, storing 0 when slot 2 is
            // not a number.
            obj.minDistance = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_maxDistance(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            SoundOne obj = obj2 as SoundOne;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.maxDistance);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_maxDistance(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            SoundOne obj = obj2 as SoundOne;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.maxDistance = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_m_playing(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            SoundOne obj = obj2 as SoundOne;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // m_playing is read and written directly, separately from the IsPlaying pair bound
            // above.
            LuaDLL.lua_pushboolean(L, obj.m_playing);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_m_playing(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            SoundOne obj = obj2 as SoundOne;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.m_playing = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_m_type(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            SoundOne obj = obj2 as SoundOne;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Pushes m_type as a Lua string; set_m_type reads slot 2 with lua_tostring, which also
            // turns a number into its string form.
            LuaDLL.lua_pushstring(L, obj.m_type);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_m_type(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            SoundOne obj = obj2 as SoundOne;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.m_type = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Play(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            SoundOne obj = obj2 as SoundOne;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            float garg = 0;
            // Slot 2 is read as a float and slot 3 by Lua truth rules, so an omitted slot 2 passes
            // 0 and an omitted slot 3 passes false.
            garg = (float) LuaDLL.lua_tonumber(L, 2);
            bool sequenceID = false;
            sequenceID = LuaDLL.lua_toboolean(L, 3);
            LUACALLBACKFUNC callback = null;
            // Only a function in slot 4 produces a callback; nil, a table or any other value
            // leaves it null without error. pushvalue copies the function to the top because
            // luaL_ref pops the top value, storing it in the registry under the returned integer
            // reference that LUACALLBACKFUNC wraps; the argument in slot 4 stays in place.
            if (LuaDLL.lua_isfunction(L, 4))
            {
                LuaDLL.lua_pushvalue(L, 4);
                callback = new LUACALLBACKFUNC(LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX));
            }
            obj.Play(garg, sequenceID, callback);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Stop(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            SoundOne obj = obj2 as SoundOne;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            float delay = 0;
            // An omitted or non-numeric delay reads as 0.
            delay = (float) LuaDLL.lua_tonumber(L, 2);
            obj.Stop(delay);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Looks up the raw userdata address from slot 1 in objs; true is pushed when no entry
            // exists or the entry is null, false only for a stored SoundOne. The direct cast
            // expects any entry under that key to be a SoundOne or null.
            IntPtr uDataV = LuaDLL.lua_touserdata(L, 1);
            SoundOne defaultValue = null;
            object obj = null;
            if (objs.TryGetValue(uDataV.ToInt64(), out obj))
            {
                defaultValue = (SoundOne) obj;
                LuaDLL.lua_pushboolean(L, defaultValue == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        public static void Register(IntPtr L)
        {
            // Builds the method table, storing each C function under its Lua name, with "unbind"
            // mapped to LuaStatic.removeGameObjectFrameCache.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundOne.get_IsPlaying));
            LuaDLL.lua_setfield(L, -2, "get_IsPlaying");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundOne.set_IsPlaying));
            LuaDLL.lua_setfield(L, -2, "set_IsPlaying");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundOne.get_volume));
            LuaDLL.lua_setfield(L, -2, "get_volume");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundOne.set_volume));
            LuaDLL.lua_setfield(L, -2, "set_volume");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundOne.get_currentVolume));
            LuaDLL.lua_setfield(L, -2, "get_currentVolume");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundOne.set_currentVolume));
            LuaDLL.lua_setfield(L, -2, "set_currentVolume");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundOne.get_mute));
            LuaDLL.lua_setfield(L, -2, "get_mute");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundOne.set_mute));
            LuaDLL.lua_setfield(L, -2, "set_mute");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundOne.get_minDistance));
            LuaDLL.lua_setfield(L, -2, "get_minDistance");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundOne.set_minDistance));
            LuaDLL.lua_setfield(L, -2, "set_minDistance");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundOne.get_maxDistance));
            LuaDLL.lua_setfield(L, -2, "get_maxDistance");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundOne.set_maxDistance));
            LuaDLL.lua_setfield(L, -2, "set_maxDistance");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundOne.get_m_playing));
            LuaDLL.lua_setfield(L, -2, "get_m_playing");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundOne.set_m_playing));
            LuaDLL.lua_setfield(L, -2, "set_m_playing");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundOne.get_m_type));
            LuaDLL.lua_setfield(L, -2, "get_m_type");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundOne.set_m_type));
            LuaDLL.lua_setfield(L, -2, "set_m_type");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundOne.Play));
            LuaDLL.lua_setfield(L, -2, "Play");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundOne.Stop));
            LuaDLL.lua_setfield(L, -2, "Stop");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundOne.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The copy is consumed by setglobal, leaving the original for mtpSoundOne.__index; the
            // closing pop removes it, so the stack is as on entry and mtSoundOne and
            // mtpSoundOne.__index refer to the same table.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtSoundOne");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpSoundOne");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            // Requires Register to have run and mtpMonoBehaviour to exist; with that metatable,
            // names missing from mtSoundOne are looked up through its __index.
            LuaDLL.lua_getglobal(L, "mtSoundOne");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            // This table becomes the global SoundOne, holding a name field and a __gc hook to
            // LuaStatic.GameObjectGC.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "SoundOne");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // The stack holds method table, class table, empty table, createcstable; each
            // pushvalue(-4) reaches one slot further up, so the call gets those three tables in
            // that order, and pcall removes the function and its arguments.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Sets the table prepared by createcstable as the class table's metatable, then
            // publishes the class table as SoundOne and pops the leftover method table.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "SoundOne");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
