/*
 * Exposes TweenScale objects to Lua as C-API callbacks. Each instance callback takes the tween
 * from stack slot 1 and raises a Lua error with a traceback if it is missing. It then reads or
 * writes one member, or forwards one call. Begin builds a tween from plain arguments instead.
 * Register puts the callbacks into a method table stored as the global mtTweenScale, plus a proxy
 * table mtpTweenScale whose __index points at it. SetMtLink needs both Register and the global
 * mtpUITweener to exist first: it chains the method table under mtpUITweener and creates the
 * global TweenScale through the Lua function createcstable.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using UnityEngine;

    public class LuaTweenScale
    {
        /// <summary>
        /// Same dictionary instance as LuaStatic.objs; get_isnil looks up userdata addresses in it,
        /// converted to long.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// The attribute lets IL2CPP hand this static method to Lua as a native lua_CFunction. It
        /// returns one result either way: the cached Transform labelled "Transform", or null with
        /// an empty label when the field is unset.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_cachedTransform(IntPtr L)
        {
            TweenScale scale = Funcs.GetObj(L, 1) as TweenScale;
            if (scale == null)
            {
                // In Lua's C API lua_error does not return, so the return that follows only
                // completes the C# method.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (scale.cachedTransform == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, scale.cachedTransform, "Transform");
            return 1;
        }

        /// <summary>
        /// Guarded like the other instance callbacks; the Vector3 goes out through
        /// WriteVector3ToLua and counts as one result.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_value(IntPtr L)
        {
            TweenScale scale = Funcs.GetObj(L, 1) as TweenScale;
            if (scale == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.WriteVector3ToLua(L, scale.value);
            return 1;
        }

        /// <summary>
        /// Slot 2 holds the new Transform: nil clears the field, and any other value must map to a
        /// Transform or the direct cast throws InvalidCastException. It returns 0 because a setter
        /// leaves no results for Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_cachedTransform(IntPtr L)
        {
            TweenScale scale = Funcs.GetObj(L, 1) as TweenScale;
            if (scale == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                scale.cachedTransform = (Transform) Funcs.GetObj(L, 2);
            }
            else
            {
                scale.cachedTransform = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_value(IntPtr L)
        {
            TweenScale scale = Funcs.GetObj(L, 1) as TweenScale;
            if (scale == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Both temporaries are overwritten at once; only the Vector3 read from slot 2 reaches
            // scale.value.
            Vector3 vector = new Vector3();
            Vector3 vector2 = new Vector3();
            vector2 = LuaStatic.ReadVector3FromLua(L, 2);
            vector = vector2;
            scale.value = vector;
            return 0;
        }

        /// <summary>
        /// Static factory with no object in slot 1, so it has no nullobj guard. Slot 1 is a
        /// GameObject or nil, slot 2 a number (lua_tonumber gives 0 for a non-number), slot 3 a
        /// Vector3 and slot 4 an optional label.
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
            Vector3 begin = new Vector3();
            Vector3 vector2 = new Vector3();
            vector2 = LuaStatic.ReadVector3FromLua(L, 3);
            begin = vector2;
            TweenScale scale = TweenScale.Begin(go, (float) num, begin);
            // The label defaults to the runtime type name, e.g. "TweenScale". Slot 4 replaces it
            // whenever lua_isstring holds, which is also true for numbers, so Begin(go, 1, v, 7)
            // labels the object "7".
            string str = !(scale != null) ? string.Empty : ((MemberInfo) scale.GetType()).Name;
            if (LuaDLL.lua_isstring(L, 4))
            {
                str = LuaDLL.lua_tostring(L, 4);
            }
            // A null tween still gives Lua one result, passed with an empty label.
            if (scale == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, scale, str);
            return 1;
        }

        /// <summary>
        /// Forwards to the tween's own method after the usual guard; nothing is pushed, hence 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetStartToCurrentValue(IntPtr L)
        {
            TweenScale scale = Funcs.GetObj(L, 1) as TweenScale;
            if (scale == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            scale.SetStartToCurrentValue();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetEndToCurrentValue(IntPtr L)
        {
            TweenScale scale = Funcs.GetObj(L, 1) as TweenScale;
            if (scale == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            scale.SetEndToCurrentValue();
            return 0;
        }

        /// <summary>
        /// Uses the userdata address in slot 1 as the key into objs. It pushes true when no entry
        /// exists, otherwise whether the stored entry compares equal to null. An entry of another
        /// type makes the cast throw.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            TweenScale scale = null;
            object obj2 = null;
            if (objs.TryGetValue(ptr.ToInt64(), out obj2))
            {
                scale = (TweenScale) obj2;
                LuaDLL.lua_pushboolean(L, scale == null);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, true);
            return 1;
        }

        /// <summary>
        /// Builds the method table on the stack and publishes it as mtTweenScale. A fresh table
        /// whose __index is that method table becomes mtpTweenScale. The final pop removes the
        /// method table, so the stack ends as it began. "unbind" maps to
        /// LuaStatic.removeGameObjectFrameCache.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenScale.get_cachedTransform));
            LuaDLL.lua_setfield(L, -2, "get_cachedTransform");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenScale.set_cachedTransform));
            LuaDLL.lua_setfield(L, -2, "set_cachedTransform");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenScale.get_value));
            LuaDLL.lua_setfield(L, -2, "get_value");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenScale.set_value));
            LuaDLL.lua_setfield(L, -2, "set_value");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenScale.Begin));
            LuaDLL.lua_setfield(L, -2, "Begin");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenScale.SetStartToCurrentValue));
            LuaDLL.lua_setfield(L, -2, "SetStartToCurrentValue");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenScale.SetEndToCurrentValue));
            LuaDLL.lua_setfield(L, -2, "SetEndToCurrentValue");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenScale.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The copy is consumed by setglobal, so the original stays on the stack for the
            // __index step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtTweenScale");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpTweenScale");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtTweenScale");
            LuaDLL.lua_getglobal(L, "mtpUITweener");
            // Makes mtpUITweener the metatable of mtTweenScale, so names missing here fall through
            // to it when it carries an __index like the one Register sets on mtpTweenScale.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "TweenScale");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // The stack now holds the method table, the {name, __gc} table, an empty table and
            // createcstable. Each pushvalue(-4) copies the next of those three, so createcstable
            // receives them in that order.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // pcall pops the function and its three arguments, leaving the empty table on top. It
            // becomes the metatable of the {name, __gc} table, which is stored as the global
            // TweenScale. The last pop removes mtTweenScale.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "TweenScale");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
