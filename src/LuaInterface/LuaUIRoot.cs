/*
 * Exposes a UIRoot to Lua through C callbacks, with one group for properties and one for methods.
 * The property getters and setters take the UIRoot in stack slot 1 and a new value in slot 2. The
 * method wrappers cover UIRoot's GetPixelSizeAdjustment and Broadcast overloads, and Lua has no
 * overloading, so each overload gets its own entry whose suffix names its parameter types.
 * Register puts every callback into a method table stored as global mtUIRoot and wraps it in
 * mtpUIRoot through __index. SetMtLink then chains mtUIRoot to mtpMonoBehaviour and builds the
 * global UIRoot class table, so both globals must exist before it runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace LuaInterface
{
    public class LuaUIRoot
    {
        public LuaUIRoot()
        {
        }
        /// <summary>
        /// This is a reference to LuaStatic.objs itself, so entries added there show up here.
        /// get_isnil keys it by userdata address.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// The enum crosses into Lua as a plain integer through the (int) cast.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_scalingStyle(IntPtr L)
        {
            UIRoot mtw = Funcs.GetObj(L, 1) as UIRoot;

            // Slot 1 must hold a UIRoot, because the as cast yields null for anything else. In
            // that case the call raises a Lua error marked "nullobj call" instead of pushing a
            // result.
            if (mtw == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L,(int)mtw.scalingStyle);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_scalingStyle(IntPtr L)
        {
            UIRoot mtw = Funcs.GetObj(L, 1) as UIRoot;

            if (mtw == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // A C# enum cast accepts any int, so a number outside UIRoot.Scaling's members is
            // stored unchanged. lua_tointeger gives 0 for a non-numeric argument, which becomes
            // the enum's zero value.
            mtw.scalingStyle = (UIRoot.Scaling)LuaDLL.lua_tointeger(L, 2);

            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_manualHeight(IntPtr L)
        {
            UIRoot mtw = Funcs.GetObj(L, 1) as UIRoot;

            if (mtw == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L,mtw.manualHeight);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_manualHeight(IntPtr L)
        {
            UIRoot mtw = Funcs.GetObj(L, 1) as UIRoot;

            if (mtw == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // The integer is written straight to manualHeight. This setter does not compare it
            // with minimumHeight or maximumHeight.
            mtw.manualHeight = LuaDLL.lua_tointeger(L, 2);

            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_minimumHeight(IntPtr L)
        {
            UIRoot mtw = Funcs.GetObj(L, 1) as UIRoot;

            if (mtw == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L,mtw.minimumHeight);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_minimumHeight(IntPtr L)
        {
            UIRoot mtw = Funcs.GetObj(L, 1) as UIRoot;

            if (mtw == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Each height setter writes only its own field, so nothing here keeps minimumHeight at
            // or below maximumHeight.
            mtw.minimumHeight = LuaDLL.lua_tointeger(L, 2);

            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_maximumHeight(IntPtr L)
        {
            UIRoot mtw = Funcs.GetObj(L, 1) as UIRoot;

            if (mtw == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L,mtw.maximumHeight);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_maximumHeight(IntPtr L)
        {
            UIRoot mtw = Funcs.GetObj(L, 1) as UIRoot;

            if (mtw == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            mtw.maximumHeight = LuaDLL.lua_tointeger(L, 2);

            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_adjustByDPI(IntPtr L)
        {
            UIRoot mtw = Funcs.GetObj(L, 1) as UIRoot;

            if (mtw == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L,mtw.adjustByDPI);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_adjustByDPI(IntPtr L)
        {
            UIRoot mtw = Funcs.GetObj(L, 1) as UIRoot;

            if (mtw == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // This follows Lua truthiness: 0 and an empty string set adjustByDPI to true, and only
            // nil and false clear it.
            mtw.adjustByDPI = LuaDLL.lua_toboolean(L, 2);

            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_shrinkPortraitUI(IntPtr L)
        {
            UIRoot mtw = Funcs.GetObj(L, 1) as UIRoot;

            if (mtw == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L,mtw.shrinkPortraitUI);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_shrinkPortraitUI(IntPtr L)
        {
            UIRoot mtw = Funcs.GetObj(L, 1) as UIRoot;

            if (mtw == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            mtw.shrinkPortraitUI = LuaDLL.lua_toboolean(L, 2);

            return 0;
        }

        /// <summary>
        /// activeHeight and pixelSizeAdjustment have getters only. Register adds no setter for
        /// either, so Lua cannot assign them through this table.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_activeHeight(IntPtr L)
        {
            UIRoot mtw = Funcs.GetObj(L, 1) as UIRoot;

            if (mtw == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L,mtw.activeHeight);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_pixelSizeAdjustment(IntPtr L)
        {
            UIRoot mtw = Funcs.GetObj(L, 1) as UIRoot;

            if (mtw == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The float is pushed as a Lua number.
            LuaDLL.lua_pushnumber(L,mtw.pixelSizeAdjustment);
            return 1;
        }

        /// <summary>
        /// This is a static wrapper, so slot 1 holds the GameObject argument rather than a UIRoot.
        /// A Lua nil passes null to UIRoot.GetPixelSizeAdjustment. A non-nil value that is not a
        /// GameObject makes the cast throw InvalidCastException.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetPixelSizeAdjustment_GameObject(IntPtr L)
        {
            
            UnityEngine.GameObject a1 = null; 
            if (!LuaDLL.lua_isnil(L, 1))
            {
                a1 = (UnityEngine.GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                a1 = null; 
            }
            float ret = UIRoot.GetPixelSizeAdjustment(a1);
            LuaDLL.lua_pushnumber(L, ret);

            return 1;

        }

        /// <summary>
        /// This is an instance wrapper with the UIRoot in slot 1 and the int in slot 2. For
        /// example, GetPixelSizeAdjustment_int(root, 720) sets mtw to root and a2 to 720, then
        /// pushes root.GetPixelSizeAdjustment(720).
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetPixelSizeAdjustment_int(IntPtr L)
        {
            UIRoot mtw = Funcs.GetObj(L, 1) as UIRoot;

            if (mtw == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            int a2 = 0;
            a2 = LuaDLL.lua_tointeger(L, 2);
            float ret = mtw.GetPixelSizeAdjustment(a2);
            LuaDLL.lua_pushnumber(L, ret);

            return 1;
        }

        /// <summary>
        /// This is a static call with no UIRoot argument. Only the key in slot 1 is read, and no
        /// values are returned.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Broadcast_string(IntPtr L)
        {
            string key = null;
            key = LuaDLL.lua_tostring(L, 1);
            UIRoot.Broadcast(key);
            return 0;
        }

        /// <summary>
        /// Slot 1 is the key and slot 2 an optional argument. A Lua nil sends null, and anything
        /// else is passed as whatever object GetObj returns, with no cast.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Broadcast_string_object(IntPtr L)
        {
            string key = null;
            key = LuaDLL.lua_tostring(L, 1);
            object a3 = null; 
            if (!LuaDLL.lua_isnil(L, 2))
            {
                a3 = Funcs.GetObj(L, 2);
            }
            else
            {
                a3 = null; 
            }
            UIRoot.Broadcast(key, a3);
            return 0;
        }

        /// <summary>
        /// Pushes false only when the userdata in slot 1 has an entry in objs that does not compare
        /// equal to null. A missing entry gives true.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UIRoot mtw = null;
			object tem = null;
			if (objs.TryGetValue(ptr.ToInt64(),out tem))
			{
				mtw  = (UIRoot)tem;
				LuaDLL.lua_pushboolean(L, mtw == null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
            return 1;
        }

        /// <summary>
        /// Entries follow the callbacks above, plus unbind as a name for
        /// LuaStatic.removeGameObjectFrameCache.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_scalingStyle));
            LuaDLL.lua_setfield(L, -2, "get_scalingStyle");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_scalingStyle));
            LuaDLL.lua_setfield(L, -2, "set_scalingStyle");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_manualHeight));
            LuaDLL.lua_setfield(L, -2, "get_manualHeight");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_manualHeight));
            LuaDLL.lua_setfield(L, -2, "set_manualHeight");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_minimumHeight));
            LuaDLL.lua_setfield(L, -2, "get_minimumHeight");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_minimumHeight));
            LuaDLL.lua_setfield(L, -2, "set_minimumHeight");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_maximumHeight));
            LuaDLL.lua_setfield(L, -2, "get_maximumHeight");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_maximumHeight));
            LuaDLL.lua_setfield(L, -2, "set_maximumHeight");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_adjustByDPI));
            LuaDLL.lua_setfield(L, -2, "get_adjustByDPI");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_adjustByDPI));
            LuaDLL.lua_setfield(L, -2, "set_adjustByDPI");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_shrinkPortraitUI));
            LuaDLL.lua_setfield(L, -2, "get_shrinkPortraitUI");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_shrinkPortraitUI));
            LuaDLL.lua_setfield(L, -2, "set_shrinkPortraitUI");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_activeHeight));
            LuaDLL.lua_setfield(L, -2, "get_activeHeight");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_pixelSizeAdjustment));
            LuaDLL.lua_setfield(L, -2, "get_pixelSizeAdjustment");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(GetPixelSizeAdjustment_GameObject));
            LuaDLL.lua_setfield(L, -2, "GetPixelSizeAdjustment_GameObject");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(GetPixelSizeAdjustment_int));
            LuaDLL.lua_setfield(L, -2, "GetPixelSizeAdjustment_int");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Broadcast_string));
            LuaDLL.lua_setfield(L, -2, "Broadcast_string");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Broadcast_string_object));
            LuaDLL.lua_setfield(L, -2, "Broadcast_string_object");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
            // The table is duplicated so one reference goes to global mtUIRoot while the other
            // stays on the stack for the wrapper below.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIRoot");

            // mtpUIRoot is a new table whose __index is mtUIRoot. lua_setglobal pops it, and the
            // final pop discards the method table, leaving the stack as before Register.
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIRoot");

            LuaDLL.lua_pop(L, 1);
        }
        /// <summary>
        /// mtUIRoot gets mtpMonoBehaviour as its metatable, so a name not found among the UIRoot
        /// callbacks falls through to the MonoBehaviour table.
        /// </summary>
        public static void SetMtLink(IntPtr L) {
            LuaDLL.lua_getglobal(L, "mtUIRoot");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);

            // The link table holds the type name under name and LuaStatic.GameObjectGC under __gc.
            LuaDLL.lua_newtable(L);//create link mt for UIRoot

            LuaDLL.lua_pushstring(L, "UIRoot");

            LuaDLL.lua_setfield(L, -2, "name");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");


            // The stack is now mtUIRoot, link, class, createcstable. Each lua_pushvalue(L, -4)
            // reaches past what the previous push added, copying mtUIRoot, then link, then class.
            // pcall runs createcstable with those three arguments and keeps no results.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The class table is popped and made the link table's metatable. The link table
            // becomes global UIRoot, and the last pop removes mtUIRoot.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIRoot");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
