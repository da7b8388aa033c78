/*
 * Exposes a tweener component's fields and playback methods to Lua as C functions. Each wrapper
 * reads its target from Lua stack slot 1 through Funcs.GetObj and takes any argument from slot 2
 * onward. When that target is missing or is not a UITweener, the wrapper raises a Lua error with a
 * traceback. Register builds one table of these functions, stores it as the global mtUITweener,
 * and adds a proxy mtpUITweener whose __index points at that table. SetMtLink has to run after
 * Register, and after mtpMonoBehaviour and createcstable exist as globals, because it reads all
 * three to chain the table and build the global UITweener.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;

    public class LuaUITweener
    {
        /// <summary>
        /// This is the same dictionary instance as LuaStatic.objs, not a copy. It maps a userdata
        /// address, held as a long, to the managed object behind it, and get_isnil reads it
        /// directly.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Pushes the easing method enum as its integer value. A lua_CFunction returns how many
        /// results it left on the stack, so every getter here returns 1 and every setter returns 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_method(IntPtr L)
        {
            // The as-cast turns an object of another type into null, so a wrong argument takes the
            // same error path as a nil one.
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                // LuaStatic.traceback gets the message before lua_error raises the Lua error.
                // Every wrapper below repeats this same guard.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int) obj.method);
            return 1;
        }

        /// <summary>
        /// Stores slot 2 as the enum with no range check, so any integer, for example 7, is cast
        /// and stored as it is. Under the Lua API a value that is not a number reads as 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_method(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.method = (UITweener.Method) LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Pushes the style enum as its integer value.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_style(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int) obj.style);
            return 1;
        }

        /// <summary>
        /// Uses the same unchecked integer-to-enum cast as set_method.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_style(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.style = (UITweener.Style) LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// A null curve goes through addGameObject2Lua with an empty type name instead of
        /// "AnimationCurve". Either branch leaves exactly one value, hence the return of 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_animationCurve(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (obj.animationCurve == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.animationCurve, "AnimationCurve");
            }
            return 1;
        }

        /// <summary>
        /// An explicit nil in slot 2 clears the curve. Any other value goes through GetObj and a
        /// direct cast, so an object of another type throws InvalidCastException rather than
        /// storing null.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_animationCurve(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.animationCurve = (UnityEngine.AnimationCurve) Funcs.GetObj(L, 2);
            }
            else
            {
                obj.animationCurve = null;
            }
            return 0;
        }

        /// <summary>
        /// Pushes the flag as a Lua boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_ignoreTimeScale(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.ignoreTimeScale);
            return 1;
        }

        /// <summary>
        /// Lua truthiness applies: only nil and false give false, so passing 0 or an empty string
        /// sets the flag to true.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_ignoreTimeScale(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.ignoreTimeScale = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        /// <summary>
        /// The float delay is pushed as a Lua number and widens without loss.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_delay(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.delay);
            return 1;
        }

        /// <summary>
        /// lua_tonumber yields a double that is narrowed to float, so 0.1 is stored as the nearest
        /// float. A value that is not a number stores 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_delay(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.delay = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// Pushes the duration as a Lua number.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_duration(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.duration);
            return 1;
        }

        /// <summary>
        /// Narrows to float the same way as set_delay. A missing argument stores a duration of 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_duration(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.duration = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// Pushes the flag as a Lua boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_steeperCurves(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.steeperCurves);
            return 1;
        }

        /// <summary>
        /// Under Lua truthiness, anything but nil or false turns the flag on.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_steeperCurves(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.steeperCurves = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        /// <summary>
        /// tweenGroup is already an int, so no cast is needed in either direction.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_tweenGroup(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.tweenGroup);
            return 1;
        }

        /// <summary>
        /// Stores slot 2 as an integer, and a value that is not a number stores 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_tweenGroup(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.tweenGroup = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Pushes the float as a Lua number.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_amountPerDelta(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.amountPerDelta);
            return 1;
        }

        /// <summary>
        /// Narrows the Lua double to float before storing it.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_amountPerDelta(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.amountPerDelta = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// Pushes the current factor as a Lua number.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_tweenFactor(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.tweenFactor);
            return 1;
        }

        /// <summary>
        /// Writes the factor straight into the field, narrowed to float, without calling Sample.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_tweenFactor(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.tweenFactor = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// direction is read-only from Lua, since Register adds no setter for it. The enum is
        /// pushed as its integer value.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_direction(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int) obj.direction);
            return 1;
        }

        /// <summary>
        /// Forwards the factor from slot 2 and isFinished from slot 3. An omitted slot 3 reads as
        /// false and an omitted factor as 0, so Sample(t) means Sample(t, false).
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Sample(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            float factor = 0f;
            factor = (float) LuaDLL.lua_tonumber(L, 2);
            bool isFinished = false;
            isFinished = LuaDLL.lua_toboolean(L, 3);
            obj.Sample(factor, isFinished);
            return 0;
        }

        /// <summary>
        /// A Lua table holds one function per name, so the bool overload of Play is exposed as
        /// PlayEx. Slot 2 supplies the flag, and an omitted argument calls Play(false).
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int PlayEx(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            bool forward = false;
            forward = LuaDLL.lua_toboolean(L, 2);
            obj.Play(forward);
            return 0;
        }

        /// <summary>
        /// Calls the parameterless overload and ignores any extra Lua arguments.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Play(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.Play();
            return 0;
        }

        /// <summary>
        /// Forwards to PlayForward and pushes no result.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int PlayForward(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.PlayForward();
            return 0;
        }

        /// <summary>
        /// Forwards to PlayReverse and pushes no result.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int PlayReverse(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.PlayReverse();
            return 0;
        }

        /// <summary>
        /// Forwards to ResetToBeginning and pushes no result.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int ResetToBeginning(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.ResetToBeginning();
            return 0;
        }

        /// <summary>
        /// Forwards to Toggle and pushes no result.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Toggle(IntPtr L)
        {
            UITweener obj = Funcs.GetObj(L, 1) as UITweener;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.Toggle();
            return 0;
        }

        /// <summary>
        /// Unlike the other wrappers, this one skips GetObj and looks up the userdata address in
        /// objs itself. An address with no entry reports true. An address with an entry reports
        /// whatever obj == null gives, so an entry whose object compares equal to null still reads
        /// as nil.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr udata = LuaDLL.lua_touserdata(L, 1);
            UITweener obj = null;
            object o;
            if (objs.TryGetValue((long) udata, out o))
            {
                // This is a direct cast, so an entry holding another type would throw
                // InvalidCastException.
                obj = (UITweener) o;
                LuaDLL.lua_pushboolean(L, obj == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Builds the methods table. Each C function is pushed and then stored under its name by
        /// setfield at -2, which pops the function and leaves the table on top.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.get_method));
            LuaDLL.lua_setfield(L, -2, "get_method");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.set_method));
            LuaDLL.lua_setfield(L, -2, "set_method");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.get_style));
            LuaDLL.lua_setfield(L, -2, "get_style");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.set_style));
            LuaDLL.lua_setfield(L, -2, "set_style");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.get_animationCurve));
            LuaDLL.lua_setfield(L, -2, "get_animationCurve");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.set_animationCurve));
            LuaDLL.lua_setfield(L, -2, "set_animationCurve");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.get_ignoreTimeScale));
            LuaDLL.lua_setfield(L, -2, "get_ignoreTimeScale");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.set_ignoreTimeScale));
            LuaDLL.lua_setfield(L, -2, "set_ignoreTimeScale");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.get_delay));
            LuaDLL.lua_setfield(L, -2, "get_delay");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.set_delay));
            LuaDLL.lua_setfield(L, -2, "set_delay");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.get_duration));
            LuaDLL.lua_setfield(L, -2, "get_duration");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.set_duration));
            LuaDLL.lua_setfield(L, -2, "set_duration");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.get_steeperCurves));
            LuaDLL.lua_setfield(L, -2, "get_steeperCurves");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.set_steeperCurves));
            LuaDLL.lua_setfield(L, -2, "set_steeperCurves");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.get_tweenGroup));
            LuaDLL.lua_setfield(L, -2, "get_tweenGroup");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.set_tweenGroup));
            LuaDLL.lua_setfield(L, -2, "set_tweenGroup");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.get_amountPerDelta));
            LuaDLL.lua_setfield(L, -2, "get_amountPerDelta");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.set_amountPerDelta));
            LuaDLL.lua_setfield(L, -2, "set_amountPerDelta");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.get_tweenFactor));
            LuaDLL.lua_setfield(L, -2, "get_tweenFactor");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.set_tweenFactor));
            LuaDLL.lua_setfield(L, -2, "set_tweenFactor");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.get_direction));
            LuaDLL.lua_setfield(L, -2, "get_direction");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.Sample));
            LuaDLL.lua_setfield(L, -2, "Sample");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.PlayEx));
            LuaDLL.lua_setfield(L, -2, "PlayEx");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.Play));
            LuaDLL.lua_setfield(L, -2, "Play");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.PlayForward));
            LuaDLL.lua_setfield(L, -2, "PlayForward");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.PlayReverse));
            LuaDLL.lua_setfield(L, -2, "PlayReverse");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.ResetToBeginning));
            LuaDLL.lua_setfield(L, -2, "ResetToBeginning");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.Toggle));
            LuaDLL.lua_setfield(L, -2, "Toggle");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUITweener.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind does not get a UITweener-specific function: it maps to
            // LuaStatic.removeGameObjectFrameCache, the same function the UIViewport table uses.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Stack trace, with T as the methods table and P as the proxy. Starting from [T],
            // pushvalue gives [T,T], and setglobal stores mtUITweener and leaves [T]. newtable
            // gives [T,P] and pushvalue gives [T,P,T]. setfield sets P.__index = T and leaves
            // [T,P], then setglobal stores P as mtpUITweener and leaves [T]. The final pop leaves
            // the stack as it was on entry.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUITweener");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUITweener");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Gives mtUITweener the metatable mtpMonoBehaviour, so names missing from the UITweener
        /// table fall through to whatever that proxy's __index provides. It then builds the global
        /// UITweener table.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUITweener");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            // The new table N gets name = "UITweener" and __gc = LuaStatic.GameObjectGC, and it
            // later becomes the global UITweener.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UITweener");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // With the stack at [T, N, G, createcstable], each pushvalue -4 copies the next of T,
            // N and G in turn. The pcall then runs createcstable(T, N, G) and keeps no results.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // After the call the stack is [T, N, G]. G becomes N's metatable, N is stored as the
            // global UITweener, and the pop removes T, leaving the stack as it was on entry.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UITweener");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
