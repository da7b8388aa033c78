/*
 * Lets Lua read and write the scrollView reference of a UIDragScrollView component found in
 * argument 1, and lets get_isnil check the shared objs map. Register and SetMtLink, run in that
 * order, build the mtUIDragScrollView, mtpUIDragScrollView and UIDragScrollView tables, the first
 * chained to mtpMonoBehaviour.
 */
namespace LuaInterface {
    using System;
    using UnityEngine;

    public class LuaUIDragScrollView {
        public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;

        public LuaUIDragScrollView() {
        }

        /// <summary>
        /// Pushes scrollView through addGameObject2Lua, tagged UIScrollView when set and with an
        /// empty type name when null. A non-UIDragScrollView argument 1 raises a Lua error.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_scrollView(IntPtr L) {
            UIDragScrollView component = Funcs.GetObj(L, 1) as UIDragScrollView;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (component.scrollView == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, component.scrollView, "UIScrollView");
            }
            return 1;
        }

        /// <summary>
        /// An explicit nil clears scrollView. Any other value is cast directly to UIScrollView and
        /// throws InvalidCastException when it resolves to another type.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_scrollView(IntPtr L) {
            UIDragScrollView component = Funcs.GetObj(L, 1) as UIDragScrollView;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2)) {
                component.scrollView = (UIScrollView) Funcs.GetObj(L, 2);
            } else {
                component.scrollView = null;
            }
            return 0;
        }

        /// <summary>
        /// Pushes true when the address of userdata argument 1 is missing from objs, where a
        /// non-userdata argument gives address 0. Otherwise it pushes whether the stored reference
        /// equals null.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L) {
            IntPtr ptr;
            ptr = LuaDLL.lua_touserdata(L, 1);
            UIDragScrollView component = null;
            object obj2 = null;
            if (objs.TryGetValue(ptr.ToInt64(), out obj2)) {
                component = (UIDragScrollView) obj2;
                LuaDLL.lua_pushboolean(L, component == null);
            } else {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Stores the callback table as mtUIDragScrollView and a table whose __index is that table
        /// as mtpUIDragScrollView, then pops the callback table to restore the stack.
        /// </summary>
        public static void Register(IntPtr L) {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_scrollView));
            LuaDLL.lua_setfield(L, -2, "get_scrollView");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_scrollView));
            LuaDLL.lua_setfield(L, -2, "set_scrollView");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIDragScrollView");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIDragScrollView");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Needs mtUIDragScrollView, mtpMonoBehaviour and createcstable as globals. Stack trace:
        /// [T], then [T, N, C, f]. The three pushvalue -4 calls push T, N, C, and pcall runs
        /// createcstable(T, N, C). C then becomes N's metatable and N becomes global
        /// UIDragScrollView.
        /// </summary>
        public static void SetMtLink(IntPtr L) {
            LuaDLL.lua_getglobal(L, "mtUIDragScrollView");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIDragScrollView");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIDragScrollView");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
