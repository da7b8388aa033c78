/*
 * Exposes a UIScrollBar to Lua as C callbacks: get_/set_ pairs for the float properties
 * scrollValue and barSize, plus ForceUpdate and a nil check. Each object callback takes the scroll
 * bar from stack slot 1 and raises a Lua error with a traceback when it is not one. Register puts
 * the callbacks in a method table, publishes it as mtUIScrollBar and makes it the __index of
 * mtpUIScrollBar. SetMtLink must run after Register, since it reads mtUIScrollBar back, chains it
 * to mtpUISlider and builds the global UIScrollBar table.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;

    public class LuaUIScrollBar
    {
        /// <summary>
        /// Same dictionary instance as LuaStatic.objs, keyed by a userdata address as a long, so
        /// get_isnil sees objects registered there from anywhere.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_scrollValue(IntPtr L)
        {
            // The 'as' cast gives null both for a missing object and for an object of another
            // type, so either case takes the error path.
            UIScrollBar scrollbar = Funcs.GetObj(L, 1) as UIScrollBar;
            if (scrollbar == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The return value is the count of results pushed: 1 for getters, 0 for setters and
            // ForceUpdate.
            LuaDLL.lua_pushnumber(L, scrollbar.scrollValue);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_scrollValue(IntPtr L)
        {
            UIScrollBar scrollbar = Funcs.GetObj(L, 1) as UIScrollBar;
            if (scrollbar == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Slot 2 holds the new value; lua_tonumber gives 0 for a value not convertible to a
            // number, so passing a table sets scrollValue to 0.
            scrollbar.scrollValue = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_barSize(IntPtr L)
        {
            UIScrollBar scrollbar = Funcs.GetObj(L, 1) as UIScrollBar;
            if (scrollbar == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, scrollbar.barSize);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_barSize(IntPtr L)
        {
            UIScrollBar scrollbar = Funcs.GetObj(L, 1) as UIScrollBar;
            if (scrollbar == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            scrollbar.barSize = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int ForceUpdate(IntPtr L)
        {
            UIScrollBar scrollbar = Funcs.GetObj(L, 1) as UIScrollBar;
            if (scrollbar == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            scrollbar.ForceUpdate();
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr iptr = LuaDLL.lua_touserdata(L, 1);
            object go = null;
            // A userdata whose address is not a key in objs is reported as nil.
            if (LuaUIScrollBar.objs.TryGetValue(iptr.ToInt64(), out go))
            {
                UIScrollBar uiscrollbar = (UIScrollBar)go;
                // An entry that is stored can still report nil when its reference compares equal
                // to null.
                LuaDLL.lua_pushboolean(L, uiscrollbar == null);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, true);
            return 1;
        }

        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_scrollValue);
            LuaDLL.lua_setfield(L, -2, "get_scrollValue");
            LuaDLL.lua_pushstdcallcfunction(L, set_scrollValue);
            LuaDLL.lua_setfield(L, -2, "set_scrollValue");
            LuaDLL.lua_pushstdcallcfunction(L, get_barSize);
            LuaDLL.lua_setfield(L, -2, "get_barSize");
            LuaDLL.lua_pushstdcallcfunction(L, set_barSize);
            LuaDLL.lua_setfield(L, -2, "set_barSize");
            LuaDLL.lua_pushstdcallcfunction(L, ForceUpdate);
            LuaDLL.lua_setfield(L, -2, "ForceUpdate");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Duplicate the method table so setglobal consumes the copy and the original stays on
            // the stack to become __index of mtpUIScrollBar.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIScrollBar");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIScrollBar");
            // Pops the method table, leaving the stack as it was on entry.
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUIScrollBar");
            LuaDLL.lua_getglobal(L, "mtpUISlider");
            // Keys missing from the scroll bar method table are then looked up through the table
            // read from global mtpUISlider.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIScrollBar");
            LuaDLL.lua_setfield(L, -2, "name");

            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);

            // Stack is now method table, info table, empty table, createcstable; each
            // pushvalue(-4) copies the next of the three in order, so createcstable receives them
            // as its arguments and returns no results.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Makes the empty table the metatable of the info table, which setglobal then
            // publishes as UIScrollBar; the final pop removes the method table.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIScrollBar");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
