/*
 * Exposes a UITextList component to Lua through static callbacks. Each callback takes the
 * component as argument 1 on the Lua stack and raises a Lua error if it does not resolve to a
 * UITextList. It then reads or writes one member, or calls one method: getters push one value and
 * return 1, while setters read argument 2 and return 0. Register gathers the callbacks into a
 * method table stored as the global mtUITextList, plus a proxy mtpUITextList whose __index is that
 * table. SetMtLink reads that global, so it must run after Register; it chains mtUITextList to
 * mtpMonoBehaviour and builds the global UITextList table.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaUITextList
    {
        /// <summary>
        /// Holds the same dictionary instance as LuaStatic.objs, not a copy, so get_isnil sees
        /// entries added or removed through LuaStatic.objs.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        /// <summary>
        /// Self comes from stack slot 1. A missing object, or one that is not a UITextList, is
        /// reported through traceback and raised with lua_error; the return 1 after it is only
        /// reached if lua_error returns. Every callback in this class except get_isnil opens with
        /// this guard.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_textLabel(System.IntPtr L)
        {
            UITextList o = Funcs.GetObj(L, 1) as UITextList;
            if (null == o)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Both branches push exactly one value, which keeps the return count of 1 true. A null
            // label goes out with an empty type name, and a set one is tagged "UILabel".
            if (o.textLabel == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
    		}
            else
            {
    		    LuaStatic.addGameObject2Lua(L, o.textLabel, "UILabel");
    		}
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_textLabel(System.IntPtr L)
        {
            UITextList o = Funcs.GetObj(L, 1) as UITextList;
            if (null == o)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Lua nil clears the label. Any other value is fetched from slot 2 and hard-cast, so a
            // non-nil object that is not a UILabel throws InvalidCastException.
            if (!LuaDLL.lua_isnil(L, 2))
            {
    			o.textLabel = (UILabel)Funcs.GetObj(L, 2);
            }
            else
            {
                o.textLabel = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_scrollBar(System.IntPtr L)
        {
            UITextList o = Funcs.GetObj(L, 1) as UITextList;
            if (null == o)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Uses the same null/typed split as get_textLabel, with the reference tagged
            // "UIProgressBar".
            if (o.scrollBar == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
    		}
            else
            {
    		    LuaStatic.addGameObject2Lua(L, o.scrollBar, "UIProgressBar");
    		}
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_scrollBar(System.IntPtr L)
        {
            UITextList o = Funcs.GetObj(L, 1) as UITextList;
            if (null == o)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Applies the same nil-clears rule as set_textLabel, with a hard cast to
            // UIProgressBar.
            if (!LuaDLL.lua_isnil(L, 2))
            {
    			o.scrollBar = (UIProgressBar)Funcs.GetObj(L, 2);
            }
            else
            {
                o.scrollBar = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_style(System.IntPtr L)
        {
            UITextList o = Funcs.GetObj(L, 1) as UITextList;
            if (null == o)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The enum crosses to Lua as its underlying integer, and set_style casts back the same
            // way, so Lua works with the enum's numeric values.
            LuaDLL.lua_pushinteger(L, (int)o.style);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_style(System.IntPtr L)
        {
            UITextList o = Funcs.GetObj(L, 1) as UITextList;
            if (null == o)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tointeger gives 0 for a non-number argument, so such a call stores (Style)0.
            // Passing 1 stores (Style)1.
            o.style = (UITextList.Style)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_paragraphHistory(System.IntPtr L)
        {
            UITextList o = Funcs.GetObj(L, 1) as UITextList;
            if (null == o)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, o.paragraphHistory);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_paragraphHistory(System.IntPtr L)
        {
            UITextList o = Funcs.GetObj(L, 1) as UITextList;
            if (null == o)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A non-number argument is read as 0 and stored as the history length.
            o.paragraphHistory = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_scrollValue(System.IntPtr L)
        {
            UITextList o = Funcs.GetObj(L, 1) as UITextList;
            if (null == o)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Pushed as a Lua number; the value reflects the float narrowing done in
            // set_scrollValue.
            LuaDLL.lua_pushnumber(L, o.scrollValue);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_scrollValue(System.IntPtr L)
        {
            UITextList o = Funcs.GetObj(L, 1) as UITextList;
            if (null == o)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tonumber yields a double, and storing it narrows it to float. For example, 0.1
            // written here reads back through get_scrollValue as about 0.100000001490116.
            o.scrollValue = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isValid(System.IntPtr L)
        {
            UITextList o = Funcs.GetObj(L, 1) as UITextList;
            if (null == o)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // isValid is read-only from Lua because Register adds no setter for it.
            LuaDLL.lua_pushboolean(L, o.isValid);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Clear(System.IntPtr L)
        {
            UITextList o = Funcs.GetObj(L, 1) as UITextList;
            if (null == o)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            o.Clear();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Add(System.IntPtr L)
        {
            UITextList o = Funcs.GetObj(L, 1) as UITextList;
            if (null == o)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
    		// Lua converts a number argument to its string form; the result is passed to
    		// UITextList.Add.
    		string arg0  = null;
    		arg0 = LuaDLL.lua_tostring(L, 2);
            o.Add(arg0);
            return 0;
        }    

        /// <summary>
        /// Skips Funcs.GetObj and the nullobj guard. It uses the raw userdata address in slot 1 as
        /// the key into objs: a missing key or an entry holding null pushes true, and a live
        /// UITextList pushes false.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(System.IntPtr L)
        {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UITextList obj = null;
            object outputobj = null;
            if (objs.TryGetValue(ptr.ToInt64(), out outputobj))
            {
                obj = (UITextList)outputobj;
                LuaDLL.lua_pushboolean(L,null == obj);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, true);
            return 1;
        }

        /// <summary>
        /// Builds method table M with one field per callback, plus unbind mapped to
        /// LuaStatic.removeGameObjectFrameCache. A copy of M becomes global mtUITextList, then a
        /// new table P with P.__index = M becomes global mtpUITextList. The final pop removes M,
        /// leaving the stack as it was on entry.
        /// </summary>
        public static void Register(System.IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_textLabel);
            LuaDLL.lua_setfield(L, -2, "get_textLabel");
            LuaDLL.lua_pushstdcallcfunction(L, set_textLabel);
            LuaDLL.lua_setfield(L, -2, "set_textLabel");
            LuaDLL.lua_pushstdcallcfunction(L, get_scrollBar);
            LuaDLL.lua_setfield(L, -2, "get_scrollBar");
            LuaDLL.lua_pushstdcallcfunction(L, set_scrollBar);
            LuaDLL.lua_setfield(L, -2, "set_scrollBar");
            LuaDLL.lua_pushstdcallcfunction(L, get_style);
            LuaDLL.lua_setfield(L, -2, "get_style");
            LuaDLL.lua_pushstdcallcfunction(L, set_style);
            LuaDLL.lua_setfield(L, -2, "set_style");
            LuaDLL.lua_pushstdcallcfunction(L, get_paragraphHistory);
            LuaDLL.lua_setfield(L, -2, "get_paragraphHistory");
            LuaDLL.lua_pushstdcallcfunction(L, set_paragraphHistory);
            LuaDLL.lua_setfield(L, -2, "set_paragraphHistory");
            LuaDLL.lua_pushstdcallcfunction(L, get_scrollValue);
            LuaDLL.lua_setfield(L, -2, "get_scrollValue");
            LuaDLL.lua_pushstdcallcfunction(L, set_scrollValue);
            LuaDLL.lua_setfield(L, -2, "set_scrollValue");
            LuaDLL.lua_pushstdcallcfunction(L, get_isValid);
            LuaDLL.lua_setfield(L, -2, "get_isValid");
            LuaDLL.lua_pushstdcallcfunction(L, Clear);
            LuaDLL.lua_setfield(L, -2, "Clear");
            LuaDLL.lua_pushstdcallcfunction(L, Add);
            LuaDLL.lua_setfield(L, -2, "Add");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
    		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
    		LuaDLL.lua_setfield(L, -2, "unbind");

            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUITextList");

            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUITextList");

            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Reads the globals mtUITextList and mtpMonoBehaviour, so both must already be set. Keys
        /// missing from mtUITextList then resolve through mtpMonoBehaviour's __index.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
    		LuaDLL.lua_getglobal(L, "mtUITextList");
    		LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
    		LuaDLL.lua_setmetatable(L, -2);
    		// Table T1 carries the class name and LuaStatic.GameObjectGC as __gc; it becomes the
    		// global UITextList.
    		LuaDLL.lua_newtable(L);
    		LuaDLL.lua_pushstring(L, "UITextList");
    		LuaDLL.lua_setfield(L, -2, "name");
    		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
    		LuaDLL.lua_setfield(L, -2, "__gc");
            // The stack grows to [mtUITextList, T1, T2, createcstable]. Each pushvalue -4 then
            // picks the next table as the stack grows, so the call is createcstable(mtUITextList,
            // T1, T2) and it keeps no results.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops T2 and sets it as T1's metatable; the next line pops T1 into the global.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UITextList");

            // Removes mtUITextList, restoring the stack height from entry.
            LuaDLL.lua_pop(L, 1);
        }
    }
}
