/*
 * Exposes two Unity tween components, TweenHeight and TweenOrthoSize, to Lua as static C callbacks
 * that read their arguments from the Lua stack and push their results back. Each getter or setter
 * takes the wrapped object at stack index 1, resolves it through Funcs.GetObj and raises a Lua
 * error when it is missing or destroyed; getters push one value, and setters read index 2 and push
 * nothing. Register builds a per-type method table and publishes it under an mt global and an mtp
 * global. SetMtLink reads those globals and mtpUITweener, so it has to run after Register. Both
 * classes look objects up in the single dictionary held in LuaStatic.objs.
 */
using LuaInterface;
using System;
using System.Collections.Generic;

namespace LuaInterface
{
    /// <summary>
    /// Holds only static members; the callbacks are handed to Lua by Register and never need an
    /// instance.
    /// </summary>
    public class LuaTweenHeight
    {
        public LuaTweenHeight()
        {
        }

        /// <summary>
        /// Refers to the same dictionary instance as LuaStatic.objs, so entries added or removed
        /// there are seen here and by LuaTweenOrthoSize; keys are userdata addresses widened to
        /// Int64.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Returns the tween's cached widget wrapped under the fixed class name UIWidget, so a
        /// widget subclass is still bound under that name on the Lua side. An unset or destroyed
        /// widget comes back as a null wrapper with an empty class name, which still counts as the
        /// one return value.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_cachedWidget(System.IntPtr L)
        {
            // The as cast yields null for a value of any other type, and the cast to
            // UnityEngine.Object below makes Unity's overloaded equality treat a destroyed
            // component as null too, so a wrong type, a dead component and a null from
            // Funcs.GetObj all take the same error branch.
            TweenHeight obj_ = Funcs.GetObj(L, 1) as TweenHeight;
            if ((UnityEngine.Object)obj_ == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if ((UnityEngine.Object)obj_.cachedWidget == (UnityEngine.Object)null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj_.cachedWidget, "UIWidget");
            }
            return 1;
        }

        /// <summary>
        /// Pushes height as a Lua integer; returning 1 tells Lua that one value was pushed.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_height(System.IntPtr L)
        {
            TweenHeight obj_ = Funcs.GetObj(L, 1) as TweenHeight;
            if ((UnityEngine.Object)obj_ == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj_.height);
            return 1;
        }

        /// <summary>
        /// Assigns stack index 2 to height and returns 0 because nothing is pushed. lua_tointeger
        /// yields 0 for a value it cannot convert, so calling the setter with no second argument or
        /// with nil sets height to 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_height(System.IntPtr L)
        {
            TweenHeight obj_ = Funcs.GetObj(L, 1) as TweenHeight;
            if ((UnityEngine.Object)obj_ == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj_.height = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// value, from and to repeat the height getter and setter pattern as integers, with the
        /// same rule that an unconvertible index 2 stores 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_value(System.IntPtr L)
        {
            TweenHeight obj_ = Funcs.GetObj(L, 1) as TweenHeight;
            if ((UnityEngine.Object)obj_ == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj_.value);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_value(System.IntPtr L)
        {
            TweenHeight obj_ = Funcs.GetObj(L, 1) as TweenHeight;
            if ((UnityEngine.Object)obj_ == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj_.value = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_from(System.IntPtr L)
        {
            TweenHeight obj_ = Funcs.GetObj(L, 1) as TweenHeight;
            if ((UnityEngine.Object)obj_ == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj_.from);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_from(System.IntPtr L)
        {
            TweenHeight obj_ = Funcs.GetObj(L, 1) as TweenHeight;
            if ((UnityEngine.Object)obj_ == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj_.from = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_to(System.IntPtr L)
        {
            TweenHeight obj_ = Funcs.GetObj(L, 1) as TweenHeight;
            if ((UnityEngine.Object)obj_ == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj_.to);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_to(System.IntPtr L)
        {
            TweenHeight obj_ = Funcs.GetObj(L, 1) as TweenHeight;
            if ((UnityEngine.Object)obj_ == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj_.to = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Reads updateTable back to Lua as a boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_updateTable(System.IntPtr L)
        {
            TweenHeight obj_ = Funcs.GetObj(L, 1) as TweenHeight;
            if ((UnityEngine.Object)obj_ == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj_.updateTable);
            return 1;
        }

        /// <summary>
        /// lua_toboolean follows Lua truthiness: only nil and false give false, so passing 0 or an
        /// empty string sets updateTable to true, and omitting the argument sets it to false.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_updateTable(System.IntPtr L)
        {
            TweenHeight obj_ = Funcs.GetObj(L, 1) as TweenHeight;
            if ((UnityEngine.Object)obj_ == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj_.updateTable = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        /// <summary>
        /// Static factory called as (widget, height, duration, optional class name); unlike the
        /// other callbacks it takes no self object and raises no error on nil, passing a null
        /// widget straight on to TweenHeight.Begin.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Begin(System.IntPtr L)
        {
            UIWidget widget = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // A direct cast rather than as, so a non-nil argument that is not a UIWidget
                // throws InvalidCastException instead of becoming null.
                widget = (UIWidget)Funcs.GetObj(L, 1);
            }
            else
            {
                widget = null;
            }

            float height = 0f;
            // height is read as a Lua number and keeps its fraction, while duration below goes
            // through lua_tointeger into an int, so a duration such as 0.5 cannot reach Begin as a
            // fraction.
            height = (float)LuaDLL.lua_tonumber(L, 2);

            int duration = 0;
            duration = LuaDLL.lua_tointeger(L, 3);

            TweenHeight o = TweenHeight.Begin(widget, (float)height, (int)duration);
            // The runtime type name is the default binding name, and a string at index 4 replaces
            // it. lua_isstring is also true for numbers, so a number there is converted and used
            // as the name, for example 3 becomes "3".
            string class_name = (o == null ? string.Empty : o.GetType().Name);

            if (LuaDLL.lua_isstring(L, 4))
            {
                class_name = LuaDLL.lua_tostring(L, 4);
            }
            // A null result is still pushed as a null wrapper, so the caller always receives
            // exactly one value.
            if (o == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, o, class_name);
            }
            return 1;
        }

        /// <summary>
        /// Runs the component's own SetStartToCurrentValue on the object at index 1 and returns
        /// nothing to Lua; SetEndToCurrentValue below mirrors it.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetStartToCurrentValue(System.IntPtr L)
        {
            TweenHeight _this = Funcs.GetObj(L, 1) as TweenHeight;
            if ((UnityEngine.Object)_this == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            _this.SetStartToCurrentValue();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetEndToCurrentValue(System.IntPtr L)
        {
            TweenHeight _this = Funcs.GetObj(L, 1) as TweenHeight;
            if ((UnityEngine.Object)_this == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            _this.SetEndToCurrentValue();
            return 0;
        }

        /// <summary>
        /// Tests whether the userdata at index 1 still maps to a live object without going through
        /// Funcs.GetObj, so it never raises the "nullobj call" error. The raw userdata address is
        /// looked up in objs: no entry gives true, and an entry gives true only when Unity reports
        /// the component destroyed.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(System.IntPtr L)
        {
            System.IntPtr ptr_ = LuaDLL.lua_touserdata(L, 1);
            TweenHeight obj_ = null;
            object o_ = null;
            if (objs.TryGetValue(ptr_.ToInt64(), out o_))
            {
                // A direct cast, so an entry under this key that is not a TweenHeight throws
                // rather than reporting nil.
                obj_ = (TweenHeight)o_;
                LuaDLL.lua_pushboolean(L, (UnityEngine.Object)obj_ == (UnityEngine.Object)null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Builds the method table that Lua code indexes for TweenHeight members. Each
        /// pushstdcallcfunction and setfield at -2 pair stores the function in the table just below
        /// it and pops the function, so the table is back on top after every pair.
        /// </summary>
        public static void Register(System.IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_cachedWidget);
            LuaDLL.lua_setfield(L, -2, "get_cachedWidget");
            LuaDLL.lua_pushstdcallcfunction(L, get_height);
            LuaDLL.lua_setfield(L, -2, "get_height");
            LuaDLL.lua_pushstdcallcfunction(L, set_height);
            LuaDLL.lua_setfield(L, -2, "set_height");
            LuaDLL.lua_pushstdcallcfunction(L, get_value);
            LuaDLL.lua_setfield(L, -2, "get_value");
            LuaDLL.lua_pushstdcallcfunction(L, set_value);
            LuaDLL.lua_setfield(L, -2, "set_value");
            LuaDLL.lua_pushstdcallcfunction(L, get_from);
            LuaDLL.lua_setfield(L, -2, "get_from");
            LuaDLL.lua_pushstdcallcfunction(L, set_from);
            LuaDLL.lua_setfield(L, -2, "set_from");
            LuaDLL.lua_pushstdcallcfunction(L, get_to);
            LuaDLL.lua_setfield(L, -2, "get_to");
            LuaDLL.lua_pushstdcallcfunction(L, set_to);
            LuaDLL.lua_setfield(L, -2, "set_to");
            LuaDLL.lua_pushstdcallcfunction(L, get_updateTable);
            LuaDLL.lua_setfield(L, -2, "get_updateTable");
            LuaDLL.lua_pushstdcallcfunction(L, set_updateTable);
            LuaDLL.lua_setfield(L, -2, "set_updateTable");
            LuaDLL.lua_pushstdcallcfunction(L, Begin);
            LuaDLL.lua_setfield(L, -2, "Begin");
            LuaDLL.lua_pushstdcallcfunction(L, SetStartToCurrentValue);
            LuaDLL.lua_setfield(L, -2, "SetStartToCurrentValue");
            LuaDLL.lua_pushstdcallcfunction(L, SetEndToCurrentValue);
            LuaDLL.lua_setfield(L, -2, "SetEndToCurrentValue");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind is served by the shared LuaStatic.removeGameObjectFrameCache rather than by a
            // callback of this class.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Duplicating the table before setglobal leaves a copy on the stack, so it is
            // published as mtTweenHeight and still available for the steps below.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtTweenHeight");

            // Creates a second table whose __index is the method table and publishes it as
            // mtpTweenHeight; the final pop removes the leftover method table, leaving the stack
            // as it was on entry.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpTweenHeight");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Links the globals made by Register into a lookup chain and creates the global
        /// TweenHeight table. Setting mtpUITweener as the metatable of mtTweenHeight sends any key
        /// missing from the TweenHeight methods on to whatever that table's __index provides.
        /// </summary>
        public static void SetMtLink(System.IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtTweenHeight");
            LuaDLL.lua_getglobal(L, "mtpUITweener");
            LuaDLL.lua_setmetatable(L, -2);
            // With the stack at [mt], this new table receives a name field and a __gc field
            // pointing at LuaStatic.GameObjectGC, and it later becomes the global TweenHeight.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "TweenHeight");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            // This third table is handed to createcstable first and only then attached as the
            // metatable of the global TweenHeight table.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each pushvalue at -4 reaches a different value because the stack grows by one per
            // push: starting from [mt, T, U, createcstable], the three pushes copy mt, then T,
            // then U, so the call is createcstable(mt, T, U).
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Three arguments and zero results: on success pcall pops the function and its
            // arguments, leaving [mt, T, U].
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops U and makes it T's metatable; setglobal then pops T into the global
            // TweenHeight, and the final pop drops mt, restoring the stack.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "TweenHeight");
            LuaDLL.lua_pop(L, 1);
        }
    }

    /// <summary>
    /// The same binding pattern applied to TweenOrthoSize, with float members pushed and read as
    /// Lua numbers instead of integers.
    /// </summary>
    public class LuaTweenOrthoSize
    {
        public LuaTweenOrthoSize()
        {
        }

        /// <summary>
        /// The same shared dictionary as in LuaTweenHeight, so userdata of either class is keyed in
        /// one map.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Wraps the cached camera under the fixed class name Camera, or pushes a null wrapper when
        /// it is unset or destroyed.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_cachedCamera(System.IntPtr L)
        {
            TweenOrthoSize obj_ = Funcs.GetObj(L, 1) as TweenOrthoSize;
            if ((UnityEngine.Object)obj_ == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if ((UnityEngine.Object)obj_.cachedCamera == (UnityEngine.Object)null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj_.cachedCamera, "Camera");
            }
            return 1;
        }

        /// <summary>
        /// orthoSize is a float widened to a Lua number when pushed, which loses nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_orthoSize(System.IntPtr L)
        {
            TweenOrthoSize obj_ = Funcs.GetObj(L, 1) as TweenOrthoSize;
            if ((UnityEngine.Object)obj_ == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj_.orthoSize);
            return 1;
        }

        /// <summary>
        /// The Lua number is narrowed to float, so 0.1 is stored as the nearest float and reads
        /// back as about 0.100000001490116; a missing or non-numeric argument stores 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_orthoSize(System.IntPtr L)
        {
            TweenOrthoSize obj_ = Funcs.GetObj(L, 1) as TweenOrthoSize;
            if ((UnityEngine.Object)obj_ == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj_.orthoSize = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// value, from and to repeat the orthoSize getter and setter pattern, with the same
        /// narrowing to float on set.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_value(System.IntPtr L)
        {
            TweenOrthoSize obj_ = Funcs.GetObj(L, 1) as TweenOrthoSize;
            if ((UnityEngine.Object)obj_ == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj_.value);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_value(System.IntPtr L)
        {
            TweenOrthoSize obj_ = Funcs.GetObj(L, 1) as TweenOrthoSize;
            if ((UnityEngine.Object)obj_ == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj_.value = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_from(System.IntPtr L)
        {
            TweenOrthoSize obj_ = Funcs.GetObj(L, 1) as TweenOrthoSize;
            if ((UnityEngine.Object)obj_ == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj_.from);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_from(System.IntPtr L)
        {
            TweenOrthoSize obj_ = Funcs.GetObj(L, 1) as TweenOrthoSize;
            if ((UnityEngine.Object)obj_ == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj_.from = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_to(System.IntPtr L)
        {
            TweenOrthoSize obj_ = Funcs.GetObj(L, 1) as TweenOrthoSize;
            if ((UnityEngine.Object)obj_ == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj_.to);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_to(System.IntPtr L)
        {
            TweenOrthoSize obj_ = Funcs.GetObj(L, 1) as TweenOrthoSize;
            if ((UnityEngine.Object)obj_ == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj_.to = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// Factory taking a GameObject rather than a widget, with duration kept as a float, so
        /// fractional seconds such as 0.5 reach TweenOrthoSize.Begin unchanged; the index 4 class
        /// name rule is the same as in LuaTweenHeight.Begin.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Begin(System.IntPtr L)
        {
            UnityEngine.GameObject go = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // Direct cast to GameObject, so a component or any other non-nil object here
                // throws InvalidCastException.
                go = (UnityEngine.GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                go = null;
            }

            float orthoSize = 0f;
            orthoSize = (float)LuaDLL.lua_tonumber(L, 2);

            float duration = 0f;
            duration = (float)LuaDLL.lua_tonumber(L, 3);

            TweenOrthoSize o = TweenOrthoSize.Begin(go, (float)orthoSize, (float)duration);
            string class_name = (o == null ? string.Empty : o.GetType().Name);

            if (LuaDLL.lua_isstring(L, 4))
            {
                class_name = LuaDLL.lua_tostring(L, 4);
            }
            if (o == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, o, class_name);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetStartToCurrentValue(System.IntPtr L)
        {
            TweenOrthoSize _this = Funcs.GetObj(L, 1) as TweenOrthoSize;
            if ((UnityEngine.Object)_this == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            _this.SetStartToCurrentValue();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetEndToCurrentValue(System.IntPtr L)
        {
            TweenOrthoSize _this = Funcs.GetObj(L, 1) as TweenOrthoSize;
            if ((UnityEngine.Object)_this == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            _this.SetEndToCurrentValue();
            return 0;
        }

        /// <summary>
        /// Same address lookup as LuaTweenHeight.get_isnil, but the entry is cast to
        /// TweenOrthoSize.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(System.IntPtr L)
        {
            System.IntPtr ptr_ = LuaDLL.lua_touserdata(L, 1);
            TweenOrthoSize obj_ = null;
            object o_ = null;
            if (objs.TryGetValue(ptr_.ToInt64(), out o_))
            {
                obj_ = (TweenOrthoSize)o_;
                LuaDLL.lua_pushboolean(L, (UnityEngine.Object)obj_ == (UnityEngine.Object)null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Builds the same two tables as LuaTweenHeight.Register, published as mtTweenOrthoSize and
        /// mtpTweenOrthoSize, with the camera and orthoSize accessors in place of the widget,
        /// height and updateTable ones.
        /// </summary>
        public static void Register(System.IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_cachedCamera);
            LuaDLL.lua_setfield(L, -2, "get_cachedCamera");
            LuaDLL.lua_pushstdcallcfunction(L, get_orthoSize);
            LuaDLL.lua_setfield(L, -2, "get_orthoSize");
            LuaDLL.lua_pushstdcallcfunction(L, set_orthoSize);
            LuaDLL.lua_setfield(L, -2, "set_orthoSize");
            LuaDLL.lua_pushstdcallcfunction(L, get_value);
            LuaDLL.lua_setfield(L, -2, "get_value");
            LuaDLL.lua_pushstdcallcfunction(L, set_value);
            LuaDLL.lua_setfield(L, -2, "set_value");
            LuaDLL.lua_pushstdcallcfunction(L, get_from);
            LuaDLL.lua_setfield(L, -2, "get_from");
            LuaDLL.lua_pushstdcallcfunction(L, set_from);
            LuaDLL.lua_setfield(L, -2, "set_from");
            LuaDLL.lua_pushstdcallcfunction(L, get_to);
            LuaDLL.lua_setfield(L, -2, "get_to");
            LuaDLL.lua_pushstdcallcfunction(L, set_to);
            LuaDLL.lua_setfield(L, -2, "set_to");
            LuaDLL.lua_pushstdcallcfunction(L, Begin);
            LuaDLL.lua_setfield(L, -2, "Begin");
            LuaDLL.lua_pushstdcallcfunction(L, SetStartToCurrentValue);
            LuaDLL.lua_setfield(L, -2, "SetStartToCurrentValue");
            LuaDLL.lua_pushstdcallcfunction(L, SetEndToCurrentValue);
            LuaDLL.lua_setfield(L, -2, "SetEndToCurrentValue");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtTweenOrthoSize");

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpTweenOrthoSize");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Same stack sequence as LuaTweenHeight.SetMtLink, chaining mtTweenOrthoSize to
        /// mtpUITweener and creating the global TweenOrthoSize table, so Register must have run
        /// first.
        /// </summary>
        public static void SetMtLink(System.IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtTweenOrthoSize");
            LuaDLL.lua_getglobal(L, "mtpUITweener");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "TweenOrthoSize");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // As in LuaTweenHeight, createcstable receives mtTweenOrthoSize, the new global table
            // and its future metatable before that metatable is attached.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "TweenOrthoSize");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
