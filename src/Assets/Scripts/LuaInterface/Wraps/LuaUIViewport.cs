/*
 * Exposes a viewport component's source camera, its two corner transforms and fullSize to Lua as C
 * functions. Each function takes its target from stack slot 1 and reads any new value from slot 2.
 * When slot 1 does not yield a UIViewport, the function raises a Lua error with a traceback.
 * Register stores the function table as mtUIViewport, with a proxy mtpUIViewport whose __index
 * points at it. SetMtLink, run after Register, chains that table to mtpMonoBehaviour and builds
 * the global UIViewport through createcstable.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;

    public class LuaUIViewport
    {
        /// <summary>
        /// This is the same dictionary instance as LuaStatic.objs. get_isnil uses it to map a
        /// userdata address, cast to long, back to its object.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// A null camera is pushed through addGameObject2Lua with an empty type name; otherwise the
        /// camera is tagged "Camera". Either branch leaves exactly one value, hence the return of
        /// 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_sourceCamera(IntPtr L)
        {
            UIViewport obj = Funcs.GetObj(L, 1) as UIViewport;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (obj.sourceCamera == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.sourceCamera, "Camera");
            }
            return 1;
        }

        /// <summary>
        /// A nil in slot 2 clears the camera. Any other value goes through GetObj and a direct cast
        /// to UnityEngine.Camera, which throws InvalidCastException for an object of another type.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_sourceCamera(IntPtr L)
        {
            UIViewport obj = Funcs.GetObj(L, 1) as UIViewport;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.sourceCamera = (UnityEngine.Camera) Funcs.GetObj(L, 2);
            }
            else
            {
                obj.sourceCamera = null;
            }
            return 0;
        }

        /// <summary>
        /// Uses the same null handling as get_sourceCamera, with the transform tagged "Transform".
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_topLeft(IntPtr L)
        {
            UIViewport obj = Funcs.GetObj(L, 1) as UIViewport;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (obj.topLeft == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.topLeft, "Transform");
            }
            return 1;
        }

        /// <summary>
        /// A nil clears topLeft. Any other value is cast directly to UnityEngine.Transform, so a
        /// mismatched type throws instead of storing null.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_topLeft(IntPtr L)
        {
            UIViewport obj = Funcs.GetObj(L, 1) as UIViewport;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.topLeft = (UnityEngine.Transform) Funcs.GetObj(L, 2);
            }
            else
            {
                obj.topLeft = null;
            }
            return 0;
        }

        /// <summary>
        /// Pushes bottomRight, or goes through the empty-type-name branch when it is null.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_bottomRight(IntPtr L)
        {
            UIViewport obj = Funcs.GetObj(L, 1) as UIViewport;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (obj.bottomRight == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.bottomRight, "Transform");
            }
            return 1;
        }

        /// <summary>
        /// Clears bottomRight on nil and otherwise stores the argument after a direct Transform
        /// cast.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_bottomRight(IntPtr L)
        {
            UIViewport obj = Funcs.GetObj(L, 1) as UIViewport;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.bottomRight = (UnityEngine.Transform) Funcs.GetObj(L, 2);
            }
            else
            {
                obj.bottomRight = null;
            }
            return 0;
        }

        /// <summary>
        /// Pushes the float as a Lua number, which widens without loss.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_fullSize(IntPtr L)
        {
            UIViewport obj = Funcs.GetObj(L, 1) as UIViewport;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.fullSize);
            return 1;
        }

        /// <summary>
        /// lua_tonumber's double is narrowed to float, and a value that is not a number stores 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_fullSize(IntPtr L)
        {
            UIViewport obj = Funcs.GetObj(L, 1) as UIViewport;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.fullSize = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// Looks the userdata address up in objs instead of calling GetObj. A missing entry reports
        /// true; otherwise the result of obj == null is pushed. The direct cast throws if the entry
        /// holds another type.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr udata = LuaDLL.lua_touserdata(L, 1);
            UIViewport obj = null;
            object o;
            if (objs.TryGetValue((long) udata, out o))
            {
                obj = (UIViewport) o;
                LuaDLL.lua_pushboolean(L, obj == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Lays out the table the same way as the UITweener registration. On return the stack is
        /// back to its entry state, mtUIViewport holds the functions, and mtpUIViewport.__index
        /// points at them.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIViewport.get_sourceCamera));
            LuaDLL.lua_setfield(L, -2, "get_sourceCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIViewport.set_sourceCamera));
            LuaDLL.lua_setfield(L, -2, "set_sourceCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIViewport.get_topLeft));
            LuaDLL.lua_setfield(L, -2, "get_topLeft");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIViewport.set_topLeft));
            LuaDLL.lua_setfield(L, -2, "set_topLeft");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIViewport.get_bottomRight));
            LuaDLL.lua_setfield(L, -2, "get_bottomRight");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIViewport.set_bottomRight));
            LuaDLL.lua_setfield(L, -2, "set_bottomRight");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIViewport.get_fullSize));
            LuaDLL.lua_setfield(L, -2, "get_fullSize");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIViewport.set_fullSize));
            LuaDLL.lua_setfield(L, -2, "set_fullSize");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIViewport.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIViewport");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIViewport");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Needs mtUIViewport, mtpMonoBehaviour and createcstable to exist as globals already. It
        /// makes mtpMonoBehaviour the metatable of mtUIViewport, then fills a new table N with a
        /// name and __gc.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUIViewport");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIViewport");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // With the stack at [T, N, G, createcstable], each pushvalue -4 copies T, then N, then
            // G, so the pcall runs createcstable(T, N, G) with no results kept. G then becomes N's
            // metatable, N is published as the global UIViewport, and the final pop removes T.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIViewport");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
