/*
 * Exposes UnityEngine.AudioSource to Lua as static callbacks that native Lua code calls with only
 * the lua_State pointer. Each callback takes its receiver from stack slot 1 and its arguments from
 * slot 2 upward, calls the Unity member, and returns how many values it pushed: 1 for getters, 0
 * for setters and methods. Register collects all callbacks into one method table and publishes it
 * as the globals mtAudioSource and mtpAudioSource. SetMtLink then chains that table to
 * mtpBehaviour and publishes the global AudioSource, so Register must run before SetMtLink. The
 * only shared state is objs, which get_isnil consults to test whether a userdata still maps to a
 * live component.
 */
using System;
using System.Collections.Generic;


namespace LuaInterface
{
    /// <summary>
    /// Each name that Register stores in the Lua method table matches one of these methods, except
    /// "unbind", which goes to a callback in LuaStatic.
    /// </summary>
    public class LuaAudioSource
    {
        /// <summary>
        /// Holds the reference LuaStatic.objs had when this class was initialized, so entries
        /// LuaStatic adds or removes in that dictionary are visible here; keys are userdata
        /// addresses converted to long, and only get_isnil reads it.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// MonoPInvokeCallback marks the method so native Lua can call it as a lua_CFunction under
        /// ahead-of-time compilation; all callbacks below take nothing but the state pointer and
        /// read everything else from the Lua stack.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_bypassEffects(IntPtr L)
        {

            // Slot 1 is resolved through Funcs.GetObj and converted with 'as', so a slot holding
            // some other type yields null instead of throwing.
            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            // o has a UnityEngine type, so this comparison uses Unity's overloaded equality, which
            // also treats a destroyed component as null; both cases end in a Lua error instead of
            // a managed NullReferenceException.
            if (o == null)
            {
                // LuaStatic.traceback receives the text "nullobj call" before lua_error raises the
                // Lua error; the return value after it only matters if control comes back from
                // lua_error. Every instance callback in this class repeats this guard.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // One Lua boolean is pushed, and returning 1 tells Lua that one result sits on the
            // stack.
            LuaDLL.lua_pushboolean(L, (bool)o.bypassEffects);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_bypassEffects(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // lua_toboolean treats only nil and false as false, so passing the number 0 from Lua
            // sets bypassEffects to true; setters push nothing and return 0.
            o.bypassEffects = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_clip(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }


            // A missing clip still produces exactly one pushed value: addGameObject2Lua is called
            // with null and an empty type name, and otherwise with the clip and the type name
            // "AudioClip".
            if (o.clip == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, o.clip, "AudioClip");
            }

            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_clip(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }


            // Lua nil in slot 2 clears the clip. Any other value goes through Funcs.GetObj and a
            // direct cast, so an object that is not an AudioClip throws InvalidCastException here,
            // unlike the 'as' conversion used for slot 1.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                o.clip = (UnityEngine.AudioClip)Funcs.GetObj(L, 2);
            }
            else
            {
                o.clip = null;
            }

            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_dopplerLevel(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // The float is widened to double for Lua, so Lua sees the float's exact value: 0.1f
            // arrives as about 0.100000001.
            LuaDLL.lua_pushnumber(L, o.dopplerLevel);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_dopplerLevel(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // lua_tonumber yields a double that is narrowed to float. A value that is neither a
            // number nor a numeric string reads as 0, so set_dopplerLevel with the string "x" sets
            // the level to 0.
            o.dopplerLevel = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_ignoreListenerPause(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Pushes the flag as a Lua boolean, one result.
            LuaDLL.lua_pushboolean(L, (bool)o.ignoreListenerPause);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_ignoreListenerPause(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // An omitted argument reads as false, because lua_toboolean treats a slot past the top
            // of the stack as false.
            o.ignoreListenerPause = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_ignoreListenerVolume(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Same single-boolean push as the other flag getters.
            LuaDLL.lua_pushboolean(L, (bool)o.ignoreListenerVolume);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_ignoreListenerVolume(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Same truthiness rule as set_bypassEffects: anything but nil or false sets the flag.
            o.ignoreListenerVolume = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isPlaying(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // isPlaying is only read; Register binds get_isPlaying but no setter under the name
            // set_isPlaying.
            LuaDLL.lua_pushboolean(L, (bool)o.isPlaying);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_loop(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Pushes the loop flag as one Lua boolean.
            LuaDLL.lua_pushboolean(L, (bool)o.loop);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_loop(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Lua truthiness decides the loop flag, so a number or table sets it to true.
            o.loop = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_maxDistance(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // maxDistance is pushed as a Lua number widened from float.
            LuaDLL.lua_pushnumber(L, o.maxDistance);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_maxDistance(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // No range check or comparison with minDistance happens here; the narrowed float goes
            // straight to the Unity property.
            o.maxDistance = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_minDistance(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Pushes minDistance as one Lua number.
            LuaDLL.lua_pushnumber(L, o.minDistance);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_minDistance(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // A non-numeric argument reads as 0 and sets minDistance to 0.
            o.minDistance = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_mute(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Pushes the mute flag as one Lua boolean.
            LuaDLL.lua_pushboolean(L, (bool)o.mute);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_mute(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Passing nothing clears mute, since the absent slot reads as false.
            o.mute = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_pan(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Pushes pan as one Lua number.
            LuaDLL.lua_pushnumber(L, o.pan);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_pan(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Narrowing a double outside float range gives infinity in C#: 1e40 from Lua becomes
            // float +Infinity before reaching pan.
            o.pan = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_panLevel(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Pushes panLevel as one Lua number.
            LuaDLL.lua_pushnumber(L, o.panLevel);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_panLevel(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Same narrowing as set_pan; the float reaches Unity unchanged by this code.
            o.panLevel = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_pitch(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Pushes pitch as one Lua number.
            LuaDLL.lua_pushnumber(L, o.pitch);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_pitch(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Negative numbers pass through unchanged: -1 from Lua becomes -1f on the component.
            o.pitch = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_playOnAwake(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Pushes playOnAwake as one Lua boolean.
            LuaDLL.lua_pushboolean(L, (bool)o.playOnAwake);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_playOnAwake(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Lua truthiness decides the flag, with nil or no argument meaning false.
            o.playOnAwake = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_priority(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // priority is an integer property, so it is pushed with lua_pushinteger rather than as
            // a float.
            LuaDLL.lua_pushinteger(L, o.priority);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_priority(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // A non-numeric argument reads as 0 and sets priority to 0.
            o.priority = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_rolloffMode(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Lua receives the enum's underlying integer, not its name, so scripts compare against
            // numbers.
            LuaDLL.lua_pushinteger(L, (int)o.rolloffMode);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_rolloffMode(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // C# enum casts accept any int, so a number outside the defined AudioRolloffMode
            // members is passed to Unity unchecked.
            o.rolloffMode = (UnityEngine.AudioRolloffMode)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_spread(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Pushes spread as one Lua number.
            LuaDLL.lua_pushnumber(L, o.spread);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_spread(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // The double is narrowed to float; non-numbers read as 0.
            o.spread = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_time(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Pushes the playback position time as one Lua number.
            LuaDLL.lua_pushnumber(L, o.time);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_time(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Assigns the narrowed float to time; an omitted argument gives 0.
            o.time = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_timeSamples(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // timeSamples is an integer sample position and is pushed as a Lua integer.
            LuaDLL.lua_pushinteger(L, o.timeSamples);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_timeSamples(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // A non-numeric argument sets the sample position to 0.
            o.timeSamples = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_velocityUpdateMode(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Like rolloffMode, the enum crosses to Lua as its integer value.
            LuaDLL.lua_pushinteger(L, (int)o.velocityUpdateMode);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_velocityUpdateMode(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Unchecked int-to-enum cast, as in set_rolloffMode.
            o.velocityUpdateMode = (UnityEngine.AudioVelocityUpdateMode)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_volume(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Pushes volume as one Lua number.
            LuaDLL.lua_pushnumber(L, o.volume);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_volume(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // The narrowed float goes to volume with no clamping in this code.
            o.volume = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetOutputData(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }


            // Slot 2 is a Lua array table whose lua_objlen length fixes the buffer size. Each
            // element is fetched by pushing key i + 1 and calling lua_gettable, read as float
            // (non-numbers become 0), then popped, so the stack height is unchanged after every
            // pass. Example: {0.5, 0.25, 0.75, 1} gives len 4 and arg0 = [0.5, 0.25, 0.75, 1].
            float[] arg0 = null;
            System.Collections.Generic.List<float> tempList_arg0 = new System.Collections.Generic.List<float>();
            int len_arg0 = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < len_arg0; i++)
            {
                float obj_arg0 = 0;
                // Lua arrays start at 1 while arg0 starts at 0, hence i + 1.
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, 2);
                obj_arg0 = (float)LuaDLL.lua_tonumber(L, -1);
                // Removing the fetched value keeps table slot 2 addressable at the same absolute
                // index for the next lua_gettable.
                LuaDLL.lua_pop(L, 1);
                tempList_arg0.Add(obj_arg0);
            }
            arg0 = tempList_arg0.ToArray();

            int arg1 = 0;
            // Slot 3 is the channel index; a non-numeric or missing value reads as 0.
            arg1 = LuaDLL.lua_tointeger(L, 3);

            // Unity fills arg0 in place, so the array built above is both input buffer and result.
            o.GetOutputData(arg0, arg1);
            // Results go back into the same Lua table at keys 1..len; lua_settable pops key and
            // value, and the caller reads results from the table it passed, since nothing is
            // returned. An empty table gives len 0, a zero-length array, and no writes.
            for (int i = 0; i < len_arg0; i++)
            {
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_pushnumber(L, arg0[i]);
                LuaDLL.lua_settable(L, 2);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetSpectrumData(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }


            // Same table-to-array copy as GetOutputData: the Lua table length decides how many
            // bins Unity receives.
            float[] arg0 = null;
            System.Collections.Generic.List<float> tempList_arg0 = new System.Collections.Generic.List<float>();
            int len_arg0 = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < len_arg0; i++)
            {
                float obj_arg0 = 0;
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, 2);
                obj_arg0 = (float)LuaDLL.lua_tonumber(L, -1);
                LuaDLL.lua_pop(L, 1);
                tempList_arg0.Add(obj_arg0);
            }
            arg0 = tempList_arg0.ToArray();

            int arg1 = 0;
            // Slot 3 is the channel; non-numbers read as 0.
            arg1 = LuaDLL.lua_tointeger(L, 3);
            UnityEngine.FFTWindow arg2 = (UnityEngine.FFTWindow)0;
            // Slot 4 becomes an FFTWindow through an unchecked cast, so any integer is accepted
            // here.
            arg2 = (UnityEngine.FFTWindow)LuaDLL.lua_tointeger(L, 4);

            // Unity overwrites arg0 with spectrum values.
            o.GetSpectrumData(arg0, arg1, arg2);
            // Writes the spectrum back into the caller's table at keys 1..len, overwriting the
            // values that were copied in.
            for (int i = 0; i < len_arg0; i++)
            {
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_pushnumber(L, arg0[i]);
                LuaDLL.lua_settable(L, 2);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Pause(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Pause takes no arguments beyond the receiver and returns no Lua values.
            o.Pause();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Play(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Play takes no arguments beyond the receiver and returns no Lua values.
            o.Play();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int PlayDelayed(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }


            float arg0 = 0;
            // The delay from slot 2 is narrowed to float; an omitted delay reads as 0.
            arg0 = (float)LuaDLL.lua_tonumber(L, 2);

            o.PlayDelayed(arg0);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int PlayOneShot(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }


            UnityEngine.AudioClip arg0 = null;
            // nil in slot 2 passes a null clip to Unity; any other value goes through a direct
            // cast, which throws if the object is not an AudioClip.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                arg0 = (UnityEngine.AudioClip)Funcs.GetObj(L, 2);
            }
            else
            {
                arg0 = null;
            }

            float arg1 = 0;
            // Slot 3 is the volume scale, and both arguments are always passed to Unity, so an
            // omitted volume is read as 0 and forwarded as 0.
            arg1 = (float)LuaDLL.lua_tonumber(L, 3);

            o.PlayOneShot(arg0, arg1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int PlayScheduled(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }


            double arg0 = 0;
            // The value stays a double, so the time read from Lua reaches PlayScheduled without
            // narrowing to float.
            arg0 = (double)LuaDLL.lua_tonumber(L, 2);

            o.PlayScheduled(arg0);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetScheduledEndTime(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }


            double arg0 = 0;
            // Same double handling as PlayScheduled; non-numbers read as 0.
            arg0 = (double)LuaDLL.lua_tonumber(L, 2);

            o.SetScheduledEndTime(arg0);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetScheduledStartTime(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }


            double arg0 = 0;
            // Same double handling as SetScheduledEndTime.
            arg0 = (double)LuaDLL.lua_tonumber(L, 2);

            o.SetScheduledStartTime(arg0);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Stop(IntPtr L)
        {

            UnityEngine.AudioSource o = Funcs.GetObj(L, 1) as UnityEngine.AudioSource;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Stop takes no arguments beyond the receiver and returns no Lua values.
            o.Stop();
            return 0;
        }


        /// <summary>
        /// PlayClipAtPoint is the one static entry in this class, so it has no receiver check and
        /// its clip sits in slot 1, not slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int PlayClipAtPoint(IntPtr L)
        {

            // nil in slot 1 gives a null clip; otherwise the object is cast directly to AudioClip.
            UnityEngine.AudioClip arg0 = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                arg0 = (UnityEngine.AudioClip)Funcs.GetObj(L, 1);
            }
            else
            {
                arg0 = null;
            }

            // The value from new Vector3() is replaced at once by the vector
            // LuaStatic.ReadVector3FromLua reads from slot 2.
            UnityEngine.Vector3 arg1, tmp_arg1 = new UnityEngine.Vector3();
            tmp_arg1 = LuaStatic.ReadVector3FromLua(L, 2);;
            arg1 = tmp_arg1;

            float arg2 = 0;
            // Slot 3 is the volume; an omitted value reads as 0.
            arg2 = (float)LuaDLL.lua_tonumber(L, 3);

            // Calls Unity's static PlayClipAtPoint and pushes nothing.
            UnityEngine.AudioSource.PlayClipAtPoint(arg0, arg1, arg2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Slot 1 is read as a raw userdata address rather than through Funcs.GetObj, so this
            // check raises no error for a stale object; the address is converted with ToInt64 to
            // match the keys of objs.
            var ptr = LuaDLL.lua_touserdata(L, 1);
            UnityEngine.AudioSource o = null;
            object so = null;

            // For a known address the stored object is cast directly to AudioSource and compared
            // with Unity's equality, so a destroyed component reports true.
            if (objs.TryGetValue(ptr.ToInt64(), out so))
            {
                o = (UnityEngine.AudioSource)so;
                LuaDLL.lua_pushboolean(L, o == null);
            }
            else
            {
                // An address with no entry in objs is reported as nil.
                LuaDLL.lua_pushboolean(L, true);
            }

            return 1;
        }

        /// <summary>
        /// Builds the method table M and returns with the stack at the height it started.
        /// </summary>
        public static void Register(IntPtr L)
        {
            // M stays on top throughout: each pair below pushes one callback, then lua_setfield at
            // -2 stores it in M under the given name and pops the function.
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_bypassEffects));
            LuaDLL.lua_setfield(L, -2, "get_bypassEffects");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_bypassEffects));
            LuaDLL.lua_setfield(L, -2, "set_bypassEffects");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_clip));
            LuaDLL.lua_setfield(L, -2, "get_clip");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_clip));
            LuaDLL.lua_setfield(L, -2, "set_clip");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_dopplerLevel));
            LuaDLL.lua_setfield(L, -2, "get_dopplerLevel");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_dopplerLevel));
            LuaDLL.lua_setfield(L, -2, "set_dopplerLevel");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_ignoreListenerPause));
            LuaDLL.lua_setfield(L, -2, "get_ignoreListenerPause");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_ignoreListenerPause));
            LuaDLL.lua_setfield(L, -2, "set_ignoreListenerPause");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_ignoreListenerVolume));
            LuaDLL.lua_setfield(L, -2, "get_ignoreListenerVolume");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_ignoreListenerVolume));
            LuaDLL.lua_setfield(L, -2, "set_ignoreListenerVolume");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isPlaying));
            LuaDLL.lua_setfield(L, -2, "get_isPlaying");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_loop));
            LuaDLL.lua_setfield(L, -2, "get_loop");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_loop));
            LuaDLL.lua_setfield(L, -2, "set_loop");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_maxDistance));
            LuaDLL.lua_setfield(L, -2, "get_maxDistance");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_maxDistance));
            LuaDLL.lua_setfield(L, -2, "set_maxDistance");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_minDistance));
            LuaDLL.lua_setfield(L, -2, "get_minDistance");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_minDistance));
            LuaDLL.lua_setfield(L, -2, "set_minDistance");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_mute));
            LuaDLL.lua_setfield(L, -2, "get_mute");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_mute));
            LuaDLL.lua_setfield(L, -2, "set_mute");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_pan));
            LuaDLL.lua_setfield(L, -2, "get_pan");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_pan));
            LuaDLL.lua_setfield(L, -2, "set_pan");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_panLevel));
            LuaDLL.lua_setfield(L, -2, "get_panLevel");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_panLevel));
            LuaDLL.lua_setfield(L, -2, "set_panLevel");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_pitch));
            LuaDLL.lua_setfield(L, -2, "get_pitch");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_pitch));
            LuaDLL.lua_setfield(L, -2, "set_pitch");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_playOnAwake));
            LuaDLL.lua_setfield(L, -2, "get_playOnAwake");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_playOnAwake));
            LuaDLL.lua_setfield(L, -2, "set_playOnAwake");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_priority));
            LuaDLL.lua_setfield(L, -2, "get_priority");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_priority));
            LuaDLL.lua_setfield(L, -2, "set_priority");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_rolloffMode));
            LuaDLL.lua_setfield(L, -2, "get_rolloffMode");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_rolloffMode));
            LuaDLL.lua_setfield(L, -2, "set_rolloffMode");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_spread));
            LuaDLL.lua_setfield(L, -2, "get_spread");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_spread));
            LuaDLL.lua_setfield(L, -2, "set_spread");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_time));
            LuaDLL.lua_setfield(L, -2, "get_time");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_time));
            LuaDLL.lua_setfield(L, -2, "set_time");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_timeSamples));
            LuaDLL.lua_setfield(L, -2, "get_timeSamples");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_timeSamples));
            LuaDLL.lua_setfield(L, -2, "set_timeSamples");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_velocityUpdateMode));
            LuaDLL.lua_setfield(L, -2, "get_velocityUpdateMode");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_velocityUpdateMode));
            LuaDLL.lua_setfield(L, -2, "set_velocityUpdateMode");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_volume));
            LuaDLL.lua_setfield(L, -2, "get_volume");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_volume));
            LuaDLL.lua_setfield(L, -2, "set_volume");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(GetOutputData));
            LuaDLL.lua_setfield(L, -2, "GetOutputData");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(GetSpectrumData));
            LuaDLL.lua_setfield(L, -2, "GetSpectrumData");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Pause));
            LuaDLL.lua_setfield(L, -2, "Pause");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Play));
            LuaDLL.lua_setfield(L, -2, "Play");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(PlayDelayed));
            LuaDLL.lua_setfield(L, -2, "PlayDelayed");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(PlayOneShot));
            LuaDLL.lua_setfield(L, -2, "PlayOneShot");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(PlayScheduled));
            LuaDLL.lua_setfield(L, -2, "PlayScheduled");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetScheduledEndTime));
            LuaDLL.lua_setfield(L, -2, "SetScheduledEndTime");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetScheduledStartTime));
            LuaDLL.lua_setfield(L, -2, "SetScheduledStartTime");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Stop));
            LuaDLL.lua_setfield(L, -2, "Stop");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(PlayClipAtPoint));
            LuaDLL.lua_setfield(L, -2, "PlayClipAtPoint");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");

            // "unbind" maps to LuaStatic.removeGameObjectFrameCache, which is bound here under
            // that name rather than being a method of this class.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");

            // The copy is consumed by lua_setglobal, so mtAudioSource refers to M while M itself
            // remains on the stack.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtAudioSource");

            // A new table P gets __index = M, so anything using P as its metatable finds these
            // callbacks by name; lua_setglobal stores P as mtpAudioSource and pops it, leaving
            // only M.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpAudioSource");

            // Pops M, so the stack is back to its starting height.
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Needs the global mtAudioSource from Register and a global mtpBehaviour already in place;
        /// it links the two and publishes the global AudioSource, again leaving the stack height
        /// unchanged.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtAudioSource");
            LuaDLL.lua_getglobal(L, "mtpBehaviour");
            // mtpBehaviour becomes the metatable of M, so keys missing from M are looked up
            // through mtpBehaviour's __index if it has one, as mtpAudioSource does; the stack now
            // holds only M.
            LuaDLL.lua_setmetatable(L, -2);
            // T1, a new table, gets name = "AudioSource" and __gc = LuaStatic.GameObjectGC; stack
            // is [M, T1].
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "AudioSource");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");

            // A second new table T2; stack is [M, T1, T2].
            LuaDLL.lua_newtable(L);

            // With createcstable on top, each lua_pushvalue(-4) reaches one table further up: the
            // first copies M, the next T1, the last T2, so the call receives M, T1, T2 in that
            // order.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Three arguments and no results, so when the call succeeds it removes the function
            // and its arguments, leaving [M, T1, T2].
            LuaDLL.lua_pcall(L, 3, 0, 0);

            // Pops T2 and makes it the metatable of T1; stack is [M, T1].
            LuaDLL.lua_setmetatable(L, -2);

            // T1 becomes the global AudioSource and is popped, then the pop below removes M.
            LuaDLL.lua_setglobal(L, "AudioSource");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
