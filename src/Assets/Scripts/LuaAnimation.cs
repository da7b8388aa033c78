/*
 * Exposes a UnityEngine.Animation component to Lua scripts as a set of static Lua C functions.
 * Each function takes the wrapped Animation from stack slot 1 through Funcs.GetObj, reads any
 * further arguments from slots 2 and up, calls the matching Unity property or method, and pushes
 * any result back onto the Lua stack. Register collects every function into a method table
 * published as the global mtAnimation, plus a proxy global mtpAnimation whose __index points at
 * it. SetMtLink must run after Register and after the global mtpBehaviour exists. It chains the
 * method table to that Behaviour proxy and builds the global Animation table through the Lua
 * function createcstable. Live objects are found through the shared objs dictionary, keyed by
 * userdata pointer.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
    /// <summary>
    /// Holds no instance state: every member is static, and Lua reaches it only through the
    /// function pointers that Register stores in the method table.
    /// </summary>
    public class LuaAnimation
    {
        public LuaAnimation() { }

        /// <summary>
        /// The same dictionary instance as LuaStatic.objs, because the reference is copied rather
        /// than the contents. Keys are userdata addresses converted with ToInt64, and values are
        /// the C# objects those userdata stand for. get_isnil and State look up objects here
        /// directly instead of going through Funcs.GetObj.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// The MonoPInvokeCallback attribute marks the static method as callable from native code,
        /// which Mono ahead-of-time builds require for delegates handed to native code. Every
        /// Lua-facing function below follows the lua_CFunction contract: it receives the Lua state
        /// and returns how many values it pushed.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_clip(IntPtr L)
        {
            // Slot 1 is the self argument when Lua calls obj:get_clip(). The 'as' cast turns both
            // a missing object and an object of another type into null, so both take the error
            // path below.
            UnityEngine.Animation out_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (out_object == null)
            {
                // The traceback call comes first and gets the message text, and only then is the
                // Lua error raised. The integer returned after it is the result count reported if
                // control ever comes back here.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A missing clip still pushes a value, an empty-tagged null through addGameObject2Lua.
            // The getter therefore always reports exactly one result.
            if (out_object.clip == null)
                LuaStatic.addGameObject2Lua(L, null, String.Empty);
            else
                LuaStatic.addGameObject2Lua(L, out_object.clip, "AnimationClip");
            // One value was pushed: the clip wrapper, or the null placeholder.
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_clip(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Lua nil clears the clip. Any other value goes through a hard cast, so an object that
            // is not an AnimationClip throws InvalidCastException instead of being ignored.
            if (!LuaDLL.lua_isnil(L, 2))
                in_object.clip = (UnityEngine.AnimationClip)Funcs.GetObj(L, 2);
            else
                in_object.clip = null;
            // Setters push nothing, so they report zero results.
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_playAutomatically(IntPtr L)
        {
            UnityEngine.Animation out_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (out_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Pushed as a real Lua boolean, so Lua sees true or false and not 1 or 0.
            LuaDLL.lua_pushboolean(L, out_object.playAutomatically);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_playAutomatically(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_toboolean follows Lua truthiness: only nil and false give false. A number 0 or
            // an empty string sets playAutomatically to true, and a missing argument reads as nil
            // and so sets it to false.
            in_object.playAutomatically = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_wrapMode(IntPtr L)
        {
            UnityEngine.Animation out_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (out_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Enums cross into Lua as their integer values. A wrapMode of WrapMode.Loop reaches
            // Lua as whatever integer Unity assigns to Loop, and the name is lost on the way.
            LuaDLL.lua_pushinteger(L, (int)out_object.wrapMode);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_wrapMode(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The integer goes back to the enum with a plain cast and no range check. An integer
            // Unity does not define is still stored as a WrapMode value.
            in_object.wrapMode = (UnityEngine.WrapMode)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isPlaying(IntPtr L)
        {
            UnityEngine.Animation out_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (out_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // isPlaying has a getter only, and Register adds no set_isPlaying. Lua can read it but
            // has no function here to assign it.
            LuaDLL.lua_pushboolean(L, out_object.isPlaying);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_animatePhysics(IntPtr L)
        {
            UnityEngine.Animation out_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (out_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, out_object.animatePhysics);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_animatePhysics(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Lua truthiness applies as in set_playAutomatically: only nil and false switch
            // animatePhysics off.
            in_object.animatePhysics = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_animateOnlyIfVisible(IntPtr L)
        {
            UnityEngine.Animation out_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (out_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, out_object.animateOnlyIfVisible);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_animateOnlyIfVisible(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same truthiness rule: passing 0 from Lua enables animateOnlyIfVisible.
            in_object.animateOnlyIfVisible = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_cullingType(IntPtr L)
        {
            UnityEngine.Animation out_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (out_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Pushed as the integer behind the AnimationCullingType value. set_cullingType casts
            // it back the same way.
            LuaDLL.lua_pushinteger(L, (int)out_object.cullingType);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_cullingType(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // No range check is made. The integer read from slot 2 becomes the culling type
            // unchanged.
            in_object.cullingType = (UnityEngine.AnimationCullingType)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_localBounds(IntPtr L)
        {
            UnityEngine.Animation out_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (out_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Bounds is a struct, so the (object) cast boxes a copy. Changing the Lua-side Bounds
            // does not change the component until that value is passed back through
            // set_localBounds.
            LuaStatic.addGameObject2Lua(L, (object)out_object.localBounds, "Bounds");
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_localBounds(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // nil does not clear the bounds. It assigns new Bounds(), whose center and size are
            // both zero vectors.
            if (!LuaDLL.lua_isnil(L, 2))
                in_object.localBounds = (UnityEngine.Bounds)Funcs.GetObj(L, 2);
            else
                in_object.localBounds = new UnityEngine.Bounds();
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Stop(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The parameterless Stop overload. Lua reaches the name-taking overload through the
            // separate entry Stop_2.
            in_object.Stop();
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Stop_2(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The clip name comes from slot 2. Overloads here are told apart only by their
            // registered names, such as Stop versus Stop_2, and never by looking at the Lua
            // argument types.
            string name = null;
            name = LuaDLL.lua_tostring(L, 2);
            in_object.Stop(name);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Rewind(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Here the named form is the unsuffixed Rewind, and the parameterless form is
            // Rewind_2. This is the reverse of the Stop and Stop_2 pairing, so Lua callers must
            // use the exact registered name.
            string name = null;
            name = LuaDLL.lua_tostring(L, 2);
            in_object.Rewind(name);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Rewind_2(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            in_object.Rewind();
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Sample(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Calls Sample with no arguments. Nothing is pushed and zero results are reported.
            in_object.Sample();
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int IsPlaying(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string name = null;
            name = LuaDLL.lua_tostring(L, 2);
            // Checks a single clip by name, unlike the isPlaying property, which reflects the
            // component as a whole. The bool result is pushed as a Lua boolean.
            var result = in_object.IsPlaying(name);
            LuaDLL.lua_pushboolean(L, result);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Play(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Play reports success as a bool, and that bool is the single value returned to Lua.
            var result = in_object.Play();
            LuaDLL.lua_pushboolean(L, result);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Play_2(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The mode variable starts at 0 and is then overwritten from slot 2. This overload
            // takes UnityEngine.PlayMode, while Play_5 takes the separate AnimationPlayMode enum,
            // so the same integer can mean different things in the two functions.
            UnityEngine.PlayMode mode = 0;
            mode = (UnityEngine.PlayMode)LuaDLL.lua_tointeger(L, 2);
            var result = in_object.Play(mode);
            LuaDLL.lua_pushboolean(L, result);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Play_3(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Argument slots: 2 holds the clip name and 3 the PlayMode integer. Play_4 is the form
            // that takes only the name.
            string animation = null;
            animation = LuaDLL.lua_tostring(L, 2);
            UnityEngine.PlayMode mode = 0;
            mode = (UnityEngine.PlayMode)LuaDLL.lua_tointeger(L, 3);
            var result = in_object.Play(animation, mode);
            LuaDLL.lua_pushboolean(L, result);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Play_4(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string animation = null;
            animation = LuaDLL.lua_tostring(L, 2);
            var result = in_object.Play(animation);
            LuaDLL.lua_pushboolean(L, result);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int CrossFade(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Slot layout: 2 is the clip name, 3 the fade length in seconds read as a Lua number
            // and narrowed to float, and 4 the PlayMode integer. CrossFade_2 and CrossFade_3 drop
            // the trailing arguments in turn.
            string animation = null;
            animation = LuaDLL.lua_tostring(L, 2);
            float fadeLength = 0f;
            fadeLength = (float)LuaDLL.lua_tonumber(L, 3);
            UnityEngine.PlayMode mode = 0;
            mode = (UnityEngine.PlayMode)LuaDLL.lua_tointeger(L, 4);
            // CrossFade returns void, so nothing is pushed and zero results are reported.
            in_object.CrossFade(animation, fadeLength, mode);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int CrossFade_2(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string animation = null;
            animation = LuaDLL.lua_tostring(L, 2);
            float fadeLength = 0f;
            fadeLength = (float)LuaDLL.lua_tonumber(L, 3);
            in_object.CrossFade(animation, fadeLength);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int CrossFade_3(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string animation = null;
            animation = LuaDLL.lua_tostring(L, 2);
            in_object.CrossFade(animation);
            return 0;
        }
        /// <summary>
        /// Blend takes the clip name in slot 2, the target weight in slot 3 and the fade length in
        /// slot 4. The _2 and _3 variants drop the fade length, then the weight as well.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Blend(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // All the Blend forms push nothing and report zero results.
            string animation = null;
            animation = LuaDLL.lua_tostring(L, 2);
            float targetWeight = 0f;
            targetWeight = (float)LuaDLL.lua_tonumber(L, 3);
            float fadeLength = 0f;
            fadeLength = (float)LuaDLL.lua_tonumber(L, 4);
            in_object.Blend(animation, targetWeight, fadeLength);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Blend_2(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string animation = null;
            animation = LuaDLL.lua_tostring(L, 2);
            float targetWeight = 0f;
            targetWeight = (float)LuaDLL.lua_tonumber(L, 3);
            in_object.Blend(animation, targetWeight);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Blend_3(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string animation = null;
            animation = LuaDLL.lua_tostring(L, 2);
            in_object.Blend(animation);
            return 0;
        }
        /// <summary>
        /// Queues a cross-fade and hands back the AnimationState that Unity returns. Slots: 2 clip
        /// name, 3 fade length, 4 QueueMode integer and 5 PlayMode integer. Slot 6 may optionally
        /// hold a type name for the returned wrapper.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int CrossFadeQueued(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string animation = null;
            animation = LuaDLL.lua_tostring(L, 2);
            float fadeLength = 0f;
            fadeLength = (float)LuaDLL.lua_tonumber(L, 3);
            UnityEngine.QueueMode queue = 0;
            queue = (UnityEngine.QueueMode)LuaDLL.lua_tointeger(L, 4);
            UnityEngine.PlayMode mode = 0;
            mode = (UnityEngine.PlayMode)LuaDLL.lua_tointeger(L, 5);
            var result = in_object.CrossFadeQueued(animation, fadeLength, queue, mode);
            // By default the wrapper's type tag is the runtime type name of the result, and an
            // empty string when there is no result.
            string name = null == result ? String.Empty : result.GetType().Name;
            // An optional string argument just past the real parameters replaces the tag. Each
            // variant checks a different slot: 6 here, 5 in _2, 4 in _3, 3 in _4. For example,
            // CrossFadeQueued_3(obj, "run", 0.3, "MyState") tags the result "MyState".
            if (LuaDLL.lua_isstring(L, 6)) { name = LuaDLL.lua_tostring(L, 6); }
            // A null result is still pushed, as an empty-tagged placeholder, so the single
            // reported result is always on the stack.
            if (result == null)
                LuaStatic.addGameObject2Lua(L, null, String.Empty);
            else
                LuaStatic.addGameObject2Lua(L, result, name);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int CrossFadeQueued_2(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string animation = null;
            animation = LuaDLL.lua_tostring(L, 2);
            float fadeLength = 0f;
            fadeLength = (float)LuaDLL.lua_tonumber(L, 3);
            UnityEngine.QueueMode queue = 0;
            queue = (UnityEngine.QueueMode)LuaDLL.lua_tointeger(L, 4);
            // No PlayMode is passed here, so Unity's default for that parameter applies. The
            // optional name override moves to slot 5.
            var result = in_object.CrossFadeQueued(animation, fadeLength, queue);
            string name = null == result ? String.Empty : result.GetType().Name;
            if (LuaDLL.lua_isstring(L, 5)) { name = LuaDLL.lua_tostring(L, 5); }
            if (result == null)
                LuaStatic.addGameObject2Lua(L, null, String.Empty);
            else
                LuaStatic.addGameObject2Lua(L, result, name);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int CrossFadeQueued_3(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string animation = null;
            animation = LuaDLL.lua_tostring(L, 2);
            float fadeLength = 0f;
            fadeLength = (float)LuaDLL.lua_tonumber(L, 3);
            // Only the name and fade length are passed. The optional tag slot is 4.
            var result = in_object.CrossFadeQueued(animation, fadeLength);
            string name = null == result ? String.Empty : result.GetType().Name;
            if (LuaDLL.lua_isstring(L, 4)) { name = LuaDLL.lua_tostring(L, 4); }
            if (result == null)
                LuaStatic.addGameObject2Lua(L, null, String.Empty);
            else
                LuaStatic.addGameObject2Lua(L, result, name);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int CrossFadeQueued_4(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string animation = null;
            animation = LuaDLL.lua_tostring(L, 2);
            // Only the clip name is passed, and the tag override is read from slot 3.
            var result = in_object.CrossFadeQueued(animation);
            string name = null == result ? String.Empty : result.GetType().Name;
            if (LuaDLL.lua_isstring(L, 3)) { name = LuaDLL.lua_tostring(L, 3); }
            if (result == null)
                LuaStatic.addGameObject2Lua(L, null, String.Empty);
            else
                LuaStatic.addGameObject2Lua(L, result, name);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int PlayQueued(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string animation = null;
            animation = LuaDLL.lua_tostring(L, 2);
            UnityEngine.QueueMode queue = 0;
            queue = (UnityEngine.QueueMode)LuaDLL.lua_tointeger(L, 3);
            UnityEngine.PlayMode mode = 0;
            mode = (UnityEngine.PlayMode)LuaDLL.lua_tointeger(L, 4);
            // Slots: 2 clip name, 3 QueueMode integer, 4 PlayMode integer. The tag override is in
            // slot 5. PlayQueued_2 and PlayQueued_3 drop the trailing mode arguments and move the
            // tag slot down to match.
            var result = in_object.PlayQueued(animation, queue, mode);
            string name = null == result ? String.Empty : result.GetType().Name;
            if (LuaDLL.lua_isstring(L, 5)) { name = LuaDLL.lua_tostring(L, 5); }
            if (result == null)
                LuaStatic.addGameObject2Lua(L, null, String.Empty);
            else
                LuaStatic.addGameObject2Lua(L, result, name);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int PlayQueued_2(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string animation = null;
            animation = LuaDLL.lua_tostring(L, 2);
            UnityEngine.QueueMode queue = 0;
            queue = (UnityEngine.QueueMode)LuaDLL.lua_tointeger(L, 3);
            // The optional tag is read from slot 4, since only name and queue are consumed.
            var result = in_object.PlayQueued(animation, queue);
            string name = null == result ? String.Empty : result.GetType().Name;
            if (LuaDLL.lua_isstring(L, 4)) { name = LuaDLL.lua_tostring(L, 4); }
            if (result == null)
                LuaStatic.addGameObject2Lua(L, null, String.Empty);
            else
                LuaStatic.addGameObject2Lua(L, result, name);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int PlayQueued_3(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string animation = null;
            animation = LuaDLL.lua_tostring(L, 2);
            // With just the clip name consumed, slot 3 is the optional tag.
            var result = in_object.PlayQueued(animation);
            string name = null == result ? String.Empty : result.GetType().Name;
            if (LuaDLL.lua_isstring(L, 3)) { name = LuaDLL.lua_tostring(L, 3); }
            if (result == null)
                LuaStatic.addGameObject2Lua(L, null, String.Empty);
            else
                LuaStatic.addGameObject2Lua(L, result, name);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int AddClip(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Clip argument handling: nil becomes a null clip, which is passed on to Unity
            // unchanged. A non-clip object in slot 2 fails the hard cast with
            // InvalidCastException.
            UnityEngine.AnimationClip clip = null;
            if (!LuaDLL.lua_isnil(L, 2))
                clip = (UnityEngine.AnimationClip)Funcs.GetObj(L, 2);
            else
                clip = null;
            string newName = null;
            // The clip is registered under the name from slot 3, and later calls such as Play_4 or
            // GetClip look it up by that name.
            newName = LuaDLL.lua_tostring(L, 3);
            in_object.AddClip(clip, newName);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int AddClip_2(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.AnimationClip clip = null;
            if (!LuaDLL.lua_isnil(L, 2))
                clip = (UnityEngine.AnimationClip)Funcs.GetObj(L, 2);
            else
                clip = null;
            string newName = null;
            newName = LuaDLL.lua_tostring(L, 3);
            // Slots 4 and 5 give the frame range and slot 6 the addLoopFrame flag. Because
            // lua_toboolean is used for that flag, a missing sixth argument counts as false.
            int firstFrame = 0;
            firstFrame = LuaDLL.lua_tointeger(L, 4);
            int lastFrame = 0;
            lastFrame = LuaDLL.lua_tointeger(L, 5);
            bool addLoopFrame = false;
            addLoopFrame = LuaDLL.lua_toboolean(L, 6);
            in_object.AddClip(clip, newName, firstFrame, lastFrame, addLoopFrame);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int AddClip_3(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.AnimationClip clip = null;
            if (!LuaDLL.lua_isnil(L, 2))
                clip = (UnityEngine.AnimationClip)Funcs.GetObj(L, 2);
            else
                clip = null;
            string newName = null;
            newName = LuaDLL.lua_tostring(L, 3);
            int firstFrame = 0;
            firstFrame = LuaDLL.lua_tointeger(L, 4);
            int lastFrame = 0;
            lastFrame = LuaDLL.lua_tointeger(L, 5);
            // Same as AddClip_2 without the loop-frame flag, so Unity's default for it applies.
            in_object.AddClip(clip, newName, firstFrame, lastFrame);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int RemoveClip(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Removes a clip by object reference. RemoveClip_2 removes it by name, reading a
            // string from slot 2.
            UnityEngine.AnimationClip clip = null;
            if (!LuaDLL.lua_isnil(L, 2))
                clip = (UnityEngine.AnimationClip)Funcs.GetObj(L, 2);
            else
                clip = null;
            in_object.RemoveClip(clip);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int RemoveClip_2(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string clipName = null;
            clipName = LuaDLL.lua_tostring(L, 2);
            in_object.RemoveClip(clipName);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetClipCount(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The count is pushed as a Lua integer, giving one result.
            var result = in_object.GetClipCount();
            LuaDLL.lua_pushinteger(L, result);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Play_5(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // This Play overload takes AnimationPlayMode, not the PlayMode of Play_2, so the
            // integer from slot 2 is read against a different enum.
            UnityEngine.AnimationPlayMode mode = 0;
            mode = (UnityEngine.AnimationPlayMode)LuaDLL.lua_tointeger(L, 2);
            var result = in_object.Play(mode);
            LuaDLL.lua_pushboolean(L, result);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Play_6(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string animation = null;
            animation = LuaDLL.lua_tostring(L, 2);
            UnityEngine.AnimationPlayMode mode = 0;
            // Slot 2 is the clip name and slot 3 the AnimationPlayMode integer. The bool result of
            // Play goes back to Lua.
            mode = (UnityEngine.AnimationPlayMode)LuaDLL.lua_tointeger(L, 3);
            var result = in_object.Play(animation, mode);
            LuaDLL.lua_pushboolean(L, result);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SyncLayer(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int layer = 0;
            // The layer index from slot 2 is passed through unchecked.
            layer = LuaDLL.lua_tointeger(L, 2);
            in_object.SyncLayer(layer);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetEnumerator(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The enumerator is wrapped as an opaque object. By default its tag is the runtime
            // type name of the enumerator, and a string in slot 2 overrides it.
            var result = in_object.GetEnumerator();
            string name = result.GetType().Name;
            if (LuaDLL.lua_isstring(L, 2)) { name = LuaDLL.lua_tostring(L, 2); }
            if (result == null)
                LuaStatic.addGameObject2Lua(L, null, String.Empty);
            else
                LuaStatic.addGameObject2Lua(L, result, name);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetClip(IntPtr L)
        {
            UnityEngine.Animation in_object = Funcs.GetObj(L, 1) as UnityEngine.Animation;
            if (in_object == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string name = null;
            name = LuaDLL.lua_tostring(L, 2);
            var result = in_object.GetClip(name);
            // The tag is called _name because the local name already holds the clip name from slot
            // 2. The optional override is read from slot 3.
            string _name = null == result ? String.Empty : result.GetType().Name;
            if (LuaDLL.lua_isstring(L, 3)) { _name = LuaDLL.lua_tostring(L, 3); }
            if (result == null)
                LuaStatic.addGameObject2Lua(L, null, String.Empty);
            else
                LuaStatic.addGameObject2Lua(L, result, _name);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Reads the raw userdata address instead of using Funcs.GetObj. This lets the check
            // work even when the object has already been destroyed on the Unity side.
            IntPtr pointer = LuaDLL.lua_touserdata(L, 1);

            UnityEngine.Animation obj = null;
            object o;

            // An address with no dictionary entry counts as nil, so true is pushed.
            if (objs.TryGetValue(pointer.ToInt64(), out o))
            {
                obj = (UnityEngine.Animation)o;
                // The comparison runs on the UnityEngine.Animation type, so Unity's overloaded ==
                // applies. A destroyed component that is still in objs also reports true.
                LuaDLL.lua_pushboolean(L, obj == null);
            }
            else
                LuaDLL.lua_pushboolean(L, true);
            return 1;
        }
        /// <summary>
        /// Builds the Animation method table and leaves the Lua stack as it found it. Every
        /// pushstdcallcfunction and setfield pair below pushes a function, stores it in the table
        /// at index -2 and pops it again, so the table stays at the top of the stack.
        /// </summary>
        public static void Register(IntPtr L)
        {
            // The new table at the top of the stack is the method table that every following
            // setfield(-2, ...) fills.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_clip);
            LuaDLL.lua_setfield(L, -2, "get_clip");
            LuaDLL.lua_pushstdcallcfunction(L, set_clip);
            LuaDLL.lua_setfield(L, -2, "set_clip");
            LuaDLL.lua_pushstdcallcfunction(L, get_playAutomatically);
            LuaDLL.lua_setfield(L, -2, "get_playAutomatically");
            LuaDLL.lua_pushstdcallcfunction(L, set_playAutomatically);
            LuaDLL.lua_setfield(L, -2, "set_playAutomatically");
            LuaDLL.lua_pushstdcallcfunction(L, get_wrapMode);
            LuaDLL.lua_setfield(L, -2, "get_wrapMode");
            LuaDLL.lua_pushstdcallcfunction(L, set_wrapMode);
            LuaDLL.lua_setfield(L, -2, "set_wrapMode");
            LuaDLL.lua_pushstdcallcfunction(L, get_isPlaying);
            LuaDLL.lua_setfield(L, -2, "get_isPlaying");
            LuaDLL.lua_pushstdcallcfunction(L, get_animatePhysics);
            LuaDLL.lua_setfield(L, -2, "get_animatePhysics");
            LuaDLL.lua_pushstdcallcfunction(L, set_animatePhysics);
            LuaDLL.lua_setfield(L, -2, "set_animatePhysics");
            LuaDLL.lua_pushstdcallcfunction(L, get_animateOnlyIfVisible);
            LuaDLL.lua_setfield(L, -2, "get_animateOnlyIfVisible");
            LuaDLL.lua_pushstdcallcfunction(L, set_animateOnlyIfVisible);
            LuaDLL.lua_setfield(L, -2, "set_animateOnlyIfVisible");
            LuaDLL.lua_pushstdcallcfunction(L, get_cullingType);
            LuaDLL.lua_setfield(L, -2, "get_cullingType");
            LuaDLL.lua_pushstdcallcfunction(L, set_cullingType);
            LuaDLL.lua_setfield(L, -2, "set_cullingType");
            LuaDLL.lua_pushstdcallcfunction(L, get_localBounds);
            LuaDLL.lua_setfield(L, -2, "get_localBounds");
            LuaDLL.lua_pushstdcallcfunction(L, set_localBounds);
            LuaDLL.lua_setfield(L, -2, "set_localBounds");
            LuaDLL.lua_pushstdcallcfunction(L, Stop);
            LuaDLL.lua_setfield(L, -2, "Stop");
            LuaDLL.lua_pushstdcallcfunction(L, Stop_2);
            LuaDLL.lua_setfield(L, -2, "Stop_2");
            LuaDLL.lua_pushstdcallcfunction(L, Rewind);
            LuaDLL.lua_setfield(L, -2, "Rewind");
            LuaDLL.lua_pushstdcallcfunction(L, Rewind_2);
            LuaDLL.lua_setfield(L, -2, "Rewind_2");
            LuaDLL.lua_pushstdcallcfunction(L, Sample);
            LuaDLL.lua_setfield(L, -2, "Sample");
            LuaDLL.lua_pushstdcallcfunction(L, IsPlaying);
            LuaDLL.lua_setfield(L, -2, "IsPlaying");
            LuaDLL.lua_pushstdcallcfunction(L, Play);
            LuaDLL.lua_setfield(L, -2, "Play");
            LuaDLL.lua_pushstdcallcfunction(L, Play_2);
            LuaDLL.lua_setfield(L, -2, "Play_2");
            LuaDLL.lua_pushstdcallcfunction(L, Play_3);
            LuaDLL.lua_setfield(L, -2, "Play_3");
            LuaDLL.lua_pushstdcallcfunction(L, Play_4);
            LuaDLL.lua_setfield(L, -2, "Play_4");
            LuaDLL.lua_pushstdcallcfunction(L, CrossFade);
            LuaDLL.lua_setfield(L, -2, "CrossFade");
            LuaDLL.lua_pushstdcallcfunction(L, CrossFade_2);
            LuaDLL.lua_setfield(L, -2, "CrossFade_2");
            LuaDLL.lua_pushstdcallcfunction(L, CrossFade_3);
            LuaDLL.lua_setfield(L, -2, "CrossFade_3");
            LuaDLL.lua_pushstdcallcfunction(L, Blend);
            LuaDLL.lua_setfield(L, -2, "Blend");
            LuaDLL.lua_pushstdcallcfunction(L, Blend_2);
            LuaDLL.lua_setfield(L, -2, "Blend_2");
            LuaDLL.lua_pushstdcallcfunction(L, Blend_3);
            LuaDLL.lua_setfield(L, -2, "Blend_3");
            LuaDLL.lua_pushstdcallcfunction(L, CrossFadeQueued);
            LuaDLL.lua_setfield(L, -2, "CrossFadeQueued");
            LuaDLL.lua_pushstdcallcfunction(L, CrossFadeQueued_2);
            LuaDLL.lua_setfield(L, -2, "CrossFadeQueued_2");
            LuaDLL.lua_pushstdcallcfunction(L, CrossFadeQueued_3);
            LuaDLL.lua_setfield(L, -2, "CrossFadeQueued_3");
            LuaDLL.lua_pushstdcallcfunction(L, CrossFadeQueued_4);
            LuaDLL.lua_setfield(L, -2, "CrossFadeQueued_4");
            LuaDLL.lua_pushstdcallcfunction(L, PlayQueued);
            LuaDLL.lua_setfield(L, -2, "PlayQueued");
            LuaDLL.lua_pushstdcallcfunction(L, PlayQueued_2);
            LuaDLL.lua_setfield(L, -2, "PlayQueued_2");
            LuaDLL.lua_pushstdcallcfunction(L, PlayQueued_3);
            LuaDLL.lua_setfield(L, -2, "PlayQueued_3");
            LuaDLL.lua_pushstdcallcfunction(L, AddClip);
            LuaDLL.lua_setfield(L, -2, "AddClip");
            LuaDLL.lua_pushstdcallcfunction(L, AddClip_2);
            LuaDLL.lua_setfield(L, -2, "AddClip_2");
            LuaDLL.lua_pushstdcallcfunction(L, AddClip_3);
            LuaDLL.lua_setfield(L, -2, "AddClip_3");
            LuaDLL.lua_pushstdcallcfunction(L, RemoveClip);
            LuaDLL.lua_setfield(L, -2, "RemoveClip");
            LuaDLL.lua_pushstdcallcfunction(L, RemoveClip_2);
            LuaDLL.lua_setfield(L, -2, "RemoveClip_2");
            LuaDLL.lua_pushstdcallcfunction(L, GetClipCount);
            LuaDLL.lua_setfield(L, -2, "GetClipCount");
            LuaDLL.lua_pushstdcallcfunction(L, Play_5);
            LuaDLL.lua_setfield(L, -2, "Play_5");
            LuaDLL.lua_pushstdcallcfunction(L, Play_6);
            LuaDLL.lua_setfield(L, -2, "Play_6");
            LuaDLL.lua_pushstdcallcfunction(L, SyncLayer);
            LuaDLL.lua_setfield(L, -2, "SyncLayer");
            LuaDLL.lua_pushstdcallcfunction(L, GetEnumerator);
            LuaDLL.lua_setfield(L, -2, "GetEnumerator");
            LuaDLL.lua_pushstdcallcfunction(L, GetClip);
            LuaDLL.lua_setfield(L, -2, "GetClip");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // "unbind" is bound to a shared LuaStatic function, not one defined in this class.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // "State" exposes the Animation indexer defined at the end of this class.
            LuaDLL.lua_pushstdcallcfunction(L, State);
            LuaDLL.lua_setfield(L, -2, "State");
            // setglobal pops what it stores, so the table is copied first and the original stays
            // on the stack for the proxy step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtAnimation");
            // The new proxy table is now at -1 and the method table at -2.
            LuaDLL.lua_newtable(L);
            // A copy of the method table becomes the proxy's __index, so lookups on values whose
            // metatable is mtpAnimation fall through to these functions.
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            // Storing the proxy pops it, leaving only the method table.
            LuaDLL.lua_setglobal(L, "mtpAnimation");
            // Removes the method table, which is now reachable through the globals, so the stack
            // is balanced.
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Requires Register to have run, so that mtAnimation exists, and requires the global
        /// mtpBehaviour to be set. The stack is balanced on exit, and the global Animation is left
        /// as a fresh table whose metatable carries name and __gc.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtAnimation");
            LuaDLL.lua_getglobal(L, "mtpBehaviour");
            // Makes mtpBehaviour the metatable of the Animation method table. Names missing from
            // mtAnimation are then looked up through mtpBehaviour. setmetatable pops mtpBehaviour,
            // leaving only mtAnimation on the stack.
            LuaDLL.lua_setmetatable(L, -2);
            // This new table, T1, will be the metatable of the global Animation. It gets a name
            // field and a __gc handler that calls LuaStatic.GameObjectGC.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "Animation");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            // A second new table, T2, becomes the global Animation. The stack is now mtAnimation,
            // T1, T2.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // With createcstable on top, each pushvalue(-4) reaches one element further up,
            // because every push shifts the indices. The three calls copy mtAnimation, then T1,
            // then T2, so createcstable gets (mtAnimation, T1, T2) as its arguments.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Three arguments and zero results are requested, so after the call the stack is back
            // to mtAnimation, T1, T2. The status code returned by pcall is not looked at.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Sets T1 as T2's metatable and pops T1.
            LuaDLL.lua_setmetatable(L, -2);
            // Publishes T2 as the global Animation. The final pop then removes mtAnimation.
            LuaDLL.lua_setglobal(L, "Animation");
            LuaDLL.lua_pop(L, 1);
        }
        /// <summary>
        /// Lua-facing accessor for the Animation indexer: slot 1 is the Animation userdata and slot
        /// 2 a clip name. It pushes the matching AnimationState wrapper, or nil, as one result, and
        /// turns any C# exception into a Lua error.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int State(IntPtr L)
        {
            string error_str;
            try
            {
                IntPtr pointer = LuaDLL.lua_touserdata(L, 1);
                object o = null;
                UnityEngine.Animation in_object = null;
                // The object is looked up directly in objs by userdata address. An address with no
                // entry becomes a Lua error. A found entry that is not an Animation becomes null
                // through 'as', and the indexer below then throws, which the catch block turns
                // into a Lua error.
                if (objs.TryGetValue(pointer.ToInt64(), out o))
                {
                    in_object = objs[pointer.ToInt64()] as UnityEngine.Animation;
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                string name = LuaDLL.lua_tostring(L, 2);
                // Gets the state of the clip with that name through the Animation indexer.
                UnityEngine.AnimationState out_object = in_object[name];
                // Unlike the other wrappers in this class, a missing state pushes a real Lua nil,
                // not a null placeholder.
                if (out_object == null)
                    LuaDLL.lua_pushnil(L);
                else
                    LuaStatic.addGameObject2Lua(L, out_object, "AnimationState");
                return 1;
            }
            catch (Exception e)
            {
                // Only the exception text is kept here. The Lua error is raised after the catch
                // block has been left.
                error_str = e.ToString();
            }
            // The full exception text, including the C# stack trace, is passed to traceback before
            // lua_error raises the error.
            LuaStatic.traceback(L, error_str);
            LuaDLL.lua_error(L);
            return 1;
        }
    }

}
