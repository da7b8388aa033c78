/*
 * Exposes a UIBomberControl component to Lua through static C callbacks. These are getter/setter
 * pairs for six object-valued members and one boolean flag, plus three plain method calls. Each
 * callback resolves the component from stack slot 1 and raises a Lua error with a "nullobj call"
 * traceback when that fails; otherwise it converts arguments or pushes a result. Register
 * publishes the callback table as mtUIBomberControl with a proxy mtpUIBomberControl. SetMtLink
 * needs that global and mtpMonoBehaviour to exist; it chains the table to MonoBehaviour and
 * creates the UIBomberControl global.
 */
using System;

namespace LuaInterface
{
    using Object = UnityEngine.Object;
    using System.Collections.Generic;

    public class LuaUIBomberControl
    {
        /// <summary>
        /// Alias of LuaStatic.objs, keyed by userdata address. Only get_isnil reads it, so an
        /// unknown handle reports nil instead of raising an error.
        /// </summary>
        static public readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Object getters push through addGameObject2Lua with a fixed type name. The null test on a
        /// Transform uses Unity's overloaded equality, so a destroyed handle takes the empty-name
        /// branch just like one never assigned. Both branches leave one result, hence the return of
        /// 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_handle(IntPtr L)
        {
            UIBomberControl obj = Funcs.GetObj(L, 1) as UIBomberControl;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (obj.handle == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.handle, "Transform");
            }
            return 1;
        }

        /// <summary>
        /// Object setters treat nil in slot 2 as clearing the member. Any other value comes from
        /// Funcs.GetObj and is cast straight to the member's type, here Transform.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_handle(IntPtr L)
        {
            UIBomberControl obj = Funcs.GetObj(L, 1) as UIBomberControl;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.handle = (UnityEngine.Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.handle = null;
            }
            return 0;
        }
        /// <summary>
        /// Same pattern as get_handle, with HitRange pushed under the fixed name "Transform".
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_HitRange(IntPtr L)
        {
            UIBomberControl obj = Funcs.GetObj(L, 1) as UIBomberControl;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (obj.HitRange == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.HitRange, "Transform");
            }
            return 1;
        }

        /// <summary>
        /// Clears HitRange on nil; otherwise slot 2 is cast to Transform.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_HitRange(IntPtr L)
        {
            UIBomberControl obj = Funcs.GetObj(L, 1) as UIBomberControl;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.HitRange = (UnityEngine.Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.HitRange = null;
            }
            return 0;
        }
        /// <summary>
        /// Pushes plane under the fixed name "ECComponentPlane", not the name of its runtime class.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_plane(IntPtr L)
        {
            UIBomberControl obj = Funcs.GetObj(L, 1) as UIBomberControl;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (obj.plane == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.plane, "ECComponentPlane");
            }
            return 1;
        }

        /// <summary>
        /// Slot 2 must hold an ECComponentPlane for the cast to succeed; nil clears plane.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_plane(IntPtr L)
        {
            UIBomberControl obj = Funcs.GetObj(L, 1) as UIBomberControl;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.plane = (ECComponentPlane)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.plane = null;
            }
            return 0;
        }
        /// <summary>
        /// Pushes Target under the fixed name "ECComponentPlayer"; a null Target goes out with an
        /// empty name.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_Target(IntPtr L)
        {
            UIBomberControl obj = Funcs.GetObj(L, 1) as UIBomberControl;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (obj.Target == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.Target, "ECComponentPlayer");
            }
            return 1;
        }

        /// <summary>
        /// nil clears Target; otherwise slot 2 is cast to ECComponentPlayer.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_Target(IntPtr L)
        {
            UIBomberControl obj = Funcs.GetObj(L, 1) as UIBomberControl;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.Target = (ECComponentPlayer)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.Target = null;
            }
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_IsPressed(IntPtr L)
        {
            UIBomberControl obj = Funcs.GetObj(L, 1) as UIBomberControl;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Pushes the flag as a Lua boolean, one result.
            LuaDLL.lua_pushboolean(L, obj.IsPressed);
            return 1;
        }

        /// <summary>
        /// Lua truthiness applies: only nil, false or a missing slot 2 clear IsPressed, while 0 or
        /// an empty string set it.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_IsPressed(IntPtr L)
        {
            UIBomberControl obj = Funcs.GetObj(L, 1) as UIBomberControl;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.IsPressed = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        /// <summary>
        /// Same pattern as get_handle for BomberRange, pushed as "Transform".
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_BomberRange(IntPtr L)
        {
            UIBomberControl obj = Funcs.GetObj(L, 1) as UIBomberControl;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (obj.BomberRange == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.BomberRange, "Transform");
            }
            return 1;
        }

        /// <summary>
        /// nil clears BomberRange; any other value is cast to Transform.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_BomberRange(IntPtr L)
        {
            UIBomberControl obj = Funcs.GetObj(L, 1) as UIBomberControl;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.BomberRange = (UnityEngine.Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.BomberRange = null;
            }
            return 0;
        }
        /// <summary>
        /// Same pattern for BomberRangeManual, also pushed as "Transform".
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_BomberRangeManual(IntPtr L)
        {
            UIBomberControl obj = Funcs.GetObj(L, 1) as UIBomberControl;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (obj.BomberRangeManual == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.BomberRangeManual, "Transform");
            }
            return 1;
        }

        /// <summary>
        /// nil clears BomberRangeManual; any other value is cast to Transform.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_BomberRangeManual(IntPtr L)
        {
            UIBomberControl obj = Funcs.GetObj(L, 1) as UIBomberControl;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.BomberRangeManual = (UnityEngine.Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.BomberRangeManual = null;
            }
            return 0;
        }
        /// <summary>
        /// Slot 2 is read as a Lua number and narrowed to float. A numeric string such as "45"
        /// converts to 45, and a missing or non-numeric value becomes 0, so SetAng() from Lua calls
        /// SetAng(0).
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int SetAng(IntPtr L)
        {
            UIBomberControl obj = Funcs.GetObj(L, 1) as UIBomberControl;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            float arg0 = 0;
            arg0 = (float)LuaDLL.lua_tonumber(L, 2);
            obj.SetAng((float)arg0);
            return 0;
        }
        /// <summary>
        /// Forwards a call with no arguments and pushes nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int Disable(IntPtr L)
        {
            UIBomberControl obj = Funcs.GetObj(L, 1) as UIBomberControl;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.Disable();
            return 0;
        }
        /// <summary>
        /// Calls OnDisable as an ordinary method from Lua. The callback changes no enabled state
        /// itself, so only what OnDisable does takes effect.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int OnDisable(IntPtr L)
        {
            UIBomberControl obj = Funcs.GetObj(L, 1) as UIBomberControl;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.OnDisable();
            return 0;
        }

        #region isnil
        /// <summary>
        /// Looks up the userdata address from slot 1 in objs; a miss yields true. A hit is compared
        /// as UnityEngine.Object, so a destroyed component also reports true.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr ptrHash = LuaDLL.lua_touserdata(L, 1);
            UIBomberControl name = null;
            object temp = null;
            if (objs.TryGetValue(ptrHash.ToInt64(), out temp))
            {
                name = (UIBomberControl)temp;
                LuaDLL.lua_pushboolean(L, (Object)name == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }
        #endregion
        /// <summary>
        /// The callback table stays at -1 while each callback is stored under its Lua name, with
        /// "unbind" mapped to LuaStatic.removeGameObjectFrameCache.
        /// </summary>
        static public void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_handle);
            LuaDLL.lua_setfield(L, -2, "get_handle");
            LuaDLL.lua_pushstdcallcfunction(L, set_handle);
            LuaDLL.lua_setfield(L, -2, "set_handle");
            LuaDLL.lua_pushstdcallcfunction(L, get_HitRange);
            LuaDLL.lua_setfield(L, -2, "get_HitRange");
            LuaDLL.lua_pushstdcallcfunction(L, set_HitRange);
            LuaDLL.lua_setfield(L, -2, "set_HitRange");
            LuaDLL.lua_pushstdcallcfunction(L, get_plane);
            LuaDLL.lua_setfield(L, -2, "get_plane");
            LuaDLL.lua_pushstdcallcfunction(L, set_plane);
            LuaDLL.lua_setfield(L, -2, "set_plane");
            LuaDLL.lua_pushstdcallcfunction(L, get_Target);
            LuaDLL.lua_setfield(L, -2, "get_Target");
            LuaDLL.lua_pushstdcallcfunction(L, set_Target);
            LuaDLL.lua_setfield(L, -2, "set_Target");
            LuaDLL.lua_pushstdcallcfunction(L, get_IsPressed);
            LuaDLL.lua_setfield(L, -2, "get_IsPressed");
            LuaDLL.lua_pushstdcallcfunction(L, set_IsPressed);
            LuaDLL.lua_setfield(L, -2, "set_IsPressed");
            LuaDLL.lua_pushstdcallcfunction(L, get_BomberRange);
            LuaDLL.lua_setfield(L, -2, "get_BomberRange");
            LuaDLL.lua_pushstdcallcfunction(L, set_BomberRange);
            LuaDLL.lua_setfield(L, -2, "set_BomberRange");
            LuaDLL.lua_pushstdcallcfunction(L, get_BomberRangeManual);
            LuaDLL.lua_setfield(L, -2, "get_BomberRangeManual");
            LuaDLL.lua_pushstdcallcfunction(L, set_BomberRangeManual);
            LuaDLL.lua_setfield(L, -2, "set_BomberRangeManual");
            LuaDLL.lua_pushstdcallcfunction(L, SetAng);
            LuaDLL.lua_setfield(L, -2, "SetAng");
            LuaDLL.lua_pushstdcallcfunction(L, Disable);
            LuaDLL.lua_setfield(L, -2, "Disable");
            LuaDLL.lua_pushstdcallcfunction(L, OnDisable);
            LuaDLL.lua_setfield(L, -2, "OnDisable");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The copy goes to mtUIBomberControl; the original becomes __index of a new proxy
            // stored as mtpUIBomberControl. The final pop leaves the stack as it was on entry.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIBomberControl");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIBomberControl");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Chains mtUIBomberControl to mtpMonoBehaviour, so lookups fall through to the
        /// MonoBehaviour table. It then builds a table holding name = "UIBomberControl" and the
        /// __gc handler.
        /// </summary>
        static public void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUIBomberControl");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIBomberControl");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            // The stack is [callbacks, meta, new table]. Each pushvalue at -4 copies the next of
            // those three after createcstable is fetched, so the call is createcstable(callbacks,
            // meta, new table) with no results kept.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The empty table becomes the metatable of the name/__gc table, which is published as
            // the global UIBomberControl. The pop then removes the callback table, balancing the
            // stack.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIBomberControl");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
