/*
 * Lets Lua read and write a UIWrapContent's itemSize and cullContent and call its three sorting
 * and wrapping methods. Every entry point resolves argument 1 to the component and raises a Lua
 * error with a traceback if it is missing or destroyed. Register collects the functions into a
 * method table published as mtUIWrapContent, with an __index proxy mtpUIWrapContent. SetMtLink
 * must run after Register, and after the MonoBehaviour table has been registered, to chain the two
 * and create the UIWrapContent global.
 */
using System;
using LuaInterface;
namespace LuaInterface
{
    public class LuaUIWrapContent
    {
        public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_itemSize(System.IntPtr L)
        {
            // A wrong type makes the as cast yield null, and a destroyed component compares equal
            // to null under Unity's operator, so both cases end in the Lua error below.
            UIWrapContent obj = Funcs.GetObj(L, 1) as UIWrapContent;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.itemSize);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_itemSize(System.IntPtr L)
        {
            UIWrapContent obj = Funcs.GetObj(L, 1) as UIWrapContent;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tointeger yields 0 for a value that is not a number, so set_itemSize(obj, "abc")
            // stores 0; the result is then narrowed to int.
            obj.itemSize = (int)LuaDLL.lua_tointeger(L, 2);
            // Setters push nothing and so report zero results.
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_cullContent(System.IntPtr L)
        {
            UIWrapContent obj = Funcs.GetObj(L, 1) as UIWrapContent;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.cullContent);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_cullContent(System.IntPtr L)
        {
            UIWrapContent obj = Funcs.GetObj(L, 1) as UIWrapContent;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_toboolean is false only for nil and false, so passing the number 0 sets
            // cullContent to true.
            obj.cullContent = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SortBasedOnScrollMovement(System.IntPtr L)
        {
            UIWrapContent obj = Funcs.GetObj(L, 1) as UIWrapContent;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Calls straight through to the component; no exception it throws is caught here.
            obj.SortBasedOnScrollMovement();
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SortAlphabetically(System.IntPtr L)
        {
            UIWrapContent obj = Funcs.GetObj(L, 1) as UIWrapContent;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.SortAlphabetically();
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int WrapContent(System.IntPtr L)
        {
            UIWrapContent obj = Funcs.GetObj(L, 1) as UIWrapContent;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.WrapContent();
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(System.IntPtr L)
        {
            System.IntPtr luaptr = LuaDLL.lua_touserdata(L, 1);
            UIWrapContent obj = null;
            object o = null;
            // A first argument that is not userdata gives a zero pointer, which is then looked up
            // as key 0. An unknown key reports true.
            if (objs.TryGetValue(luaptr.ToInt64(), out o))
            {
                obj = (UIWrapContent)o;
                LuaDLL.lua_pushboolean(L, (UnityEngine.Object)obj == (UnityEngine.Object)null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }
        public static void Register(System.IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWrapContent.get_itemSize));
            LuaDLL.lua_setfield(L, -2, "get_itemSize");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWrapContent.set_itemSize));
            LuaDLL.lua_setfield(L, -2, "set_itemSize");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWrapContent.get_cullContent));
            LuaDLL.lua_setfield(L, -2, "get_cullContent");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWrapContent.set_cullContent));
            LuaDLL.lua_setfield(L, -2, "set_cullContent");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWrapContent.SortBasedOnScrollMovement));
            LuaDLL.lua_setfield(L, -2, "SortBasedOnScrollMovement");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWrapContent.SortAlphabetically));
            LuaDLL.lua_setfield(L, -2, "SortAlphabetically");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWrapContent.WrapContent));
            LuaDLL.lua_setfield(L, -2, "WrapContent");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWrapContent.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Duplicates the method table so that one copy can be stored as the global while the
            // other stays on the stack for the proxy's __index.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIWrapContent");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIWrapContent");
            // Pops the original method table, leaving the stack as it was on entry.
            LuaDLL.lua_pop(L, 1);
        }
        public static void SetMtLink(System.IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUIWrapContent");
            // Making the MonoBehaviour proxy the method table's metatable lets a name missing here
            // fall through to MonoBehaviour's functions.
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIWrapContent");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // The stack is now the method table, the new table holding name and __gc, the fresh
            // table, and createcstable. Each of the three pushvalue(-4) calls copies one of the
            // first three entries in that order, giving createcstable its arguments.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops the fresh table and makes it the metatable of the name/__gc table. That table
            // is then stored as the global UIWrapContent, and the method table is popped.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIWrapContent");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
