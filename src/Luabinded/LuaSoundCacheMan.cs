/*
 * Exposes SoundCacheMan to Lua as static C functions, each reading its arguments from the Lua
 * stack, calling the matching SoundCacheMan member and pushing any result back. Register must run
 * first: it gathers the functions into a method table published as the global mtSoundCacheMan,
 * plus a global mtpSoundCacheMan whose __index points at it. SetMtLink then chains that method
 * table onto mtpMonoBehaviour and publishes the global SoundCacheMan class table. Every function
 * except get_Instance and get_isnil expects the object as argument 1 and raises a Lua error when
 * that slot does not hold a SoundCacheMan.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaSoundCacheMan
    {
        /// <summary>
        /// Refers to the dictionary held in LuaStatic.objs, keyed by a userdata address as a long;
        /// get_isnil reads it to map a Lua handle back to its object.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Takes no self argument and always returns one value: the singleton tagged with type name
        /// "SoundCacheMan", or a null object with an empty type name when SoundCacheMan.Instance is
        /// null.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_Instance(IntPtr L)
        {
            if (SoundCacheMan.Instance == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, SoundCacheMan.Instance, "SoundCacheMan");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_maxUnusedSoundCount(IntPtr L)
        {
            // Self comes from slot 1 through an as-cast, so a missing object and one of another
            // type both take the error branch, which calls LuaStatic.traceback with "nullobj call"
            // and then lua_error; every instance function here opens with this guard.
            object obj2 = Funcs.GetObj(L, 1);
            SoundCacheMan obj = obj2 as SoundCacheMan;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.maxUnusedSoundCount);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_maxUnusedSoundCount(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            SoundCacheMan obj = obj2 as SoundCacheMan;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tointeger gives 0 when slot 2 is not a number, so assigning nil stores 0; the
            // setter returns no values.
            obj.maxUnusedSoundCount = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int RequestSound(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            SoundCacheMan obj = obj2 as SoundCacheMan;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Slots 2 and 3 are read as strings and slot 4 as an integer, then forwarded in that
            // order; the function always returns one value.
            string garg = null;
            garg = LuaDLL.lua_tostring(L, 2);
            string pop = null;
            pop = LuaDLL.lua_tostring(L, 3);
            int minCount = 0;
            minCount = LuaDLL.lua_tointeger(L, 4);
            SoundOne res = obj.RequestSound(garg, pop, minCount);
            // The default tag is the runtime class name, so a subclass of SoundOne is pushed under
            // its own name rather than "SoundOne".
            string typeName = (res == null) ? string.Empty : res.GetType().Name;
            // An optional fifth argument overrides that tag; lua_isstring is also true for
            // numbers, so passing 5 tags the object "5".
            if (LuaDLL.lua_isstring(L, 5))
            {
                typeName = LuaDLL.lua_tostring(L, 5);
            }
            if (res == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, res, typeName);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GiveBack(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            SoundCacheMan obj = obj2 as SoundCacheMan;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            SoundOne pop = null;
            // Nil in slot 2 passes null to GiveBack; any other value goes through a direct cast,
            // so a non-SoundOne object throws InvalidCastException rather than taking the Lua
            // error path used for self.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                pop = (SoundOne) Funcs.GetObj(L, 2);
            }
            else
            {
                pop = null;
            }
            obj.GiveBack(pop);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int RemoveSound(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            SoundCacheMan obj = obj2 as SoundCacheMan;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string pop = null;
            pop = LuaDLL.lua_tostring(L, 2);
            obj.RemoveSound(pop);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetMute(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            SoundCacheMan obj = obj2 as SoundCacheMan;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string pop = null;
            pop = LuaDLL.lua_tostring(L, 2);
            bool boolValue = obj.GetMute(pop);
            LuaDLL.lua_pushboolean(L, boolValue);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetMute(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            SoundCacheMan obj = obj2 as SoundCacheMan;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string pop = null;
            pop = LuaDLL.lua_tostring(L, 2);
            bool garg = false;
            // lua_toboolean follows Lua truth rules: only nil and false give false, so 0 or "" in
            // slots 3 and 4 count as true and omitted arguments as false.
            garg = LuaDLL.lua_toboolean(L, 3);
            bool flag = false;
            flag = LuaDLL.lua_toboolean(L, 4);
            obj.SetMute(pop, garg, flag);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetVolume(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            SoundCacheMan obj = obj2 as SoundCacheMan;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string pop = null;
            pop = LuaDLL.lua_tostring(L, 2);
            float volume = 0f;
            // The Lua double is narrowed to float; a missing or non-numeric slot 3 yields 0, so
            // SetVolume(name) with no volume passes 0.
            volume = (float) LuaDLL.lua_tonumber(L, 3);
            bool forceApply = false;
            forceApply = LuaDLL.lua_toboolean(L, 4);
            obj.SetVolume(pop, volume, forceApply);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetVolumeMaxCount(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            SoundCacheMan obj = obj2 as SoundCacheMan;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string pop = null;
            pop = LuaDLL.lua_tostring(L, 2);
            int maxCount = 0;
            maxCount = LuaDLL.lua_tointeger(L, 3);
            obj.SetVolumeMaxCount(pop, maxCount);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Looks up the raw userdata address from slot 1 in objs; true is pushed when no entry
            // exists or the entry is null, false only for a stored SoundCacheMan. The direct cast
            // expects any entry under that key to be a SoundCacheMan or null.
            IntPtr uDataV = LuaDLL.lua_touserdata(L, 1);
            SoundCacheMan defaultValue = null;
            object obj = null;
            if (objs.TryGetValue(uDataV.ToInt64(), out obj))
            {
                defaultValue = (SoundCacheMan) obj;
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
            // Each pushed function is stored into the table at -2 under its Lua name; "unbind"
            // maps to LuaStatic.removeGameObjectFrameCache.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundCacheMan.get_Instance));
            LuaDLL.lua_setfield(L, -2, "get_Instance");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundCacheMan.get_maxUnusedSoundCount));
            LuaDLL.lua_setfield(L, -2, "get_maxUnusedSoundCount");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundCacheMan.set_maxUnusedSoundCount));
            LuaDLL.lua_setfield(L, -2, "set_maxUnusedSoundCount");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundCacheMan.RequestSound));
            LuaDLL.lua_setfield(L, -2, "RequestSound");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundCacheMan.GiveBack));
            LuaDLL.lua_setfield(L, -2, "GiveBack");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundCacheMan.RemoveSound));
            LuaDLL.lua_setfield(L, -2, "RemoveSound");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundCacheMan.GetMute));
            LuaDLL.lua_setfield(L, -2, "GetMute");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundCacheMan.SetMute));
            LuaDLL.lua_setfield(L, -2, "SetMute");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundCacheMan.SetVolume));
            LuaDLL.lua_setfield(L, -2, "SetVolume");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundCacheMan.SetVolumeMaxCount));
            LuaDLL.lua_setfield(L, -2, "SetVolumeMaxCount");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaSoundCacheMan.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The copy is consumed by setglobal so the original stays for the __index assignment;
            // the closing pop removes it, leaving the stack as on entry.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtSoundCacheMan");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpSoundCacheMan");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            // Requires Register to have run and mtpMonoBehaviour to exist; with that metatable,
            // names missing from the method table are looked up through its __index.
            LuaDLL.lua_getglobal(L, "mtSoundCacheMan");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            // This table becomes the global SoundCacheMan, carrying a name field and a __gc hook
            // to LuaStatic.GameObjectGC.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "SoundCacheMan");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // The stack holds method table, class table, empty table, createcstable; each
            // pushvalue(-4) reaches one slot further up, so the call receives those three tables
            // in that order, and pcall pops the function and its arguments.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Makes the table filled by createcstable the class table's metatable; the class table
            // is then published and the leftover method table popped.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "SoundCacheMan");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
