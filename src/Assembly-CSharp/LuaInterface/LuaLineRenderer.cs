/*
 * Binds UnityEngine.LineRenderer to Lua in the same scheme as LuaLight. Each callback finds its
 * LineRenderer at stack slot 1 and raises a Lua error when it is absent. Register publishes the
 * method table as mtLineRenderer, plus an __index wrapper named mtpLineRenderer. SetMtLink, which
 * needs Register to have run, links mtLineRenderer to mtpRenderer and creates the global
 * LineRenderer table.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaLineRenderer
    {
        /// <summary>
        /// This aliases LuaStatic.objs, the same dictionary that get_isnil reads by userdata
        /// address.
        /// </summary>
        public static readonly Dictionary<Int64, System.Object> objs = LuaStatic.objs;

        /// <summary>
        /// The flag crosses as a Lua boolean. The setter uses lua_toboolean, so only nil and false
        /// give false, while any other value, including 0, gives true.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_useWorldSpace(System.IntPtr L)
        {
            UnityEngine.LineRenderer o = Funcs.GetObj(L, 1) as UnityEngine.LineRenderer;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, o.useWorldSpace);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_useWorldSpace(System.IntPtr L)
        {
            UnityEngine.LineRenderer o = Funcs.GetObj(L, 1) as UnityEngine.LineRenderer;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            o.useWorldSpace = (Boolean)LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        /// <summary>
        /// Both widths come from lua_tonumber, so a missing or non-numeric argument becomes 0. For
        /// example, SetWidth(obj, 0.5) gives a start width of 0.5 and an end width of 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetWidth(System.IntPtr L)
        {
            UnityEngine.LineRenderer o = Funcs.GetObj(L, 1) as UnityEngine.LineRenderer;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            System.Single start_width=0;
            start_width=(System.Single)LuaDLL.lua_tonumber(L, 2);
            System.Single end_width=0;
            end_width=(System.Single)LuaDLL.lua_tonumber(L, 3);
            o.SetWidth((System.Single)start_width, (System.Single)end_width);
            return 0;
        }
        /// <summary>
        /// Each color slot is handled on its own. Nil gives default(Color) with all channels 0, and
        /// any other value is unboxed as a Color. The initial new Color() assignments are always
        /// replaced by one of the branches.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetColors(System.IntPtr L)
        {
            UnityEngine.LineRenderer o = Funcs.GetObj(L, 1) as UnityEngine.LineRenderer;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.Color start_color;
            start_color=new Color();
            if (!LuaDLL.lua_isnil(L, 2))
            {
                start_color=(UnityEngine.Color)Funcs.GetObj(L, 2);
            }
            else
            {
                UnityEngine.Color _temp_UnityEngine_Color; _temp_UnityEngine_Color=new Color(); 
                start_color = _temp_UnityEngine_Color;
            }
            UnityEngine.Color end_color;
            end_color=new Color();
            if (!LuaDLL.lua_isnil(L, 3))
            {
                end_color=(UnityEngine.Color)Funcs.GetObj(L, 3);
            }
            else
            {
                UnityEngine.Color _temp_UnityEngine_Color; _temp_UnityEngine_Color=new Color(); 
                end_color = _temp_UnityEngine_Color;
            }
            o.SetColors((UnityEngine.Color)start_color, (UnityEngine.Color)end_color);
            return 0;
        }
        /// <summary>
        /// The count comes from lua_tointeger, so a non-numeric argument sets 0 vertices.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetVertexCount(System.IntPtr L)
        {
            UnityEngine.LineRenderer o = Funcs.GetObj(L, 1) as UnityEngine.LineRenderer;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            System.Int32 count=0;
            count=LuaDLL.lua_tointeger(L, 2);
            o.SetVertexCount((System.Int32)count);
            return 0;
        }
        /// <summary>
        /// Slot 2 holds the vertex index and slot 3 the vector. LuaStatic.ReadVector3FromLua
        /// decodes the vector and replaces the zero Vector3 assigned just before it.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetPosition(System.IntPtr L)
        {
            UnityEngine.LineRenderer o = Funcs.GetObj(L, 1) as UnityEngine.LineRenderer;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            System.Int32 index=0;
            index=LuaDLL.lua_tointeger(L, 2);
            UnityEngine.Vector3 position, _temp_UnityEngine_Vector3_position; _temp_UnityEngine_Vector3_position = new Vector3(); 
position = _temp_UnityEngine_Vector3_position;
            position=LuaStatic.ReadVector3FromLua(L,3);
            o.SetPosition((System.Int32)index, (UnityEngine.Vector3)position);
            return 0;
        }


        /// <summary>
        /// Returns true when the userdata address has no entry in objs. Otherwise it returns
        /// Unity's == null test, which is also true for a destroyed component.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(System.IntPtr L)
        {
            System.IntPtr comp = LuaDLL.lua_touserdata(L, 1);
            UnityEngine.LineRenderer outer = null;
            System.Object gameobj = null;
            if (objs.TryGetValue(comp.ToInt64(), out gameobj))
            {
                outer = (UnityEngine.LineRenderer)gameobj;
                LuaDLL.lua_pushboolean(L, outer == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// The method table is filled, copied into global mtLineRenderer, set as the __index of
        /// global mtpLineRenderer and then popped, so the stack is unchanged. unbind maps to
        /// LuaStatic.removeGameObjectFrameCache.
        /// </summary>
        public static void Register(System.IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_useWorldSpace));
            LuaDLL.lua_setfield(L, -2, "get_useWorldSpace");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_useWorldSpace));
            LuaDLL.lua_setfield(L, -2, "set_useWorldSpace");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetWidth));
            LuaDLL.lua_setfield(L, -2, "SetWidth");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetColors));
            LuaDLL.lua_setfield(L, -2, "SetColors");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetVertexCount));
            LuaDLL.lua_setfield(L, -2, "SetVertexCount");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetPosition));
            LuaDLL.lua_setfield(L, -2, "SetPosition");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtLineRenderer");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpLineRenderer");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// This reads globals mtLineRenderer and mtpRenderer, so both must already be set.
        /// mtpRenderer becomes mtLineRenderer's metatable.
        /// </summary>
        public static void SetMtLink(System.IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtLineRenderer");
            LuaDLL.lua_getglobal(L, "mtpRenderer");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "LineRenderer");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC)); //设置gc方法
            LuaDLL.lua_setfield(L, -2, "__gc");
            // With mtLineRenderer, the named table with GameObjectGC as __gc, and this new table
            // on the stack, the three pushvalue(-4) calls pass them to createcstable. Afterwards
            // the new table becomes the named table's metatable, and the named table becomes
            // global LineRenderer.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "LineRenderer");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
