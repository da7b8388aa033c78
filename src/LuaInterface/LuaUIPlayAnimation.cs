/*
 * Exposes UIPlayAnimation to Lua as C functions: accessors for the static current instance and for
 * instance fields, plus two Play wrappers. Instance functions take the target at argument 1 and
 * raise a Lua error if it does not resolve to a UIPlayAnimation. Getters push one value and return
 * 1; setters read argument 2 and return 0. Object fields cross as wrapped objects, enum fields as
 * integers, booleans by Lua truthiness, and the onFinished list as a 1-based Lua array. Register
 * builds and publishes the method table, and SetMtLink, run after it, chains that table to
 * mtpMonoBehaviour and publishes the UIPlayAnimation global.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace LuaInterface
{
    public class LuaUIPlayAnimation
    {
        public LuaUIPlayAnimation()
        {
        }
        /// <summary>
        /// Refers to the same dictionary as LuaStatic.objs; get_isnil looks entries up by the
        /// address of the userdata at argument 1, converted to a long.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;


        /// <summary>
        /// Static member: there is no target argument and no null-target check, and exactly one
        /// value is pushed on either branch.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_current(IntPtr L)
        {
            if (UIPlayAnimation.current == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UIPlayAnimation.current, "UIPlayAnimation");
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_current(IntPtr L)
        {
            // The new value is argument 1 because no instance precedes it; nil clears current, and
            // an object of another type throws InvalidCastException at the cast.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                UIPlayAnimation.current = (UIPlayAnimation)Funcs.GetObj(L, 1);
            }
            else
            {
                UIPlayAnimation.current = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_target(IntPtr L)
        {
            // The as cast turns both a missing object and one of another type into null, which
            // leads to the traceback and Lua error; every instance function below repeats this
            // guard.
            UIPlayAnimation o = Funcs.GetObj(L, 1) as UIPlayAnimation;
            if (o == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            if (o.target == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, o.target, "Animation");
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_target(IntPtr L)
        {
            UIPlayAnimation o = Funcs.GetObj(L, 1) as UIPlayAnimation;
            if (o == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // Nil clears target; any other value must be an Animation or the direct cast throws.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                o.target = (UnityEngine.Animation)Funcs.GetObj(L, 2);
            }
            else
            {
                o.target = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_animator(IntPtr L)
        {
            UIPlayAnimation o = Funcs.GetObj(L, 1) as UIPlayAnimation;
            if (o == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            if (o.animator == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, o.animator, "Animator");
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_animator(IntPtr L)
        {
            UIPlayAnimation o = Funcs.GetObj(L, 1) as UIPlayAnimation;
            if (o == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // Nil clears animator; any other value must be an Animator or the direct cast throws.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                o.animator = (UnityEngine.Animator)Funcs.GetObj(L, 2);
            }
            else
            {
                o.animator = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_clipName(IntPtr L)
        {
            UIPlayAnimation o = Funcs.GetObj(L, 1) as UIPlayAnimation;
            if (o == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            LuaDLL.lua_pushstring(L,o.clipName);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_clipName(IntPtr L)
        {
            UIPlayAnimation o = Funcs.GetObj(L, 1) as UIPlayAnimation;
            if (o == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // lua_tostring also accepts numbers, so passing 5 stores the text "5".
            o.clipName = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_trigger(IntPtr L)
        {
            UIPlayAnimation o = Funcs.GetObj(L, 1) as UIPlayAnimation;
            if (o == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // Enum values cross as their underlying integer, and the setter uses the matching
            // cast, so a value read and written back is unchanged.
            LuaDLL.lua_pushinteger(L,(int)o.trigger);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_trigger(IntPtr L)
        {
            UIPlayAnimation o = Funcs.GetObj(L, 1) as UIPlayAnimation;
            if (o == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // The integer is cast without a range check, so a number that names no declared member
            // of the enum is still stored.
            o.trigger = (AnimationOrTween.Trigger)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_playDirection(IntPtr L)
        {
            UIPlayAnimation o = Funcs.GetObj(L, 1) as UIPlayAnimation;
            if (o == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            LuaDLL.lua_pushinteger(L,(int)o.playDirection);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_playDirection(IntPtr L)
        {
            UIPlayAnimation o = Funcs.GetObj(L, 1) as UIPlayAnimation;
            if (o == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // Same unchecked integer-to-enum conversion as set_trigger.
            o.playDirection = (AnimationOrTween.Direction)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_resetOnPlay(IntPtr L)
        {
            UIPlayAnimation o = Funcs.GetObj(L, 1) as UIPlayAnimation;
            if (o == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            LuaDLL.lua_pushboolean(L,o.resetOnPlay);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_resetOnPlay(IntPtr L)
        {
            UIPlayAnimation o = Funcs.GetObj(L, 1) as UIPlayAnimation;
            if (o == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // lua_toboolean follows Lua truthiness: only nil and false give false, so passing 0 or
            // an empty string sets true.
            o.resetOnPlay = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_clearSelection(IntPtr L)
        {
            UIPlayAnimation o = Funcs.GetObj(L, 1) as UIPlayAnimation;
            if (o == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            LuaDLL.lua_pushboolean(L,o.clearSelection);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_clearSelection(IntPtr L)
        {
            UIPlayAnimation o = Funcs.GetObj(L, 1) as UIPlayAnimation;
            if (o == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            o.clearSelection = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_ifDisabledOnPlay(IntPtr L)
        {
            UIPlayAnimation o = Funcs.GetObj(L, 1) as UIPlayAnimation;
            if (o == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            LuaDLL.lua_pushinteger(L,(int)o.ifDisabledOnPlay);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_ifDisabledOnPlay(IntPtr L)
        {
            UIPlayAnimation o = Funcs.GetObj(L, 1) as UIPlayAnimation;
            if (o == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // Same unchecked integer-to-enum conversion as set_trigger, here for the enable
            // condition.
            o.ifDisabledOnPlay = (AnimationOrTween.EnableCondition)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_disableWhenFinished(IntPtr L)
        {
            UIPlayAnimation o = Funcs.GetObj(L, 1) as UIPlayAnimation;
            if (o == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            LuaDLL.lua_pushinteger(L,(int)o.disableWhenFinished);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_disableWhenFinished(IntPtr L)
        {
            UIPlayAnimation o = Funcs.GetObj(L, 1) as UIPlayAnimation;
            if (o == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // Same unchecked integer-to-enum conversion, here for the disable condition.
            o.disableWhenFinished = (AnimationOrTween.DisableCondition)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_onFinished(IntPtr L)
        {
            UIPlayAnimation o = Funcs.GetObj(L, 1) as UIPlayAnimation;
            if (o == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // i counts the entries pushed so far, so each delegate lands at key 1, 2, 3 and so on
            // in list order.
            int i = 0;
            LuaDLL.lua_newtable(L);
            foreach (var v in o.onFinished)
            {
                // Null entries are still pushed and given a key, which keeps Lua positions aligned
                // with list positions.
                if (v == null)
                {
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                }
                else
                {
                    LuaStatic.addGameObject2Lua(L, v, "EventDelegate");
                }
                i++;
                // With table and value on the stack, pushing the key and inserting it at -2 gives
                // table, key, value; settable(-3) stores the pair and pops both, leaving the table
                // on top for the next entry and the return. A two-item list yields {[1]=first,
                // [2]=second}.
                LuaDLL.lua_pushnumber(L, i);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_onFinished(IntPtr L)
        {
            UIPlayAnimation o = Funcs.GetObj(L, 1) as UIPlayAnimation;
            if (o == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // A new list replaces the old one rather than clearing it, so any other holder of the
            // previous list keeps its contents.
            o.onFinished = new System.Collections.Generic.List<EventDelegate>();
            // lua_objlen gives the array length of the table at argument 2; for {a, b, c} it is 3
            // and keys 1 to 3 are read.
            int len = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < len; i++)
            {
                EventDelegate r = null;
                LuaDLL.lua_pushinteger(L, i + 1);
                // Index -2 is argument 2 only while the stack holds exactly the two arguments plus
                // the pushed key; the pop at the end of each pass restores that height.
                LuaDLL.lua_gettable(L, -2);
                // A nil slot adds null to the list; any other value must be an EventDelegate or
                // the cast throws.
                if (!LuaDLL.lua_isnil(L, -1))
                {
                    r = (EventDelegate)Funcs.GetObj(L, -1);
                }
                else
                {
                    r = null;
                }
                LuaDLL.lua_pop(L, 1);
                o.onFinished.Add(r);
            }
            return 0;
        }


        /// <summary>
        /// The two C# Play overloads are registered under separate names, so Lua chooses Play or
        /// Play_2 itself; an omitted argument 2 reads as false.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Play(IntPtr L)
        {
            UIPlayAnimation o = Funcs.GetObj(L, 1) as UIPlayAnimation;
            if (o == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            bool b_0 = default(bool);
            b_0 = LuaDLL.lua_toboolean(L, 2);
            o.Play(b_0);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Play_2(IntPtr L)
        {
            UIPlayAnimation o = Funcs.GetObj(L, 1) as UIPlayAnimation;
            if (o == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            bool b_0 = default(bool);
            b_0 = LuaDLL.lua_toboolean(L, 2);
            bool b_1 = default(bool);
            b_1 = LuaDLL.lua_toboolean(L, 3);
            o.Play(b_0, b_1);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr union = LuaDLL.lua_touserdata(L, 1);
            UIPlayAnimation r = null;
            object o=null;
            if (objs.TryGetValue(union.ToInt64(), out o))
            {
                r = (UIPlayAnimation)o;
                LuaDLL.lua_pushboolean(L, r == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        public static void Register(IntPtr L)
        {
            // Each pushed function is popped by the setfield that stores it, so the method table
            // stays at -1 while all bindings are added.
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstdcallcfunction(L, get_current);
            LuaDLL.lua_setfield(L, -2, "get_current");
            LuaDLL.lua_pushstdcallcfunction(L, set_current);
            LuaDLL.lua_setfield(L, -2, "set_current");

            LuaDLL.lua_pushstdcallcfunction(L, get_target);
            LuaDLL.lua_setfield(L, -2, "get_target");
            LuaDLL.lua_pushstdcallcfunction(L, set_target);
            LuaDLL.lua_setfield(L, -2, "set_target");

            LuaDLL.lua_pushstdcallcfunction(L, get_animator);
            LuaDLL.lua_setfield(L, -2, "get_animator");
            LuaDLL.lua_pushstdcallcfunction(L, set_animator);
            LuaDLL.lua_setfield(L, -2, "set_animator");

            LuaDLL.lua_pushstdcallcfunction(L, get_clipName);
            LuaDLL.lua_setfield(L, -2, "get_clipName");
            LuaDLL.lua_pushstdcallcfunction(L, set_clipName);
            LuaDLL.lua_setfield(L, -2, "set_clipName");

            LuaDLL.lua_pushstdcallcfunction(L, get_trigger);
            LuaDLL.lua_setfield(L, -2, "get_trigger");
            LuaDLL.lua_pushstdcallcfunction(L, set_trigger);
            LuaDLL.lua_setfield(L, -2, "set_trigger");

            LuaDLL.lua_pushstdcallcfunction(L, get_playDirection);
            LuaDLL.lua_setfield(L, -2, "get_playDirection");
            LuaDLL.lua_pushstdcallcfunction(L, set_playDirection);
            LuaDLL.lua_setfield(L, -2, "set_playDirection");

            LuaDLL.lua_pushstdcallcfunction(L, get_resetOnPlay);
            LuaDLL.lua_setfield(L, -2, "get_resetOnPlay");
            LuaDLL.lua_pushstdcallcfunction(L, set_resetOnPlay);
            LuaDLL.lua_setfield(L, -2, "set_resetOnPlay");

            LuaDLL.lua_pushstdcallcfunction(L, get_clearSelection);
            LuaDLL.lua_setfield(L, -2, "get_clearSelection");
            LuaDLL.lua_pushstdcallcfunction(L, set_clearSelection);
            LuaDLL.lua_setfield(L, -2, "set_clearSelection");

            LuaDLL.lua_pushstdcallcfunction(L, get_ifDisabledOnPlay);
            LuaDLL.lua_setfield(L, -2, "get_ifDisabledOnPlay");
            LuaDLL.lua_pushstdcallcfunction(L, set_ifDisabledOnPlay);
            LuaDLL.lua_setfield(L, -2, "set_ifDisabledOnPlay");

            LuaDLL.lua_pushstdcallcfunction(L, get_disableWhenFinished);
            LuaDLL.lua_setfield(L, -2, "get_disableWhenFinished");
            LuaDLL.lua_pushstdcallcfunction(L, set_disableWhenFinished);
            LuaDLL.lua_setfield(L, -2, "set_disableWhenFinished");

            LuaDLL.lua_pushstdcallcfunction(L, get_onFinished);
            LuaDLL.lua_setfield(L, -2, "get_onFinished");
            LuaDLL.lua_pushstdcallcfunction(L, set_onFinished);
            LuaDLL.lua_setfield(L, -2, "set_onFinished");


            LuaDLL.lua_pushstdcallcfunction(L, Play);
            LuaDLL.lua_setfield(L, -2, "Play");
            LuaDLL.lua_pushstdcallcfunction(L, Play_2);
            LuaDLL.lua_setfield(L, -2, "Play_2");
            
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind reuses the shared LuaStatic.removeGameObjectFrameCache rather than a function
            // of this class.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");


            // The copy is consumed by setglobal so the method table stays on the stack to become
            // __index of mtpUIPlayAnimation; the final pop restores the entry stack height.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIPlayAnimation");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIPlayAnimation");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Needs mtUIPlayAnimation from Register and mtpMonoBehaviour already set; a nil parent
        /// would leave the method table without a metatable, so inherited lookups would find
        /// nothing.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUIPlayAnimation");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIPlayAnimation");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each pushvalue(-4) reaches one slot deeper as the stack grows, so createcstable
            // receives mtUIPlayAnimation, the name/__gc table and the empty table, in that order.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);

            LuaDLL.lua_pcall(L, 3, 0, 0);

            // Once pcall has popped the function and its arguments, the empty table becomes the
            // metatable of the name/__gc table, which is published as UIPlayAnimation; the pop
            // drops mtUIPlayAnimation.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIPlayAnimation");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
