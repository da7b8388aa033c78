/*
 * Exposes the members of a UIProgressBar component to Lua as native callbacks that read and write
 * its properties. Each instance callback takes the target from Lua stack slot 1 through
 * Funcs.GetObj and raises a Lua error with a traceback if it is not a UIProgressBar. It then
 * either pushes the property as a Lua value and returns 1, or reads the new value from slot 2,
 * assigns it and returns 0. Register collects every callback into one table and publishes it as
 * the global mtUIProgressBar plus a wrapper global mtpUIProgressBar whose __index points at it.
 * SetMtLink reads mtUIProgressBar back, so Register has to run first. SetMtLink then chains that
 * table to mtpUIWidgetContainer and builds the global UIProgressBar table through the Lua function
 * createcstable.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

namespace LuaInterface
{
    public class LuaUIProgressBar
    {
        /// <summary>
        /// Holds the same dictionary reference as LuaStatic.objs, not a copy, so entries added
        /// elsewhere are visible here. get_isnil looks up wrapped objects in it, keyed by their
        /// userdata address as a 64-bit integer.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Marks the static method as a target for the lua_CFunction delegate type, which
        /// ahead-of-time compiled Unity builds require before native Lua can call back into managed
        /// code.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_MinValue(IntPtr L)
        {
            // The "as" cast turns a missing argument or an object of another type into null, so
            // the check below handles both the same way.
            UIProgressBar self = Funcs.GetObj( L, 1 ) as UIProgressBar;
            if ( self == null )
            {
                // Attaches a Lua stack traceback to the error, then raises it. The return below
                // only satisfies the C# compiler, and the raised error is what the Lua caller
                // sees.
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L );
                return 1;
            }
            // The float is widened to a Lua number (a double), so the value read back in Lua is
            // exact. An example is 0.1f, which arrives as 0.100000001490116.
            LuaDLL.lua_pushnumber(L, self.MinValue);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_MinValue(IntPtr L)
        {
            UIProgressBar self = Funcs.GetObj( L, 1 ) as UIProgressBar;
            if ( self == null )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L );
                return 1;
            }
            // lua_tonumber yields 0 for a value it cannot convert, so passing nil or a non-numeric
            // string sets MinValue to 0. The double is then narrowed to float, which loses
            // precision beyond about seven significant digits.
            self.MinValue = (float)LuaDLL.lua_tonumber(L, 2);
            // Returning 0 tells Lua that the setter produces no results.
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_MaxValue(IntPtr L)
        {
            UIProgressBar self = Funcs.GetObj( L, 1 ) as UIProgressBar;
            if ( self == null )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L );
                return 1;
            }
            LuaDLL.lua_pushnumber(L, self.MaxValue);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_MaxValue(IntPtr L)
        {
            UIProgressBar self = Funcs.GetObj( L, 1 ) as UIProgressBar;
            if ( self == null )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L );
                return 1;
            }
            self.MaxValue = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_cachedTransform(IntPtr L)
        {
            UIProgressBar self = Funcs.GetObj( L, 1 ) as UIProgressBar;
            if ( self == null )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L );
                return 1;
            }
            // For UnityEngine objects, == null is also true once the object has been destroyed, so
            // a destroyed transform takes this branch rather than being wrapped.
            if(self.cachedTransform == null)
            {
                // The null object is paired with an empty type name, which leaves
                // addGameObject2Lua to decide what Lua receives when nothing is there.
                LuaStatic.addGameObject2Lua( L, null, string.Empty );
                return 1;
            }
            // The string names the Lua-side type that the object is wrapped as, so the value can
            // reach the members registered for Transform.
            LuaStatic.addGameObject2Lua(L, self.cachedTransform, "Transform");
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_cachedCamera(IntPtr L)
        {
            UIProgressBar self = Funcs.GetObj( L, 1 ) as UIProgressBar;
            if ( self == null )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L );
                return 1;
            }
            if(self.cachedCamera == null)
            {
                LuaStatic.addGameObject2Lua( L, null, string.Empty );
                return 1;
            }
            // Same pattern as cachedTransform, wrapped under the Camera type name. No setter is
            // registered, so this property is read-only from Lua.
            LuaStatic.addGameObject2Lua(L, self.cachedCamera, "Camera");
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_foregroundWidget(IntPtr L)
        {
            UIProgressBar self = Funcs.GetObj( L, 1 ) as UIProgressBar;
            if ( self == null )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L );
                return 1;
            }
            if(self.foregroundWidget == null)
            {
                LuaStatic.addGameObject2Lua( L, null, string.Empty );
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, self.foregroundWidget, "UIWidget");
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_foregroundWidget(IntPtr L)
        {
            UIProgressBar self = Funcs.GetObj( L, 1 ) as UIProgressBar;
            if ( self == null )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L );
                return 1;
            }
            // Nil is checked first because passing nil to the cast below could not set the field
            // to null. A non-nil value that is not a UIWidget makes the explicit cast throw
            // InvalidCastException, unlike the "as" cast used for slot 1.
            if(!LuaDLL.lua_isnil(L, 2))
            {
                self.foregroundWidget = (UIWidget)Funcs.GetObj( L, 2 );
            }
            else
            {
                self.foregroundWidget = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_backgroundWidget(IntPtr L)
        {
            UIProgressBar self = Funcs.GetObj( L, 1 ) as UIProgressBar;
            if ( self == null )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L );
                return 1;
            }
            if(self.backgroundWidget == null)
            {
                LuaStatic.addGameObject2Lua( L, null, string.Empty );
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, self.backgroundWidget, "UIWidget");
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_backgroundWidget(IntPtr L)
        {
            UIProgressBar self = Funcs.GetObj( L, 1 ) as UIProgressBar;
            if ( self == null )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L );
                return 1;
            }
            // Same nil-or-cast rule as set_foregroundWidget, here applied to the background
            // widget.
            if(!LuaDLL.lua_isnil(L, 2))
            {
                self.backgroundWidget = (UIWidget)Funcs.GetObj( L, 2 );
            }
            else
            {
                self.backgroundWidget = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_fillDirection(IntPtr L)
        {
            UIProgressBar self = Funcs.GetObj( L, 1 ) as UIProgressBar;
            if ( self == null )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L );
                return 1;
            }
            // The enum travels to Lua as its underlying integer, so Lua code compares fill
            // directions by number.
            LuaDLL.lua_pushinteger(L, (int)self.fillDirection);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_fillDirection(IntPtr L)
        {
            UIProgressBar self = Funcs.GetObj( L, 1 ) as UIProgressBar;
            if ( self == null )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L );
                return 1;
            }
            // Casting an integer to an enum does not validate it, so a number that matches no
            // FillDirection member is stored unchanged.
            self.fillDirection = (UIProgressBar.FillDirection)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_value(IntPtr L)
        {
            UIProgressBar self = Funcs.GetObj( L, 1 ) as UIProgressBar;
            if ( self == null )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L );
                return 1;
            }
            LuaDLL.lua_pushnumber(L, self.value);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_value(IntPtr L)
        {
            UIProgressBar self = Funcs.GetObj( L, 1 ) as UIProgressBar;
            if ( self == null )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L );
                return 1;
            }
            // Writes value through the component's own property, so any clamping or update logic
            // inside that property applies. Non-numeric input becomes 0, as with the other float
            // setters.
            self.value = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_normalizedValue(IntPtr L)
        {
            UIProgressBar self = Funcs.GetObj( L, 1 ) as UIProgressBar;
            if ( self == null )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L );
                return 1;
            }
            // No setter for normalizedValue is registered, so Lua can read it but not assign it.
            LuaDLL.lua_pushnumber(L, self.normalizedValue);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_alpha(IntPtr L)
        {
            UIProgressBar self = Funcs.GetObj( L, 1 ) as UIProgressBar;
            if ( self == null )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L );
                return 1;
            }
            LuaDLL.lua_pushnumber(L, self.alpha);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_alpha(IntPtr L)
        {
            UIProgressBar self = Funcs.GetObj( L, 1 ) as UIProgressBar;
            if ( self == null )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L );
                return 1;
            }
            self.alpha = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_current(IntPtr L)
        {
            // current is static, so there is no self argument to check and no "nullobj call"
            // error. A missing or destroyed instance is pushed the same way as other null objects.
            if(UIProgressBar.current == null)
            {
                LuaStatic.addGameObject2Lua( L, null, string.Empty );
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, UIProgressBar.current, "UIProgressBar");
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_current(IntPtr L)
        {
            // The static setter reads its value from slot 1 rather than slot 2 because no instance
            // occupies the first slot.
            if(!LuaDLL.lua_isnil(L, 1))
            {
                UIProgressBar.current = (UIProgressBar)Funcs.GetObj( L, 1 );
            }
            else
            {
                UIProgressBar.current = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_thumb(IntPtr L)
        {
            UIProgressBar self = Funcs.GetObj( L, 1 ) as UIProgressBar;
            if ( self == null )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L );
                return 1;
            }
            if(self.thumb == null)
            {
                LuaStatic.addGameObject2Lua( L, null, string.Empty );
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, self.thumb, "Transform");
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_thumb(IntPtr L)
        {
            UIProgressBar self = Funcs.GetObj( L, 1 ) as UIProgressBar;
            if ( self == null )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L );
                return 1;
            }
            if(!LuaDLL.lua_isnil(L, 2))
            {
                // Same nil-or-cast rule as the widget setters. A non-nil value that is not a
                // Transform makes the cast throw InvalidCastException.
                self.thumb = (UnityEngine.Transform)Funcs.GetObj( L, 2 );
            }
            else
            {
                self.thumb = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_numberOfSteps(IntPtr L)
        {
            UIProgressBar self = Funcs.GetObj( L, 1 ) as UIProgressBar;
            if ( self == null )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L );
                return 1;
            }
            LuaDLL.lua_pushinteger(L, self.numberOfSteps);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_numberOfSteps(IntPtr L)
        {
            UIProgressBar self = Funcs.GetObj( L, 1 ) as UIProgressBar;
            if ( self == null )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L );
                return 1;
            }
            // lua_tointeger yields 0 for values it cannot convert, and the result is narrowed to
            // int before being stored.
            self.numberOfSteps = (int)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_autoprogress(IntPtr L)
        {
            UIProgressBar self = Funcs.GetObj( L, 1 ) as UIProgressBar;
            if ( self == null )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L );
                return 1;
            }
            LuaDLL.lua_pushboolean(L, self.autoprogress);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_autoprogress(IntPtr L)
        {
            UIProgressBar self = Funcs.GetObj( L, 1 ) as UIProgressBar;
            if ( self == null )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L );
                return 1;
            }
            // Lua truthiness applies here: only nil and false become false, so the number 0 or an
            // empty string turns autoprogress on.
            self.autoprogress = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_onChange(IntPtr L)
        {
            UIProgressBar self = Funcs.GetObj( L, 1 ) as UIProgressBar;
            if ( self == null )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L );
                return 1;
            }
            // Builds a fresh 1-based Lua array from the delegate list, so later changes in Lua to
            // the returned table do not alter onChange.
            int count = 0;
            LuaDLL.lua_newtable(L);
            foreach(var __item in self.onChange)
            {
                // Null entries are still pushed and counted, so Lua index n always corresponds to
                // list position n-1 and positions stay aligned.
                if(__item == null)
                {
                LuaStatic.addGameObject2Lua( L, null, string.Empty );
                    count++;
                    LuaDLL.lua_pushnumber(L, count);
                    // The stack holds table, item, key at this point. The insert moves the key
                    // below the item so that settable(-3) stores table[key] = item and pops both.
                    // For example, two delegates give {1 = d1, 2 = d2} with only the table left on
                    // the stack.
                    LuaDLL.lua_insert(L, -2);
                    LuaDLL.lua_settable(L, -3);
                    continue;
                }
                LuaStatic.addGameObject2Lua(L, __item, "EventDelegate");
                count++;
                LuaDLL.lua_pushnumber(L, count);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_onChange(IntPtr L)
        {
            UIProgressBar self = Funcs.GetObj( L, 1 ) as UIProgressBar;
            if ( self == null )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L );
                return 1;
            }
            // The list is replaced rather than appended to, so delegates not present in the Lua
            // table are dropped.
            self.onChange = new List<EventDelegate>();
            // lua_objlen gives the array length of the table in slot 2. The loop then addresses
            // that table as -2 after pushing each key, which relies on the table being the top
            // stack slot on entry, meaning exactly two arguments.
            int length = LuaDLL.lua_objlen(L, 2);
            for(int i = 0; i < length; i++)
            {
                EventDelegate __item = null;
                LuaDLL.lua_pushinteger(L, i + 1);
                // Replaces the pushed key with table[i + 1], so the element sits at -1 and the
                // table stays at -2.
                LuaDLL.lua_gettable(L, -2);
                if(!LuaDLL.lua_isnil(L, -1))
                {
                    __item = (EventDelegate)Funcs.GetObj( L, -1 );
                }
                else
                {
                    __item = null;
                }
                // Popping the element restores the stack to its entry height, so -2 still refers
                // to the table on the next iteration.
                LuaDLL.lua_pop(L, 1);
                // A nil element is stored as a null entry, keeping the same count and order as the
                // Lua array.
                self.onChange.Add(__item);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int AutoProgress(IntPtr L)
        {
            UIProgressBar self = Funcs.GetObj( L, 1 ) as UIProgressBar;
            if ( self == null )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L );
                return 1;
            }
            bool __autoProgress;
            // Arguments come from slots 2 to 5 in the order the Lua call passes them. A missing
            // argument reads as false for the flag and 0 for the numbers.
            __autoProgress = LuaDLL.lua_toboolean(L, 2);
            float __speedUp;
            __speedUp = (float)LuaDLL.lua_tonumber(L, 3);
            float __MinNumberOfSteps;
            __MinNumberOfSteps = (float)LuaDLL.lua_tonumber(L, 4);
            float __MaxNumberOfSteps;
            __MaxNumberOfSteps = (float)LuaDLL.lua_tonumber(L, 5);
            self.AutoProgress( __autoProgress, (float)__speedUp, (float)__MinNumberOfSteps, (float)__MaxNumberOfSteps );
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int ForceUpdate(IntPtr L)
        {
            UIProgressBar self = Funcs.GetObj( L, 1 ) as UIProgressBar;
            if ( self == null )
            {
                LuaStatic.traceback( L, "nullobj call" );
                LuaDLL.lua_error( L );
                return 1;
            }
            // Calls the component directly with no arguments, so any extra Lua arguments are
            // ignored.
            self.ForceUpdate( );
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Works on the raw userdata pointer rather than Funcs.GetObj, so no error is raised
            // for a missing object. lua_touserdata gives a zero pointer for non-userdata, and that
            // key is looked up like any other.
            IntPtr obj = LuaDLL.lua_touserdata(L, 1);
            UIProgressBar self = null;
            object rawobj = null;
            if(objs.TryGetValue(obj.ToInt64(), out rawobj))
            {
                // The explicit cast throws if the registry entry holds an object of another type.
                // A stored null passes the cast and is reported as nil.
                self = (UIProgressBar)rawobj;
                LuaDLL.lua_pushboolean(L, self == null);
                return 1;
            }
            // Userdata with no registry entry is reported as nil.
            LuaDLL.lua_pushboolean(L, true);
            return 1;
        }

        public static void Register(IntPtr L)
        {
            // The new table receives one field per callback, named after the property accessor or
            // method it serves, and stays at stack index -1 throughout the sequence.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_MinValue);
            LuaDLL.lua_setfield(L, -2, "get_MinValue");
            LuaDLL.lua_pushstdcallcfunction(L, set_MinValue);
            LuaDLL.lua_setfield(L, -2, "set_MinValue");
            LuaDLL.lua_pushstdcallcfunction(L, get_MaxValue);
            LuaDLL.lua_setfield(L, -2, "get_MaxValue");
            LuaDLL.lua_pushstdcallcfunction(L, set_MaxValue);
            LuaDLL.lua_setfield(L, -2, "set_MaxValue");
            LuaDLL.lua_pushstdcallcfunction(L, get_cachedTransform);
            LuaDLL.lua_setfield(L, -2, "get_cachedTransform");
            LuaDLL.lua_pushstdcallcfunction(L, get_cachedCamera);
            LuaDLL.lua_setfield(L, -2, "get_cachedCamera");
            LuaDLL.lua_pushstdcallcfunction(L, get_foregroundWidget);
            LuaDLL.lua_setfield(L, -2, "get_foregroundWidget");
            LuaDLL.lua_pushstdcallcfunction(L, set_foregroundWidget);
            LuaDLL.lua_setfield(L, -2, "set_foregroundWidget");
            LuaDLL.lua_pushstdcallcfunction(L, get_backgroundWidget);
            LuaDLL.lua_setfield(L, -2, "get_backgroundWidget");
            LuaDLL.lua_pushstdcallcfunction(L, set_backgroundWidget);
            LuaDLL.lua_setfield(L, -2, "set_backgroundWidget");
            LuaDLL.lua_pushstdcallcfunction(L, get_fillDirection);
            LuaDLL.lua_setfield(L, -2, "get_fillDirection");
            LuaDLL.lua_pushstdcallcfunction(L, set_fillDirection);
            LuaDLL.lua_setfield(L, -2, "set_fillDirection");
            LuaDLL.lua_pushstdcallcfunction(L, get_value);
            LuaDLL.lua_setfield(L, -2, "get_value");
            LuaDLL.lua_pushstdcallcfunction(L, set_value);
            LuaDLL.lua_setfield(L, -2, "set_value");
            LuaDLL.lua_pushstdcallcfunction(L, get_normalizedValue);
            LuaDLL.lua_setfield(L, -2, "get_normalizedValue");
            LuaDLL.lua_pushstdcallcfunction(L, get_alpha);
            LuaDLL.lua_setfield(L, -2, "get_alpha");
            LuaDLL.lua_pushstdcallcfunction(L, set_alpha);
            LuaDLL.lua_setfield(L, -2, "set_alpha");
            LuaDLL.lua_pushstdcallcfunction(L, get_current);
            LuaDLL.lua_setfield(L, -2, "get_current");
            LuaDLL.lua_pushstdcallcfunction(L, set_current);
            LuaDLL.lua_setfield(L, -2, "set_current");
            LuaDLL.lua_pushstdcallcfunction(L, get_thumb);
            LuaDLL.lua_setfield(L, -2, "get_thumb");
            LuaDLL.lua_pushstdcallcfunction(L, set_thumb);
            LuaDLL.lua_setfield(L, -2, "set_thumb");
            LuaDLL.lua_pushstdcallcfunction(L, get_numberOfSteps);
            LuaDLL.lua_setfield(L, -2, "get_numberOfSteps");
            LuaDLL.lua_pushstdcallcfunction(L, set_numberOfSteps);
            LuaDLL.lua_setfield(L, -2, "set_numberOfSteps");
            LuaDLL.lua_pushstdcallcfunction(L, get_autoprogress);
            LuaDLL.lua_setfield(L, -2, "get_autoprogress");
            LuaDLL.lua_pushstdcallcfunction(L, set_autoprogress);
            LuaDLL.lua_setfield(L, -2, "set_autoprogress");
            LuaDLL.lua_pushstdcallcfunction(L, get_onChange);
            LuaDLL.lua_setfield(L, -2, "get_onChange");
            LuaDLL.lua_pushstdcallcfunction(L, set_onChange);
            LuaDLL.lua_setfield(L, -2, "set_onChange");
            LuaDLL.lua_pushstdcallcfunction(L, AutoProgress);
            LuaDLL.lua_setfield(L, -2, "AutoProgress");
            LuaDLL.lua_pushstdcallcfunction(L, ForceUpdate);
            LuaDLL.lua_setfield(L, -2, "ForceUpdate");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind uses the shared LuaStatic.removeGameObjectFrameCache rather than a
            // UIProgressBar-specific callback.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The table is duplicated so that setglobal can consume the copy and store it as
            // mtUIProgressBar while the original stays on the stack for the wrapper.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIProgressBar");
            LuaDLL.lua_newtable(L);
            // Builds the wrapper table P with P.__index = mtUIProgressBar and stores it as
            // mtpUIProgressBar. A table whose metatable is P therefore finds every registered
            // callback by name.
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIProgressBar");
            // Pops the remaining method table, so Register leaves the stack as it found it.
            LuaDLL.lua_pop(L,1);
        }

        public static void SetMtLink(IntPtr L)
        {
            // Sets mtpUIWidgetContainer as the metatable of mtUIProgressBar. A name not found in
            // this table is then looked up through that wrapper's __index, so members registered
            // for the container type remain reachable.
            LuaDLL.lua_getglobal(L, "mtUIProgressBar");
            LuaDLL.lua_getglobal(L, "mtpUIWidgetContainer");
            LuaDLL.lua_setmetatable(L, -2);
            // Starts a new table M holding the type name and a __gc hook, LuaStatic.GameObjectGC,
            // which Lua calls when a table using M as its metatable is collected.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIProgressBar");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            // At this point the stack holds the method table, M and an empty table C, in that
            // order.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each pushvalue(-4) copies the next of those three tables as the stack grows by one.
            // The call therefore receives them in order: the method table, M, then C.
            LuaDLL.lua_pushvalue(L,-4);
            LuaDLL.lua_pushvalue(L,-4);
            LuaDLL.lua_pushvalue(L,-4);
            // Calls createcstable with the three tables and discards any results. It runs in
            // protected mode with no error handler.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Sets C as the metatable of M, popping C, and then publishes M as the global
            // UIProgressBar.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIProgressBar");
            // Pops the method table fetched at the start, so SetMtLink leaves the stack height
            // unchanged.
            LuaDLL.lua_pop(L, 1);
        }
    }
}
