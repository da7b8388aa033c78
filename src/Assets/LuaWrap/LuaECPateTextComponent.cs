/*
 * Lets Lua scripts read and drive ECPateTextComponent through C callbacks. Per-instance callbacks
 * cover _isVisible and SetHudTextString2; static callbacks cover gameCamera, uiCamera, hudRoot and
 * delatPos; get_isnil checks whether an object is still alive. Instance callbacks take the wrapped
 * object from stack slot 1 and raise a Lua error when it does not resolve. Static callbacks read
 * or write their value at slot 1, because no self argument is passed. Register must run before
 * SetMtLink, since SetMtLink reads the globals that Register publishes.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

namespace LuaInterface
{
    public class LuaECPateTextComponent
    {

        /// <summary>
        /// This is the same dictionary instance as LuaStatic.objs, so lookups here see entries
        /// added anywhere to that shared map. Keys are userdata addresses stored as long.
        /// </summary>
        public static readonly Dictionary<long, System.Object> objs = LuaStatic.objs;

        /// <summary>
        /// The as-cast gives null for a slot-1 value of another type, so a wrong receiver takes the
        /// Lua error path instead of throwing a cast exception.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get__isVisible(IntPtr L)
        {
            ECPateTextComponent o = Funcs.GetObj(L, 1) as ECPateTextComponent;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushboolean(L, o._isVisible);

            return 1;
        }


        /// <summary>
        /// Follows Lua truthiness: only nil and false give false. Passing 0 or an empty string
        /// therefore sets _isVisible to true.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set__isVisible(IntPtr L)
        {
            ECPateTextComponent o = Funcs.GetObj(L, 1) as ECPateTextComponent;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            o._isVisible = LuaDLL.lua_toboolean(L, 2);

            return 0;
        }
        /// <summary>
        /// The field is static, so no instance is read. Both branches push through
        /// addGameObject2Lua; a null camera gets an empty type name, and the function reports one
        /// result either way.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_gameCamera(IntPtr L)
        {
            if (ECPateTextComponent.gameCamera == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, ECPateTextComponent.gameCamera, "Camera");
            }


            return 1;
        }

        /// <summary>
        /// The new value is at slot 1, not 2, because a static setter has no self argument. nil
        /// clears the camera; any other value is cast to Camera, which throws InvalidCastException
        /// if GetObj returns another type.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_gameCamera(IntPtr L)
        {
            if (!LuaDLL.lua_isnil(L, 1))
            {
                ECPateTextComponent.gameCamera = (Camera)Funcs.GetObj(L, 1);
            }
            else
            {
                ECPateTextComponent.gameCamera = null;
            }


            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_uiCamera(IntPtr L)
        {
            if (ECPateTextComponent.uiCamera == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, ECPateTextComponent.uiCamera, "Camera");
            }


            return 1;
        }

        /// <summary>
        /// Same slot-1 rule as set_gameCamera: nil clears uiCamera, and anything else must resolve
        /// to a Camera.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_uiCamera(IntPtr L)
        {
            if (!LuaDLL.lua_isnil(L, 1))
            {
                ECPateTextComponent.uiCamera = (Camera)Funcs.GetObj(L, 1);
            }
            else
            {
                ECPateTextComponent.uiCamera = null;
            }


            return 0;
        }
        /// <summary>
        /// Passes the type name Transform rather than Camera, matching the field's type.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_hudRoot(IntPtr L)
        {
            if (ECPateTextComponent.hudRoot == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, ECPateTextComponent.hudRoot, "Transform");
            }


            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_hudRoot(IntPtr L)
        {
            if (!LuaDLL.lua_isnil(L, 1))
            {
                ECPateTextComponent.hudRoot = (Transform)Funcs.GetObj(L, 1);
            }
            else
            {
                ECPateTextComponent.hudRoot = null;
            }


            return 0;
        }
        /// <summary>
        /// Vector3 is a value type, so the helper receives a copy of the static field.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_delatPos(IntPtr L)
        {

            LuaStatic.WriteVector3ToLua(L, ECPateTextComponent.delatPos);

            return 1;
        }

        /// <summary>
        /// The whole vector is one value at slot 1, since no self argument comes before it.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_delatPos(IntPtr L)
        {
            Vector3 vec3 = new Vector3();
            vec3 = LuaStatic.ReadVector3FromLua(L, 1);
            ECPateTextComponent.delatPos = vec3;

            return 0;
        }

        /// <summary>
        /// After self, the arguments are: 2 str, 3 info, 4 fontSize, 5 standrad, 6 teamPos as a
        /// single Vector3 value, 7 hadTeam, 8 isInCity. Trailing booleans that are left out read as
        /// false. For example, a call with only slots 1 to 6 forwards hadTeam=false and
        /// isInCity=false.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetHudTextString2(IntPtr L)
        {
            ECPateTextComponent o = Funcs.GetObj(L, 1) as ECPateTextComponent;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            string str = null;
            str = LuaDLL.lua_tostring(L, 2);
            string info = null;
            info = LuaDLL.lua_tostring(L, 3);
            int fontSize = 0;
            fontSize = (int)LuaDLL.lua_tointeger(L, 4);
            float standrad = 0;
            standrad = (float)(LuaDLL.lua_tonumber(L, 5));
            Vector3 teamPos = new Vector3();
            teamPos = LuaStatic.ReadVector3FromLua(L, 6);
            bool hadTeam = false;
            hadTeam = LuaDLL.lua_toboolean(L, 7);
            bool isInCity = false;
            isInCity = LuaDLL.lua_toboolean(L, 8);

            o.SetHudTextString2(str, info, fontSize, standrad, teamPos, hadTeam, isInCity);

            return 0;
        }

        /// <summary>
        /// Never raises a Lua error. An address missing from objs pushes true. A present entry
        /// pushes whether the stored reference compares equal to null. The hard cast throws if the
        /// entry holds another type.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            ECPateTextComponent o = null;
            object temp_obj;
            if (objs.TryGetValue(ptr.ToInt64(), out temp_obj))
            {
                o = (ECPateTextComponent)temp_obj;
                LuaDLL.lua_pushboolean(L, o == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }

            return 1;
        }

        /// <summary>
        /// Leaves the stack as it found it. The method table is copied into global
        /// mtECPateTextComponent. A second table whose __index points to it becomes
        /// mtpECPateTextComponent, and the original is then popped.
        /// </summary>
        public static void Register(System.IntPtr L)
        {
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstdcallcfunction(L, get__isVisible);
            LuaDLL.lua_setfield(L, -2, "get__isVisible");

            LuaDLL.lua_pushstdcallcfunction(L, set__isVisible);
            LuaDLL.lua_setfield(L, -2, "set__isVisible");

            LuaDLL.lua_pushstdcallcfunction(L, get_gameCamera);
            LuaDLL.lua_setfield(L, -2, "get_gameCamera");

            LuaDLL.lua_pushstdcallcfunction(L, set_gameCamera);
            LuaDLL.lua_setfield(L, -2, "set_gameCamera");

            LuaDLL.lua_pushstdcallcfunction(L, get_uiCamera);
            LuaDLL.lua_setfield(L, -2, "get_uiCamera");

            LuaDLL.lua_pushstdcallcfunction(L, set_uiCamera);
            LuaDLL.lua_setfield(L, -2, "set_uiCamera");

            LuaDLL.lua_pushstdcallcfunction(L, get_hudRoot);
            LuaDLL.lua_setfield(L, -2, "get_hudRoot");

            LuaDLL.lua_pushstdcallcfunction(L, set_hudRoot);
            LuaDLL.lua_setfield(L, -2, "set_hudRoot");

            LuaDLL.lua_pushstdcallcfunction(L, get_delatPos);
            LuaDLL.lua_setfield(L, -2, "get_delatPos");

            LuaDLL.lua_pushstdcallcfunction(L, set_delatPos);
            LuaDLL.lua_setfield(L, -2, "set_delatPos");

            LuaDLL.lua_pushstdcallcfunction(L, SetHudTextString2);
            LuaDLL.lua_setfield(L, -2, "SetHudTextString2");

            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");


            // unbind maps to the shared LuaStatic.removeGameObjectFrameCache, not to a
            // type-specific callback.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");

            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECPateTextComponent");

            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");

            LuaDLL.lua_setglobal(L, "mtpECPateTextComponent");

            LuaDLL.lua_pop(L, 1);
        }
        /// <summary>
        /// Needs the globals mtECPateTextComponent, mtpMonoBehaviour and createcstable to exist.
        /// Giving the method table mtpMonoBehaviour as its metatable means a lookup that misses
        /// there falls through to that table's __index.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtECPateTextComponent");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);

            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstring(L, "ECPateTextComponent");
            LuaDLL.lua_setfield(L, -2, "name");

            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each pushvalue -4 reaches the next table up, because the previous push shifted the
            // stack. The three arguments are the method table, the new class table and the fresh
            // table, in that order.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops the fresh table and sets it as the metatable of the class table now at -2. The
            // class table is then published as global ECPateTextComponent, and the final pop
            // removes the method table.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "ECPateTextComponent");
            LuaDLL.lua_pop(L, 1);
        }

    }
}
