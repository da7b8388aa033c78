/*
 * Exposes UnityEngine.Screen to Lua as plain C functions that read their arguments from the Lua
 * stack and push results back. Register builds one table of every get_/set_ accessor plus
 * SetResolution and an "unbind" entry. It stores that table as global mtScreen and stores a second
 * table, mtpScreen, whose __index points at it. SetMtLink reads mtScreen, so it must run after
 * Register on the same state. It creates the global Screen table with a name and a __gc handler,
 * passes it through the Lua function createcstable, and gives it a fresh metatable.
 */
namespace LuaInterface {
    using System;
    using System.Collections.Generic;

    public class LuaScreen {
        public LuaScreen() {
        }

        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Every entry point keeps the lua_CFunction contract. Arguments start at stack index 1,
        /// and the returned int is the number of values pushed as results, so getters return 1 and
        /// setters 0. The attribute marks the static method as a native callback, which
        /// ahead-of-time compiled platforms need before it can be handed to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_autorotateToLandscapeLeft(IntPtr L) {
            LuaDLL.lua_pushboolean(L, UnityEngine.Screen.autorotateToLandscapeLeft);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_autorotateToLandscapeLeft(IntPtr L) {
            // lua_toboolean follows Lua truthiness: only nil and false give false. A missing
            // argument therefore turns the flag off, while the number 0 turns it on.
            UnityEngine.Screen.autorotateToLandscapeLeft = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_autorotateToLandscapeRight(IntPtr L) {
            LuaDLL.lua_pushboolean(L, UnityEngine.Screen.autorotateToLandscapeRight);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_autorotateToLandscapeRight(IntPtr L) {
            UnityEngine.Screen.autorotateToLandscapeRight = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_autorotateToPortrait(IntPtr L) {
            LuaDLL.lua_pushboolean(L, UnityEngine.Screen.autorotateToPortrait);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_autorotateToPortrait(IntPtr L) {
            UnityEngine.Screen.autorotateToPortrait = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_autorotateToPortraitUpsideDown(IntPtr L) {
            LuaDLL.lua_pushboolean(L, UnityEngine.Screen.autorotateToPortraitUpsideDown);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_autorotateToPortraitUpsideDown(IntPtr L) {
            UnityEngine.Screen.autorotateToPortraitUpsideDown = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_currentResolution(IntPtr L) {
            // Pushes the current resolution under the type name "Resolution" through
            // LuaStatic.addGameObject2Lua, the same route get_resolutions uses for each entry.
            LuaStatic.addGameObject2Lua(L, UnityEngine.Screen.currentResolution, "Resolution");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_dpi(IntPtr L) {
            // dpi is a float, so it goes out as a Lua number rather than an integer.
            LuaDLL.lua_pushnumber(L, UnityEngine.Screen.dpi);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_fullScreen(IntPtr L) {
            LuaDLL.lua_pushboolean(L, UnityEngine.Screen.fullScreen);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_fullScreen(IntPtr L) {
            UnityEngine.Screen.fullScreen = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_height(IntPtr L) {
            LuaDLL.lua_pushinteger(L, UnityEngine.Screen.height);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_lockCursor(IntPtr L) {
            LuaDLL.lua_pushboolean(L, UnityEngine.Screen.lockCursor);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_lockCursor(IntPtr L) {
            UnityEngine.Screen.lockCursor = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_orientation(IntPtr L) {
            // The enum crosses as its underlying integer, and set_orientation casts the integer
            // straight back. Lua scripts must therefore use the numeric values of
            // UnityEngine.ScreenOrientation.
            LuaDLL.lua_pushinteger(L, (int)UnityEngine.Screen.orientation);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_orientation(IntPtr L) {
            // A missing or non-numeric argument reads as 0 and is cast to the enum unchanged.
            UnityEngine.Screen.orientation = (UnityEngine.ScreenOrientation)LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_resolutions(IntPtr L) {
            int count = 0;
            LuaDLL.lua_newtable(L);

            foreach (UnityEngine.Resolution resolution in UnityEngine.Screen.resolutions) {
                LuaStatic.addGameObject2Lua(L, resolution, "Resolution");
                count++;
                LuaDLL.lua_pushnumber(L, count);
                // At this point the stack holds the table, the resolution and the index.
                // lua_insert moves the index below the resolution, so lua_settable (table at -3)
                // stores table[count] = resolution and pops both, leaving only the table. With two
                // resolutions the result is {[1]=first, [2]=second}; with none, an empty table is
                // still returned.
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }

            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_showCursor(IntPtr L) {
            LuaDLL.lua_pushboolean(L, UnityEngine.Screen.showCursor);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_showCursor(IntPtr L) {
            UnityEngine.Screen.showCursor = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_sleepTimeout(IntPtr L) {
            LuaDLL.lua_pushinteger(L, UnityEngine.Screen.sleepTimeout);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_sleepTimeout(IntPtr L) {
            UnityEngine.Screen.sleepTimeout = LuaDLL.lua_tointeger(L, 1);
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_width(IntPtr L) {
            LuaDLL.lua_pushinteger(L, UnityEngine.Screen.width);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int SetResolution(IntPtr L) {
            int arg0 = 0;
            arg0 = (int)LuaDLL.lua_tointeger(L, 1);
            int arg1 = 0;
            arg1 = (int)LuaDLL.lua_tointeger(L, 2);
            bool arg2 = false;
            arg2 = LuaDLL.lua_toboolean(L, 3);
            int arg3 = 0;
            arg3 = (int)LuaDLL.lua_tointeger(L, 4);
            UnityEngine.Screen.SetResolution(arg0, arg1, arg2, arg3);
            return 0;
        }

        /// <summary>
        /// Each push/setfield pair stores one function in the table at -2 under the method's name
        /// and pops the function, so the table stays on top throughout. "unbind" maps to
        /// LuaStatic.removeGameObjectFrameCache rather than to a method of this class.
        /// </summary>
        public static void Register(IntPtr L) {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_autorotateToLandscapeLeft);
            LuaDLL.lua_setfield(L, -2, "get_autorotateToLandscapeLeft");
            LuaDLL.lua_pushstdcallcfunction(L, set_autorotateToLandscapeLeft);
            LuaDLL.lua_setfield(L, -2, "set_autorotateToLandscapeLeft");
            LuaDLL.lua_pushstdcallcfunction(L, get_autorotateToLandscapeRight);
            LuaDLL.lua_setfield(L, -2, "get_autorotateToLandscapeRight");
            LuaDLL.lua_pushstdcallcfunction(L, set_autorotateToLandscapeRight);
            LuaDLL.lua_setfield(L, -2, "set_autorotateToLandscapeRight");
            LuaDLL.lua_pushstdcallcfunction(L, get_autorotateToPortrait);
            LuaDLL.lua_setfield(L, -2, "get_autorotateToPortrait");
            LuaDLL.lua_pushstdcallcfunction(L, set_autorotateToPortrait);
            LuaDLL.lua_setfield(L, -2, "set_autorotateToPortrait");
            LuaDLL.lua_pushstdcallcfunction(L, get_autorotateToPortraitUpsideDown);
            LuaDLL.lua_setfield(L, -2, "get_autorotateToPortraitUpsideDown");
            LuaDLL.lua_pushstdcallcfunction(L, set_autorotateToPortraitUpsideDown);
            LuaDLL.lua_setfield(L, -2, "set_autorotateToPortraitUpsideDown");
            LuaDLL.lua_pushstdcallcfunction(L, get_currentResolution);
            LuaDLL.lua_setfield(L, -2, "get_currentResolution");
            LuaDLL.lua_pushstdcallcfunction(L, get_dpi);
            LuaDLL.lua_setfield(L, -2, "get_dpi");
            LuaDLL.lua_pushstdcallcfunction(L, get_fullScreen);
            LuaDLL.lua_setfield(L, -2, "get_fullScreen");
            LuaDLL.lua_pushstdcallcfunction(L, set_fullScreen);
            LuaDLL.lua_setfield(L, -2, "set_fullScreen");
            LuaDLL.lua_pushstdcallcfunction(L, get_height);
            LuaDLL.lua_setfield(L, -2, "get_height");
            LuaDLL.lua_pushstdcallcfunction(L, get_lockCursor);
            LuaDLL.lua_setfield(L, -2, "get_lockCursor");
            LuaDLL.lua_pushstdcallcfunction(L, set_lockCursor);
            LuaDLL.lua_setfield(L, -2, "set_lockCursor");
            LuaDLL.lua_pushstdcallcfunction(L, get_orientation);
            LuaDLL.lua_setfield(L, -2, "get_orientation");
            LuaDLL.lua_pushstdcallcfunction(L, set_orientation);
            LuaDLL.lua_setfield(L, -2, "set_orientation");
            LuaDLL.lua_pushstdcallcfunction(L, get_resolutions);
            LuaDLL.lua_setfield(L, -2, "get_resolutions");
            LuaDLL.lua_pushstdcallcfunction(L, get_showCursor);
            LuaDLL.lua_setfield(L, -2, "get_showCursor");
            LuaDLL.lua_pushstdcallcfunction(L, set_showCursor);
            LuaDLL.lua_setfield(L, -2, "set_showCursor");
            LuaDLL.lua_pushstdcallcfunction(L, get_sleepTimeout);
            LuaDLL.lua_setfield(L, -2, "get_sleepTimeout");
            LuaDLL.lua_pushstdcallcfunction(L, set_sleepTimeout);
            LuaDLL.lua_setfield(L, -2, "set_sleepTimeout");
            LuaDLL.lua_pushstdcallcfunction(L, get_width);
            LuaDLL.lua_setfield(L, -2, "get_width");
            LuaDLL.lua_pushstdcallcfunction(L, SetResolution);
            LuaDLL.lua_setfield(L, -2, "SetResolution");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Duplicates the table so one copy can be stored as global mtScreen while the other
            // stays on the stack for the __index link.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtScreen");
            // This second table gets __index set to the accessor table and becomes global
            // mtpScreen. The final pop removes the accessor table, leaving the stack as Register
            // found it.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpScreen");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L) {
            LuaDLL.lua_getglobal(L, "mtScreen");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "Screen");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            // The stack now holds mtScreen, the Screen table, a fresh table B, and then
            // createcstable. Each pushvalue -4 reaches one slot deeper because the stack grows by
            // one, so the call receives mtScreen, the Screen table and B in that order. It is run
            // with no results kept.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // lua_setmetatable pops B and makes it the Screen table's metatable. setglobal then
            // pops the Screen table into global Screen, and the last pop drops mtScreen.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "Screen");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
