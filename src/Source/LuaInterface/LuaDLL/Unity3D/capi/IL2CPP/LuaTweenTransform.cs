/*
 * Exposes TweenTransform creation to Lua. Two static factories build a tween on a GameObject and
 * hand it back with a type label, and get_isnil reports whether a pushed userdata still maps to a
 * non-null object. Register publishes the callbacks as mtTweenTransform with a proxy
 * mtpTweenTransform. SetMtLink, which needs Register first, chains them under mtpUITweener and
 * creates the global TweenTransform through createcstable.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using UnityEngine;

    public class LuaTweenTransform
    {
        /// <summary>
        /// Shared with LuaStatic.objs; get_isnil looks up userdata addresses in it.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Slot 1 is a GameObject or nil, slot 2 a number (0 if not numeric), slot 3 the target
        /// Transform or nil, and slot 4 an optional label. Non-nil objects in slots 1 and 3 must
        /// map to the cast types, or the cast throws.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Begin(IntPtr L)
        {
            GameObject go = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                go = (GameObject) Funcs.GetObj(L, 1);
            }
            else
            {
                go = null;
            }
            float num = 0f;
            num = (float) LuaDLL.lua_tonumber(L, 2);
            Transform to = null;
            if (!LuaDLL.lua_isnil(L, 3))
            {
                to = (Transform) Funcs.GetObj(L, 3);
            }
            else
            {
                to = null;
            }
            TweenTransform transform = TweenTransform.Begin(go, (float) num, to);
            // The label defaults to the runtime type name and is replaced when slot 4 is a string
            // or a number.
            string str = !(transform != null) ? string.Empty : ((MemberInfo) transform.GetType()).Name;
            if (LuaDLL.lua_isstring(L, 4))
            {
                str = LuaDLL.lua_tostring(L, 4);
            }
            if (transform == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, transform, str);
            return 1;
        }

        /// <summary>
        /// Two-Transform variant with from in slot 3 and to in slot 4, so the optional label moves
        /// to slot 5. C# overload resolution picks the four-argument TweenTransform.Begin.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int BeginEx(IntPtr L)
        {
            GameObject go = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                go = (GameObject) Funcs.GetObj(L, 1);
            }
            else
            {
                go = null;
            }
            float num = 0f;
            num = (float) LuaDLL.lua_tonumber(L, 2);
            Transform from = null;
            if (!LuaDLL.lua_isnil(L, 3))
            {
                from = (Transform) Funcs.GetObj(L, 3);
            }
            else
            {
                from = null;
            }
            Transform to = null;
            if (!LuaDLL.lua_isnil(L, 4))
            {
                to = (Transform) Funcs.GetObj(L, 4);
            }
            else
            {
                to = null;
            }
            TweenTransform transform = TweenTransform.Begin(go, (float) num, from, to);
            string str = !(transform != null) ? string.Empty : ((MemberInfo) transform.GetType()).Name;
            if (LuaDLL.lua_isstring(L, 5))
            {
                str = LuaDLL.lua_tostring(L, 5);
            }
            // A null tween still gives Lua one result, passed with an empty label.
            if (transform == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, transform, str);
            return 1;
        }

        /// <summary>
        /// Pushes false only for a found, non-null TweenTransform; an unknown address or a stored
        /// null gives true.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            TweenTransform transform = null;
            object obj2 = null;
            if (objs.TryGetValue(ptr.ToInt64(), out obj2))
            {
                transform = (TweenTransform) obj2;
                LuaDLL.lua_pushboolean(L, transform == null);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, true);
            return 1;
        }

        /// <summary>
        /// Only Begin, BeginEx, get_isnil and unbind are registered; the final pop leaves the stack
        /// balanced.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenTransform.Begin));
            LuaDLL.lua_setfield(L, -2, "Begin");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenTransform.BeginEx));
            LuaDLL.lua_setfield(L, -2, "BeginEx");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenTransform.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtTweenTransform");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpTweenTransform");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Follows the same stack sequence as LuaTweenScale.SetMtLink. mtTweenTransform gets
        /// mtpUITweener as its metatable. createcstable receives the method table, the {name, __gc}
        /// table and an empty table. The empty table then becomes the metatable of the {name, __gc}
        /// table, which is stored as the global TweenTransform.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtTweenTransform");
            LuaDLL.lua_getglobal(L, "mtpUITweener");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "TweenTransform");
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
            LuaDLL.lua_setglobal(L, "TweenTransform");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
