/*
 * Binds the members of a ShowAvatar component for Lua. Each callback resolves its target from
 * stack index 1 through Funcs.GetObj and raises a Lua error with a traceback when that gives no
 * ShowAvatar. Otherwise it reads or writes one property or calls LoadTexture. Register collects
 * the callbacks into global mtShowAvatar and wraps it as the __index of global mtpShowAvatar.
 * SetMtLink then chains mtShowAvatar to the MonoBehaviour binding and publishes a global
 * ShowAvatar table, so both Register calls must already have run.
 */
namespace LuaInterface
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaShowAvatar
    {
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_imageTexture(IntPtr L)
        {
            // The as-cast gives null both when nothing is mapped and when the mapped object is
            // another type, and either case takes the error path.
            ShowAvatar obj = Funcs.GetObj(L, 1) as ShowAvatar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (obj.imageTexture == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                // The type name passed is always Texture, whatever the texture's runtime type is.
                LuaStatic.addGameObject2Lua(L, obj.imageTexture, "Texture");
            }

            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_imageTexture(IntPtr L)
        {
            ShowAvatar obj = Funcs.GetObj(L, 1) as ShowAvatar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Lua nil clears the texture; any other value must map to a Texture, or the cast
            // throws.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.imageTexture = (UnityEngine.Texture) Funcs.GetObj(L, 2);
            }
            else
            {
                obj.imageTexture = null;
            }

            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_filePath(IntPtr L)
        {
            ShowAvatar obj = Funcs.GetObj(L, 1) as ShowAvatar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushstring(L, obj.filePath);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_filePath(IntPtr L)
        {
            ShowAvatar obj = Funcs.GetObj(L, 1) as ShowAvatar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // The value comes from index 2 because index 1 holds the component.
            obj.filePath = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int LoadTexture(IntPtr L)
        {
            ShowAvatar obj = Funcs.GetObj(L, 1) as ShowAvatar;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            string url = null;
            url = LuaDLL.lua_tostring(L, 2);
            // The enumerator is only created here and handed to Lua; this binding never calls
            // MoveNext on it.
            IEnumerator ret = obj.LoadTexture(url);
            string typename = ret != null ? ret.GetType().Name : string.Empty;
            // An optional third string argument replaces the enumerator's runtime type name as the
            // name given to addGameObject2Lua.
            if (LuaDLL.lua_isstring(L, 3))
            {
                typename = LuaDLL.lua_tostring(L, 3);
            }

            if (ret == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, ret, typename);
            }

            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr trueObjId = LuaDLL.lua_touserdata(L, 1);
            ShowAvatar oin = null;
            object o = null;
            // Unlike the property callbacks, this raises no error for a missing object: an
            // unmapped userdata simply yields true.
            if (objs.TryGetValue(trueObjId.ToInt64(), out o))
            {
                oin = (ShowAvatar) o;
                LuaDLL.lua_pushboolean(L, oin == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }

            return 1;
        }

        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_imageTexture);
            LuaDLL.lua_setfield(L, -2, "get_imageTexture");
            LuaDLL.lua_pushstdcallcfunction(L, set_imageTexture);
            LuaDLL.lua_setfield(L, -2, "set_imageTexture");
            LuaDLL.lua_pushstdcallcfunction(L, get_filePath);
            LuaDLL.lua_setfield(L, -2, "get_filePath");
            LuaDLL.lua_pushstdcallcfunction(L, set_filePath);
            LuaDLL.lua_setfield(L, -2, "set_filePath");
            LuaDLL.lua_pushstdcallcfunction(L, LoadTexture);
            LuaDLL.lua_setfield(L, -2, "LoadTexture");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtShowAvatar");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpShowAvatar");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtShowAvatar");
            // mtpMonoBehaviour becomes the metatable of mtShowAvatar, so a name missing among
            // these callbacks is looked up through mtpMonoBehaviour's __index.
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ShowAvatar");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "ShowAvatar");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
