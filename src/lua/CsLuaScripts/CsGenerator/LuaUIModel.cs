/*
 * Exposes a Unity-side UIModel to Lua as a table of C callbacks, where each get_ or set_ callback
 * reads or writes one member. Instance members take the object as argument 1 and the value as
 * argument 2. Static members take the value as argument 1. Register must run first: it builds the
 * callback table, publishes it as global mtUIModel, and adds a proxy table mtpUIModel whose
 * __index points at it. SetMtLink then hangs mtUIModel under mtpUIParticle and creates the global
 * UIModel table through the Lua function createcstable. Lookups for get_isnil go through the objs
 * map, keyed by userdata address.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
    public class LuaUIModel
    {
        public LuaUIModel()
        {
        }

        /// <summary>
        /// This holds the same Dictionary instance as LuaStatic.objs, not a copy, so entries added
        /// through LuaStatic are what get_isnil sees here.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_IsLayerChanglable(IntPtr L)
        {
            // Argument 1 is the Lua-side self. The as-cast gives null both when GetObj yields null
            // and when the result is not a UIModel, and both cases take the error path.
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                // The message goes to LuaStatic.traceback, then lua_error raises the Lua error,
                // which unwinds instead of returning. The return below only satisfies the
                // signature.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // One value is pushed, matching the return of 1 that tells Lua how many results this
            // callback left on the stack.
            LuaDLL.lua_pushboolean(L, obj.IsLayerChanglable);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_cameraDepth(IntPtr L)
        {
            // This is a static member, so no self argument is read and no null check is needed.
            LuaDLL.lua_pushinteger(L, UIModel.cameraDepth);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_cameraDepth(IntPtr L)
        {
            // The value is argument 1, not 2, because static setters take no self. A non-number
            // converts to 0 under lua_tointeger. It returns 0 because nothing is pushed.
            UIModel.cameraDepth = (int)LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_root2attachCamera(IntPtr L)
        {
            // A null value is passed with an empty type name instead of "GameObject". Only a
            // getter is registered for this static, so Lua cannot assign it.
            if (UIModel.root2attachCamera == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UIModel.root2attachCamera, "GameObject");
            }

            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_mOffsetY(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // The float widens to a Lua number (double) without loss.
            LuaDLL.lua_pushnumber(L, obj.mOffsetY);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_mOffsetY(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // lua_tonumber yields a double that is narrowed to float, so 0.1 from Lua is stored as
            // about 0.100000001 and reads back that way through get_mOffsetY. A non-number
            // argument stores 0.
            obj.mOffsetY = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_mOffsetX(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushnumber(L, obj.mOffsetX);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_mOffsetX(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // The same narrowing to float as in set_mOffsetY applies here.
            obj.mOffsetX = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_mOffsetZ(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushnumber(L, obj.mOffsetZ);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_mOffsetZ(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // The same narrowing to float as in set_mOffsetY applies here.
            obj.mOffsetZ = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_mFov(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushnumber(L, obj.mFov);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_mFov(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // The same narrowing to float as in set_mOffsetY applies here.
            obj.mFov = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_mFarClipPlane(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushnumber(L, obj.mFarClipPlane);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_mFarClipPlane(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // The same narrowing to float as in set_mOffsetY applies here.
            obj.mFarClipPlane = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_mOrthographic(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushboolean(L, obj.mOrthographic);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_mOrthographic(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // lua_toboolean follows Lua truthiness: only nil and false give false, so passing 0
            // turns mOrthographic on.
            obj.mOrthographic = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_fx(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // A null fx goes out with an empty type name, and a live one is tagged "GameObject".
            if (obj.fx == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.fx, "GameObject");
            }

            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_fx(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Lua nil clears the field. Any other value is resolved through Funcs.GetObj and cast
            // to GameObject, and the cast throws InvalidCastException if it resolves to another
            // type.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.fx = (GameObject)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.fx = null;
            }

            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_modelCamera(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (obj.modelCamera == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                // This uses the type name "Camera", matching the Camera cast in set_modelCamera.
                LuaStatic.addGameObject2Lua(L, obj.modelCamera, "Camera");
            }

            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_modelCamera(IntPtr L)
        {
            UIModel obj = Funcs.GetObj(L, 1) as UIModel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.modelCamera = (Camera)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.modelCamera = null;
            }

            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_uiCamera(IntPtr L)
        {
            if (UIModel.uiCamera == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UIModel.uiCamera, "Camera");
            }

            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_uiCamera(IntPtr L)
        {
            // This is a static setter, so the value is argument 1, and nil clears UIModel.uiCamera
            // for every UIModel at once.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                UIModel.uiCamera = (Camera)Funcs.GetObj(L, 1);
            }
            else
            {
                UIModel.uiCamera = null;
            }

            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // lua_touserdata returns the block address of the userdata at argument 1, or NULL for
            // other values. Its 64-bit value is the key into objs.
            IntPtr o = LuaDLL.lua_touserdata(L, 1);
            UIModel obj = null; object _o;
            if (objs.TryGetValue(o.ToInt64(), out _o))
            {
                // A found entry reports true only when its stored value compares equal to null. An
                // absent entry also reports true, so Lua treats unregistered objects as nil.
                obj  = (UIModel)_o; LuaDLL.lua_pushboolean(L, obj == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }

            return 1;
        }

        public static void Register(IntPtr L)
        {
            // This builds the method table on the stack. Each pushstdcallcfunction/setfield pair
            // stores one callback under its name and pops it, leaving the table at -1.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_IsLayerChanglable));
            LuaDLL.lua_setfield(L, -2, "get_IsLayerChanglable");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_cameraDepth));
            LuaDLL.lua_setfield(L, -2, "get_cameraDepth");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_cameraDepth));
            LuaDLL.lua_setfield(L, -2, "set_cameraDepth");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_root2attachCamera));
            LuaDLL.lua_setfield(L, -2, "get_root2attachCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_mOffsetY));
            LuaDLL.lua_setfield(L, -2, "get_mOffsetY");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_mOffsetY));
            LuaDLL.lua_setfield(L, -2, "set_mOffsetY");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_mOffsetX));
            LuaDLL.lua_setfield(L, -2, "get_mOffsetX");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_mOffsetX));
            LuaDLL.lua_setfield(L, -2, "set_mOffsetX");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_mOffsetZ));
            LuaDLL.lua_setfield(L, -2, "get_mOffsetZ");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_mOffsetZ));
            LuaDLL.lua_setfield(L, -2, "set_mOffsetZ");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_mFov));
            LuaDLL.lua_setfield(L, -2, "get_mFov");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_mFov));
            LuaDLL.lua_setfield(L, -2, "set_mFov");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_mFarClipPlane));
            LuaDLL.lua_setfield(L, -2, "get_mFarClipPlane");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_mFarClipPlane));
            LuaDLL.lua_setfield(L, -2, "set_mFarClipPlane");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_mOrthographic));
            LuaDLL.lua_setfield(L, -2, "get_mOrthographic");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_mOrthographic));
            LuaDLL.lua_setfield(L, -2, "set_mOrthographic");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_fx));
            LuaDLL.lua_setfield(L, -2, "get_fx");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_fx));
            LuaDLL.lua_setfield(L, -2, "set_fx");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_modelCamera));
            LuaDLL.lua_setfield(L, -2, "get_modelCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_modelCamera));
            LuaDLL.lua_setfield(L, -2, "set_modelCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_uiCamera));
            LuaDLL.lua_setfield(L, -2, "get_uiCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_uiCamera));
            LuaDLL.lua_setfield(L, -2, "set_uiCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind reuses the shared LuaStatic.removeGameObjectFrameCache rather than a
            // UIModel-specific callback.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // setglobal consumes the copy, so the method table stays on the stack for the proxy
            // step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIModel");

            // This second table becomes mtpUIModel, and its __index is the method table, so
            // anything with mtpUIModel as its metatable finds the callbacks by name. The final pop
            // removes the method table, leaving the stack as it was on entry.
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIModel");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            // This needs this class's Register and the one that defines mtpUIParticle to have run.
            // setmetatable pops mtpUIParticle and makes it mtUIModel's metatable, so names missing
            // from mtUIModel are looked up through it.
            LuaDLL.lua_getglobal(L, "mtUIModel");
            LuaDLL.lua_getglobal(L, "mtpUIParticle");
            LuaDLL.lua_setmetatable(L, -2);
            // New table t gets name "UIModel" and __gc set to LuaStatic.GameObjectGC, leaving the
            // stack as mtUIModel, t.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIModel");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");

            // The stack is now mtUIModel, t, u, createcstable. Each pushvalue -4 copies mtUIModel,
            // t and u in turn, since every push shifts the indexes by one. pcall passes those
            // three and drops the function and its arguments, leaving mtUIModel, t, u.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // u becomes t's metatable and is popped. t is then published as global UIModel, and
            // the last pop removes mtUIModel.
            LuaDLL.lua_setmetatable(L, -2);

            LuaDLL.lua_setglobal(L, "UIModel");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
