/*
 * Binds read-only properties of UnityEngine.AudioClip instances to Lua. Each getter fetches the
 * instance from argument 1 and pushes one property value, and get_isnil reports whether a userdata
 * maps to a live clip in the shared object dictionary. Register and SetMtLink build the
 * mtAudioClip, mtpAudioClip and AudioClip globals the same way LuaApplication does, except that
 * mtAudioClip also gets mtpObject as its metatable.
 */
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using LuaInterface;

namespace LuaInterface
{
	public class LuaAudioClip
	{
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_channels(IntPtr L)
        {
            // Funcs.GetObj's result is cast with as, so a missing object or one of another type
            // becomes null. That case takes the error path: LuaStatic.traceback is called with the
            // text nullobj call, then a Lua error is raised.
            UnityEngine.AudioClip obj = Funcs.GetObj(L, 1) as UnityEngine.AudioClip;
	        if (obj == null) {
		        LuaStatic.traceback(L,"nullobj call");
		        LuaDLL.lua_error(L);
				return 1;
    		}
			LuaDLL.lua_pushinteger(L,obj.channels);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_frequency(IntPtr L)
        {
            UnityEngine.AudioClip obj = Funcs.GetObj(L, 1) as UnityEngine.AudioClip;
	        if (obj == null) {
		        LuaStatic.traceback(L,"nullobj call");
		        LuaDLL.lua_error(L);
				return 1;
    		}
			LuaDLL.lua_pushinteger(L,obj.frequency);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isReadyToPlay(IntPtr L)
        {
            UnityEngine.AudioClip obj = Funcs.GetObj(L, 1) as UnityEngine.AudioClip;
	        if (obj == null) {
		        LuaStatic.traceback(L,"nullobj call");
		        LuaDLL.lua_error(L);
				return 1;
    		}
			LuaDLL.lua_pushboolean(L,obj.isReadyToPlay);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_length(IntPtr L)
        {
            UnityEngine.AudioClip obj = Funcs.GetObj(L, 1) as UnityEngine.AudioClip;
	        if (obj == null) {
		        LuaStatic.traceback(L,"nullobj call");
		        LuaDLL.lua_error(L);
				return 1;
    		}
			// length is a float and goes out as a Lua number. The other getters push integers or a
			// boolean.
			LuaDLL.lua_pushnumber(L,obj.length);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_samples(IntPtr L)
        {
            UnityEngine.AudioClip obj = Funcs.GetObj(L, 1) as UnityEngine.AudioClip;
	        if (obj == null) {
		        LuaStatic.traceback(L,"nullobj call");
		        LuaDLL.lua_error(L);
				return 1;
    		}
			LuaDLL.lua_pushinteger(L,obj.samples);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UnityEngine.AudioClip obj = null;
            object o = null;
            // Looks up the userdata's address in objs, and an unknown address counts as nil. A
            // found entry is compared using UnityEngine.Object's equality, which also treats a
            // destroyed clip as null.
            if (objs.TryGetValue(ptr.ToInt64(), out o)) {
                obj = (UnityEngine.AudioClip) o;
                LuaDLL.lua_pushboolean(L, obj ==null);
            } else {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

		/// <summary>
		/// Uses the same stack layout as LuaApplication.Register, and the stack ends balanced.
		/// </summary>
		public static void Register(IntPtr L) {
		    LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L,get_channels);
			LuaDLL.lua_setfield(L,-2,"get_channels");
            LuaDLL.lua_pushstdcallcfunction(L,get_frequency);
			LuaDLL.lua_setfield(L,-2,"get_frequency");
            LuaDLL.lua_pushstdcallcfunction(L,get_isReadyToPlay);
			LuaDLL.lua_setfield(L,-2,"get_isReadyToPlay");
            LuaDLL.lua_pushstdcallcfunction(L,get_length);
			LuaDLL.lua_setfield(L,-2,"get_length");
            LuaDLL.lua_pushstdcallcfunction(L,get_samples);
			LuaDLL.lua_setfield(L,-2,"get_samples");
            LuaDLL.lua_pushstdcallcfunction(L,get_isnil);
			LuaDLL.lua_setfield(L,-2,"get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L,-2,"unbind");
			LuaDLL.lua_pushvalue(L,-1);
			LuaDLL.lua_setglobal(L,"mtAudioClip");
		    LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L,-2);
			LuaDLL.lua_setfield(L,-2,"__index");
			LuaDLL.lua_setglobal(L,"mtpAudioClip");
			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(IntPtr L) {
			LuaDLL.lua_getglobal(L, "mtAudioClip");
			// Sets mtpObject as the metatable of mtAudioClip, so names missing there are looked up
			// through mtpObject's __index. If mtpObject does not exist yet, lua_getglobal pushes
			// nil and mtAudioClip is left without a metatable.
			LuaDLL.lua_getglobal(L, "mtpObject");
			LuaDLL.lua_setmetatable(L,-2);
		    LuaDLL.lua_newtable(L);
		    LuaDLL.lua_pushstring(L, "AudioClip");
			LuaDLL.lua_setfield(L,-2,"name");
            LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L,-2,"__gc");
            // From here the steps match LuaApplication.SetMtLink. createcstable receives
            // mtAudioClip, the new AudioClip table and an empty table that becomes its metatable.
            LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L,"createcstable");
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pcall(L,3,0,0);
			LuaDLL.lua_setmetatable(L,-2);
			LuaDLL.lua_setglobal(L,"AudioClip");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
