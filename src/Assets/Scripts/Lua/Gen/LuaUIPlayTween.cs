/*
 * Exposes a UIPlayTween component's settings, its onFinished delegate list, its Play method and
 * the static UIPlayTween.current to Lua through static C callbacks. Register builds the callback
 * table and publishes it as global mtUIPlayTween and as the __index of global mtpUIPlayTween.
 * SetMtLink then chains mtUIPlayTween to mtpMonoBehaviour and creates global UIPlayTween, so it
 * must follow Register. Instance callbacks read the component at index 1 and any new value at
 * index 2, and raise a Lua error if index 1 is not a UIPlayTween. Enums travel as integers,
 * booleans follow Lua truthiness, and onFinished moves as a 1-based Lua array.
 */
namespace LuaInterface
{
    using AnimationOrTween;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaUIPlayTween
    {
        /// <summary>
        /// Shares LuaStatic.objs by reference; get_isnil looks up userdata addresses in it.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_current(IntPtr L)
        {
            // current is static, so no component argument is read; a null current is pushed with
            // an empty type name.
            if (UIPlayTween.current == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UIPlayTween.current, "UIPlayTween");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_disableWhenFinished(IntPtr L)
        {
            // Because of 'as', both a missing object and one of another type become null, which
            // raises a Lua error after a traceback.
            UIPlayTween obj = Funcs.GetObj(L, 1) as UIPlayTween;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // DisableCondition is passed as its underlying integer, and set_disableWhenFinished
            // casts it back unchecked.
            LuaDLL.lua_pushinteger(L, (int) obj.disableWhenFinished);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_ifDisabledOnPlay(IntPtr L)
        {
            UIPlayTween obj = Funcs.GetObj(L, 1) as UIPlayTween;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // EnableCondition likewise crosses as its underlying integer.
            LuaDLL.lua_pushinteger(L, (int) obj.ifDisabledOnPlay);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_includeChildren(IntPtr L)
        {
            UIPlayTween obj = Funcs.GetObj(L, 1) as UIPlayTween;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.includeChildren);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // The address of the userdata at index 1 is the key; a missing entry counts as nil, as
            // does a null entry.
            IntPtr p = LuaDLL.lua_touserdata(L, 1);
            UIPlayTween component = null;
            object obj2 = null;
            if (objs.TryGetValue(p.ToInt64(), out obj2))
            {
                // Throws InvalidCastException if the stored entry is not a UIPlayTween.
                component = (UIPlayTween) obj2;
                LuaDLL.lua_pushboolean(L, component == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_onFinished(IntPtr L)
        {
            UIPlayTween obj = Funcs.GetObj(L, 1) as UIPlayTween;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // num counts the entries pushed so far and supplies the next 1-based key, so a list of
            // three delegates fills keys 1, 2 and 3 in list order.
            int num = 0;
            LuaDLL.lua_newtable(L);
            foreach (EventDelegate delegate2 in obj.onFinished)
            {
                // ReferenceEquals bypasses any overloaded equality. A null entry is handed to
                // addGameObject2Lua with an empty type name and still uses up a key number.
                if (object.ReferenceEquals(delegate2, null))
                {
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                }
                else
                {
                    LuaStatic.addGameObject2Lua(L, delegate2, "EventDelegate");
                }
                num++;
                // Before this line the stack is table, value. Pushing the key and inserting it at
                // -2 gives table, key, value. lua_settable at -3 then stores the pair and pops
                // both, leaving the table on top for the next item and as the single return value.
                LuaDLL.lua_pushnumber(L, (double) num);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_playDirection(IntPtr L)
        {
            UIPlayTween obj = Funcs.GetObj(L, 1) as UIPlayTween;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Direction crosses as its underlying integer.
            LuaDLL.lua_pushinteger(L, (int) obj.playDirection);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_resetIfDisabled(IntPtr L)
        {
            UIPlayTween obj = Funcs.GetObj(L, 1) as UIPlayTween;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.resetIfDisabled);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_resetOnPlay(IntPtr L)
        {
            UIPlayTween obj = Funcs.GetObj(L, 1) as UIPlayTween;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.resetOnPlay);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_trigger(IntPtr L)
        {
            UIPlayTween obj = Funcs.GetObj(L, 1) as UIPlayTween;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // AnimationOrTween.Trigger crosses as its underlying integer.
            LuaDLL.lua_pushinteger(L, (int) obj.trigger);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_tweenGroup(IntPtr L)
        {
            UIPlayTween obj = Funcs.GetObj(L, 1) as UIPlayTween;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // tweenGroup is already an int, so it is pushed without a cast.
            LuaDLL.lua_pushinteger(L, obj.tweenGroup);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_tweenTarget(IntPtr L)
        {
            UIPlayTween obj = Funcs.GetObj(L, 1) as UIPlayTween;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // GameObject uses Unity's overloaded ==, so a destroyed target also reads as null
            // here.
            if (obj.tweenTarget == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.tweenTarget, "GameObject");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Play(IntPtr L)
        {
            UIPlayTween obj = Funcs.GetObj(L, 1) as UIPlayTween;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_toboolean is false only for nil and false. Calling Play with no second argument
            // therefore passes false, while 0 or an empty string passes true.
            bool forward = false;
            forward = LuaDLL.lua_toboolean(L, 2);
            obj.Play(forward);
            return 0;
        }

        public static void Register(IntPtr L)
        {
            // All callbacks go into this one table, including the static get_current and
            // set_current; unbind maps to LuaStatic.removeGameObjectFrameCache.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlayTween.get_current));
            LuaDLL.lua_setfield(L, -2, "get_current");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlayTween.set_current));
            LuaDLL.lua_setfield(L, -2, "set_current");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlayTween.get_tweenTarget));
            LuaDLL.lua_setfield(L, -2, "get_tweenTarget");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlayTween.set_tweenTarget));
            LuaDLL.lua_setfield(L, -2, "set_tweenTarget");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlayTween.get_tweenGroup));
            LuaDLL.lua_setfield(L, -2, "get_tweenGroup");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlayTween.set_tweenGroup));
            LuaDLL.lua_setfield(L, -2, "set_tweenGroup");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlayTween.get_trigger));
            LuaDLL.lua_setfield(L, -2, "get_trigger");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlayTween.set_trigger));
            LuaDLL.lua_setfield(L, -2, "set_trigger");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlayTween.get_playDirection));
            LuaDLL.lua_setfield(L, -2, "get_playDirection");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlayTween.set_playDirection));
            LuaDLL.lua_setfield(L, -2, "set_playDirection");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlayTween.get_resetOnPlay));
            LuaDLL.lua_setfield(L, -2, "get_resetOnPlay");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlayTween.set_resetOnPlay));
            LuaDLL.lua_setfield(L, -2, "set_resetOnPlay");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlayTween.get_resetIfDisabled));
            LuaDLL.lua_setfield(L, -2, "get_resetIfDisabled");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlayTween.set_resetIfDisabled));
            LuaDLL.lua_setfield(L, -2, "set_resetIfDisabled");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlayTween.get_ifDisabledOnPlay));
            LuaDLL.lua_setfield(L, -2, "get_ifDisabledOnPlay");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlayTween.set_ifDisabledOnPlay));
            LuaDLL.lua_setfield(L, -2, "set_ifDisabledOnPlay");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlayTween.get_disableWhenFinished));
            LuaDLL.lua_setfield(L, -2, "get_disableWhenFinished");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlayTween.set_disableWhenFinished));
            LuaDLL.lua_setfield(L, -2, "set_disableWhenFinished");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlayTween.get_includeChildren));
            LuaDLL.lua_setfield(L, -2, "get_includeChildren");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlayTween.set_includeChildren));
            LuaDLL.lua_setfield(L, -2, "set_includeChildren");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlayTween.get_onFinished));
            LuaDLL.lua_setfield(L, -2, "get_onFinished");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlayTween.set_onFinished));
            LuaDLL.lua_setfield(L, -2, "set_onFinished");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlayTween.Play));
            LuaDLL.lua_setfield(L, -2, "Play");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPlayTween.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The copy feeds global mtUIPlayTween, and the original stays below it for the __index
            // step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIPlayTween");
            // mtpUIPlayTween is a fresh table whose __index is the callback table; the pop
            // afterward removes the callback table and leaves the stack balanced.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIPlayTween");
            LuaDLL.lua_pop(L, 1);
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_current(IntPtr L)
        {
            // This setter is static, so the value sits at index 1, not 2. Nil clears current;
            // anything else must resolve to a UIPlayTween or the cast throws InvalidCastException.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                UIPlayTween.current = (UIPlayTween) Funcs.GetObj(L, 1);
                return 0;
            }
            UIPlayTween.current = null;
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_disableWhenFinished(IntPtr L)
        {
            UIPlayTween obj = Funcs.GetObj(L, 1) as UIPlayTween;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The Lua integer is cast into DisableCondition without a range check; a non-number
            // gives 0.
            obj.disableWhenFinished = (AnimationOrTween.DisableCondition) LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_ifDisabledOnPlay(IntPtr L)
        {
            UIPlayTween obj = Funcs.GetObj(L, 1) as UIPlayTween;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The same unchecked cast applies, here into EnableCondition.
            obj.ifDisabledOnPlay = (AnimationOrTween.EnableCondition) LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_includeChildren(IntPtr L)
        {
            UIPlayTween obj = Funcs.GetObj(L, 1) as UIPlayTween;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Follows truthiness rules: a missing or nil argument stores false, and 0 stores true.
            obj.includeChildren = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        public static void SetMtLink(IntPtr L)
        {
            // Needs global mtUIPlayTween from Register and global mtpMonoBehaviour to exist
            // already; the latter becomes mtUIPlayTween's metatable.
            LuaDLL.lua_getglobal(L, "mtUIPlayTween");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            // The first new table takes name and __gc. After a second table and createcstable are
            // pushed, each pushvalue -4 copies the next of mtUIPlayTween, the first table and the
            // second table, so lua_pcall calls createcstable with those three in order.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIPlayTween");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The remaining stack is mtUIPlayTween, the first table and the second table. The
            // second becomes the first's metatable, the first becomes global UIPlayTween, and the
            // pop drops mtUIPlayTween.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIPlayTween");
            LuaDLL.lua_pop(L, 1);
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_onFinished(IntPtr L)
        {
            UIPlayTween obj = Funcs.GetObj(L, 1) as UIPlayTween;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The list is replaced before the table is read, so passing an empty table clears all
            // delegates.
            obj.onFinished = new List<EventDelegate>();
            // The loop reads keys 1 through this length of the value at index 2.
            int num = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < num; i++)
            {
                EventDelegate item = null;
                LuaDLL.lua_pushinteger(L, i + 1);
                // After the key push, relative index -2 is the argument table only if that table
                // was the top slot, so the call must pass exactly two arguments. For example, with
                // {a, b} the loop pushes keys 1 and 2 and reads a, then b.
                LuaDLL.lua_gettable(L, -2);
                // A nil slot adds a null entry, which keeps list positions aligned with Lua
                // indices; any other value must resolve to an EventDelegate or the cast throws.
                if (!LuaDLL.lua_isnil(L, -1))
                {
                    item = (EventDelegate) Funcs.GetObj(L, -1);
                }
                else
                {
                    item = null;
                }
                // Pops the fetched value so that -2 still addresses the table on the next pass.
                LuaDLL.lua_pop(L, 1);
                obj.onFinished.Add(item);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_playDirection(IntPtr L)
        {
            UIPlayTween obj = Funcs.GetObj(L, 1) as UIPlayTween;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // This is an unchecked cast into Direction; a non-number gives 0.
            obj.playDirection = (AnimationOrTween.Direction) LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_resetIfDisabled(IntPtr L)
        {
            UIPlayTween obj = Funcs.GetObj(L, 1) as UIPlayTween;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Nil or a missing argument stores false; every other value, including 0, stores true.
            obj.resetIfDisabled = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_resetOnPlay(IntPtr L)
        {
            UIPlayTween obj = Funcs.GetObj(L, 1) as UIPlayTween;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.resetOnPlay = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_trigger(IntPtr L)
        {
            UIPlayTween obj = Funcs.GetObj(L, 1) as UIPlayTween;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Casts into AnimationOrTween.Trigger, a different enum from UIPlaySound.Trigger,
            // without a range check; a non-number gives 0.
            obj.trigger = (AnimationOrTween.Trigger) LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_tweenGroup(IntPtr L)
        {
            UIPlayTween obj = Funcs.GetObj(L, 1) as UIPlayTween;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tointeger turns the number into an integer; a non-number stores group 0.
            obj.tweenGroup = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_tweenTarget(IntPtr L)
        {
            UIPlayTween obj = Funcs.GetObj(L, 1) as UIPlayTween;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Nil clears the target; any other value must resolve to a GameObject or the cast
            // throws InvalidCastException.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.tweenTarget = (GameObject) Funcs.GetObj(L, 2);
                return 0;
            }
            obj.tweenTarget = null;
            return 0;
        }
    }
}
