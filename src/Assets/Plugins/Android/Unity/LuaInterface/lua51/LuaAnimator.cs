/*
 * Binds part of UnityEngine.Animator for Lua: named parameter setters and getters, Play, and an
 * isnil probe, each a C-callable function taking the animator from stack slot 1. Register collects
 * them into mtAnimator and wraps it as the __index of mtpAnimator. SetMtLink runs afterwards,
 * chains mtAnimator to mtpBehaviour and publishes the Animator global through createcstable.
 * get_isnil reads the shared objs dictionary directly instead of Funcs.GetObj, so it can answer
 * for a destroyed animator without raising an error.
 */
using System;

namespace LuaInterface
{
public  class LuaAnimator
{
    /// <summary>
    /// Holds a reference to the same dictionary as LuaStatic.objs; get_isnil looks up entries in it
    /// by userdata address.
    /// </summary>
    public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int SetBool(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.Animator;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        string arg0;
        // The parameter name comes from slot 2 and the value from slot 3; a missing bool reads as
        // false.
        arg0 = LuaDLL.lua_tostring(L, 2);
        bool arg1;
        arg1 = LuaDLL.lua_toboolean(L, 3);
        obj.SetBool(arg0, arg1);
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int SetFloat(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.Animator;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        string arg0;
        arg0 = LuaDLL.lua_tostring(L, 2);
        float arg1;
        // A non-numeric value reads as 0 through lua_tonumber.
        arg1 = (float)LuaDLL.lua_tonumber(L, 3);
        obj.SetFloat(arg0, arg1);
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int SetInteger(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.Animator;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        string arg0;
        arg0 = LuaDLL.lua_tostring(L, 2);
        int arg1;
        arg1 = LuaDLL.lua_tointeger(L, 3);
        obj.SetInteger(arg0, arg1);
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int GetBool(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.Animator;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        string arg0;
        arg0 = LuaDLL.lua_tostring(L, 2);
        // The Animator result is pushed back and 1 is returned for that single value.
        bool result = obj.GetBool(arg0);
        LuaDLL.lua_pushboolean(L, result);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int GetFloat(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.Animator;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        string arg0;
        arg0 = LuaDLL.lua_tostring(L, 2);
        float result = obj.GetFloat(arg0);
        LuaDLL.lua_pushnumber(L, result);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int GetInteger(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.Animator;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        string arg0;
        arg0 = LuaDLL.lua_tostring(L, 2);
        int result = obj.GetInteger(arg0);
        LuaDLL.lua_pushinteger(L, result);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int Play(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.Animator;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        string arg0;
        arg0 = LuaDLL.lua_tostring(L, 2);
        int arg1;
        // An omitted layer and an omitted time both read as 0, so animator:Play("Run") plays Run
        // on layer 0 from its start.
        arg1 = LuaDLL.lua_tointeger(L, 3);
        float arg2;
        arg2 = (float)LuaDLL.lua_tonumber(L, 4);
        obj.Play(arg0, arg1, arg2);
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_isnil(IntPtr L)
    {
        // The userdata address in slot 1, widened to Int64, is the key into objs; unlike the other
        // functions, there is no type check or null error here.
        var uptr = LuaDLL.lua_touserdata(L, 1);
        UnityEngine.Animator obj;
        object tobj;
        if (objs.TryGetValue(uptr.ToInt64(), out tobj))
        {
            obj = (UnityEngine.Animator)tobj;
            // Unity's overloaded == reports a destroyed Animator as null, so an entry whose
            // animator was destroyed answers true.
            LuaDLL.lua_pushboolean(L, obj == null);
        }
        else
        {
            // With no entry for that address there is no bound object, which is also reported as
            // nil.
            LuaDLL.lua_pushboolean(L, true);
        }
        return 1;
    }

    public static void Register(IntPtr L)
    {
        LuaDLL.lua_newtable(L);

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetBool));
        LuaDLL.lua_setfield(L, -2, "SetBool");
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetFloat));
        LuaDLL.lua_setfield(L, -2, "SetFloat");
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetInteger));
        LuaDLL.lua_setfield(L, -2, "SetInteger");
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(GetBool));
        LuaDLL.lua_setfield(L, -2, "GetBool");
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(GetFloat));
        LuaDLL.lua_setfield(L, -2, "GetFloat");
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(GetInteger));
        LuaDLL.lua_setfield(L, -2, "GetInteger");
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Play));
        LuaDLL.lua_setfield(L, -2, "Play");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
        LuaDLL.lua_setfield(L, -2, "get_isnil");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
        LuaDLL.lua_setfield(L, -2, "unbind");

        LuaDLL.lua_pushvalue(L, -1);
        LuaDLL.lua_setglobal(L, "mtAnimator");

        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushvalue(L, -2);
        LuaDLL.lua_setfield(L, -2, "__index");
        LuaDLL.lua_setglobal(L, "mtpAnimator");

        LuaDLL.lua_pop(L, 1);
    }

    public static void SetMtLink(IntPtr L)
    {
        LuaDLL.lua_getglobal(L, "mtAnimator");

        // mtpBehaviour becomes the metatable, so a key missing from mtAnimator is looked up
        // through that table's __index field.
        LuaDLL.lua_getglobal(L, "mtpBehaviour");
        LuaDLL.lua_setmetatable(L, -2);

        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushstring(L, "Animator");
        LuaDLL.lua_setfield(L, -2, "name");
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
        LuaDLL.lua_setfield(L, -2, "__gc");

        LuaDLL.lua_newtable(L);
        // Same stack steps as in LuaAnimationState.SetMtLink: the three pushvalue -4 calls pass
        // mtAnimator, the name and __gc table, and the new table to createcstable.
        LuaDLL.lua_getglobal(L, "createcstable");
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pcall(L, 3, 0, 0);

        LuaDLL.lua_setmetatable(L, -2);

        LuaDLL.lua_setglobal(L, "Animator");

        LuaDLL.lua_pop(L, 1);
    }
}
}
