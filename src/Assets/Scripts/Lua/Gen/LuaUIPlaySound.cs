/*
 * Exposes a UIPlaySound component's audio clip, trigger, volume and pitch, plus its Play method,
 * to Lua through static C callbacks. Register builds one table holding every callback under
 * get_/set_ names and publishes it as global mtUIPlaySound. It also publishes it as the __index of
 * global mtpUIPlaySound. SetMtLink reads mtUIPlaySound back, so Register must run first. Each
 * instance callback takes the component at stack index 1 and any new value at index 2, and raises
 * a Lua error when index 1 does not resolve to a UIPlaySound.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaUIPlaySound
    {
        /// <summary>
        /// This is the same dictionary instance as LuaStatic.objs, not a copy, because Dictionary
        /// is a reference type; get_isnil looks up userdata addresses in it.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_audioClip(IntPtr L)
        {
            // Because of 'as', both a missing object and one of another type become null and take
            // the error path.
            UIPlaySound obj = Funcs.GetObj(L, 1) as UIPlaySound;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // AudioClip is a UnityEngine.Object, so its overloaded == also treats a destroyed clip
            // as null; that case is pushed with an empty type name instead of "AudioClip".
            if (obj.audioClip == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.audioClip, "AudioClip");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // The address of the userdata at index 1 is the key; an address with no entry in objs
            // reports true, the same as a null entry.
            IntPtr p = LuaDLL.lua_touserdata(L, 1);
            UIPlaySound component = null;
            object obj2 = null;
            if (objs.TryGetValue(p.ToInt64(), out obj2))
            {
                // The entry must be a UIPlaySound or null, otherwise this cast throws
                // InvalidCastException.
                component = (UIPlaySound) obj2;
                LuaDLL.lua_pushboolean(L, component == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_pitch(IntPtr L)
        {
            UIPlaySound obj = Funcs.GetObj(L, 1) as UIPlaySound;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.pitch);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_trigger(IntPtr L)
        {
            UIPlaySound obj = Funcs.GetObj(L, 1) as UIPlaySound;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The enum crosses to Lua as its underlying integer.
            LuaDLL.lua_pushinteger(L, (int) obj.trigger);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_volume(IntPtr L)
        {
            UIPlaySound obj = Funcs.GetObj(L, 1) as UIPlaySound;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.volume);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Play(IntPtr L)
        {
            UIPlaySound obj = Funcs.GetObj(L, 1) as UIPlaySound;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.Play();
            return 0;
        }

        public static void Register(IntPtr L)
        {
            // unbind maps to LuaStatic.removeGameObjectFrameCache rather than to a member of this
            // class.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlaySound.get_audioClip));
            LuaDLL.lua_setfield(L, -2, "get_audioClip");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlaySound.set_audioClip));
            LuaDLL.lua_setfield(L, -2, "set_audioClip");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlaySound.get_trigger));
            LuaDLL.lua_setfield(L, -2, "get_trigger");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlaySound.set_trigger));
            LuaDLL.lua_setfield(L, -2, "set_trigger");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlaySound.get_volume));
            LuaDLL.lua_setfield(L, -2, "get_volume");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlaySound.set_volume));
            LuaDLL.lua_setfield(L, -2, "set_volume");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlaySound.get_pitch));
            LuaDLL.lua_setfield(L, -2, "get_pitch");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlaySound.set_pitch));
            LuaDLL.lua_setfield(L, -2, "set_pitch");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlaySound.Play));
            LuaDLL.lua_setfield(L, -2, "Play");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlaySound.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Duplicates the table so one copy goes into global mtUIPlaySound while the other
            // stays on the stack for the __index step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIPlaySound");
            LuaDLL.lua_newtable(L);
            // mtpUIPlaySound is a separate table whose __index is the callback table; the final
            // pop removes the callback table, leaving the stack as it was before the call.
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIPlaySound");
            LuaDLL.lua_pop(L, 1);
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_audioClip(IntPtr L)
        {
            UIPlaySound obj = Funcs.GetObj(L, 1) as UIPlaySound;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Lua nil clears the clip; any other value must resolve to an AudioClip or the
            // explicit cast throws InvalidCastException.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.audioClip = (AudioClip) Funcs.GetObj(L, 2);
                return 0;
            }
            obj.audioClip = null;
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_pitch(IntPtr L)
        {
            UIPlaySound obj = Funcs.GetObj(L, 1) as UIPlaySound;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tonumber yields 0 for a value that is neither a number nor a numeric string, so
            // calling set_pitch with no second argument sets pitch to 0.
            obj.pitch = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        public static void SetMtLink(IntPtr L)
        {
            // Makes the table in global mtpMonoBehaviour, which must already be set, the metatable
            // of mtUIPlaySound.
            LuaDLL.lua_getglobal(L, "mtUIPlaySound");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            // The first new table gets name and __gc. After a second table and createcstable are
            // pushed, each pushvalue -4 copies the next of mtUIPlaySound, the first table and the
            // second table, so createcstable receives those three in that order.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIPlaySound");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The stack now holds mtUIPlaySound, the first table and the second table. The second
            // becomes the first's metatable, the first becomes global UIPlaySound, and the pop
            // drops mtUIPlaySound.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIPlaySound");
            LuaDLL.lua_pop(L, 1);
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_trigger(IntPtr L)
        {
            UIPlaySound obj = Funcs.GetObj(L, 1) as UIPlaySound;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Any integer is cast into UIPlaySound.Trigger without a check against its declared
            // members; a non-number converts to 0.
            obj.trigger = (UIPlaySound.Trigger) LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_volume(IntPtr L)
        {
            UIPlaySound obj = Funcs.GetObj(L, 1) as UIPlaySound;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Uses the same conversion as set_pitch: a missing or non-numeric value stores a
            // volume of 0.
            obj.volume = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }
    }
}
