/*
 * Exposes UnityEngine.AnimationState to Lua as C-callable functions that each take the state
 * object from stack slot 1. Getters push one value and return 1. Setters read slot 2 and return 0.
 * The two mixing-transform calls forward a Transform or nil. Register gathers every function into
 * one table, publishes it as mtAnimationState and wraps it as the __index of mtpAnimationState.
 * SetMtLink reads mtAnimationState back, so it must run after Register; it chains that table to
 * mtpTrackedReference and publishes the AnimationState global through createcstable.
 */
using System;

namespace LuaInterface
{
public  class LuaAnimationState
{
    /// <summary>
    /// Holds a reference to the same dictionary instance as LuaStatic.objs, so both names see the
    /// same entries.
    /// </summary>
    public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_enabled(IntPtr L)
    {
        // Slot 1 holds the receiver; anything Funcs.GetObj returns there that is not an
        // AnimationState becomes null through the as cast and is handled like a missing object.
        var obj = Funcs.GetObj(L, 1) as UnityEngine.AnimationState;
        if (obj == null)
        {
            // LuaStatic.traceback is given the message nullobj call before lua_error raises the
            // Lua error, so the property is never touched on a null receiver.
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The return value 1 tells Lua that exactly one result was pushed; getters in this class
        // follow that pattern.
        LuaDLL.lua_pushboolean(L, obj.enabled);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_enabled(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.AnimationState;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // lua_toboolean treats only nil and false as false, so 0 or an empty string enables the
        // state, while an omitted argument disables it.
        obj.enabled = LuaDLL.lua_toboolean(L, 2);
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_weight(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.AnimationState;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushnumber(L, obj.weight);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_weight(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.AnimationState;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // lua_tonumber accepts numeric strings and yields 0 for anything it cannot convert, so
        // "0.5" sets weight 0.5 and a table sets 0.
        obj.weight = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_wrapMode(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.AnimationState;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The enum crosses as its underlying integer, so Lua scripts work with numbers, and
        // set_wrapMode expects those same numbers back.
        LuaDLL.lua_pushinteger(L, (int)obj.wrapMode);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_wrapMode(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.AnimationState;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The integer is cast straight to WrapMode; an omitted argument reads as 0 through
        // lua_tointeger.
        obj.wrapMode = (UnityEngine.WrapMode)LuaDLL.lua_tointeger(L, 2);
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_time(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.AnimationState;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushnumber(L, obj.time);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_time(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.AnimationState;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The Lua double is narrowed to float, so a time written and read back can differ in its
        // last digits.
        obj.time = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_normalizedTime(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.AnimationState;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushnumber(L, obj.normalizedTime);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_normalizedTime(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.AnimationState;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        obj.normalizedTime = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_speed(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.AnimationState;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushnumber(L, obj.speed);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_speed(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.AnimationState;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Same conversion as the other float setters: a non-numeric argument writes 0.
        obj.speed = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_normalizedSpeed(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.AnimationState;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushnumber(L, obj.normalizedSpeed);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_normalizedSpeed(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.AnimationState;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        obj.normalizedSpeed = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_length(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.AnimationState;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Only a getter exists for length, and Register adds no set_length entry, so Lua can read
        // it but not assign it.
        LuaDLL.lua_pushnumber(L, obj.length);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_layer(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.AnimationState;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushinteger(L, obj.layer);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_layer(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.AnimationState;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // lua_tointeger reads nil or a non-number as 0, so an omitted argument moves the state to
        // layer 0.
        obj.layer = LuaDLL.lua_tointeger(L, 2);
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_clip(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.AnimationState;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Both branches go through addGameObject2Lua, so the getter reports one result either way;
        // a missing clip passes an empty type name instead of AnimationClip.
        if (obj.clip == null)
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        else
            LuaStatic.addGameObject2Lua(L, obj.clip, "AnimationClip");
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_name(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.AnimationState;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushstring(L, obj.name);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_name(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.AnimationState;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The name string comes from slot 2 as lua_tostring returns it, with no further check.
        obj.name = LuaDLL.lua_tostring(L, 2);
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_blendMode(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.AnimationState;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushinteger(L, (int)obj.blendMode);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_blendMode(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.AnimationState;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The integer is cast to AnimationBlendMode the same way set_wrapMode casts to WrapMode.
        obj.blendMode = (UnityEngine.AnimationBlendMode)LuaDLL.lua_tointeger(L, 2);
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int AddMixingTransform(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.AnimationState;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        UnityEngine.Transform arg0;
        // Slot 2 may be nil to pass a null Transform. Any other value is cast directly, so a
        // non-Transform object throws InvalidCastException rather than becoming null.
        if (!LuaDLL.lua_isnil(L, 2))
            arg0 = (UnityEngine.Transform)Funcs.GetObj(L, 2);
        else
            arg0 = null;
        bool arg1;
        // An omitted third argument reads as false, so obj:AddMixingTransform(t) adds t without
        // its children.
        arg1 = LuaDLL.lua_toboolean(L, 3);
        obj.AddMixingTransform(arg0, arg1);
        return 0;
    }

    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int RemoveMixingTransform(IntPtr L)
    {
        var obj = Funcs.GetObj(L, 1) as UnityEngine.AnimationState;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        UnityEngine.Transform arg0;
        if (!LuaDLL.lua_isnil(L, 2))
            arg0 = (UnityEngine.Transform)Funcs.GetObj(L, 2);
        else
            arg0 = null;
        // Slot 2 is decoded the same way as in AddMixingTransform.
        obj.RemoveMixingTransform(arg0);
        return 0;
    }


    /// <summary>
    /// Each pushstdcallcfunction and setfield pair stores one function into the table at slot -2
    /// and pops it, so the table stays on top between pairs.
    /// </summary>
    public static void Register(IntPtr L)
    {
        LuaDLL.lua_newtable(L);

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_enabled));
        LuaDLL.lua_setfield(L, -2, "get_enabled");
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_enabled));
        LuaDLL.lua_setfield(L, -2, "set_enabled");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_weight));
        LuaDLL.lua_setfield(L, -2, "get_weight");
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_weight));
        LuaDLL.lua_setfield(L, -2, "set_weight");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_wrapMode));
        LuaDLL.lua_setfield(L, -2, "get_wrapMode");
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_wrapMode));
        LuaDLL.lua_setfield(L, -2, "set_wrapMode");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_time));
        LuaDLL.lua_setfield(L, -2, "get_time");
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_time));
        LuaDLL.lua_setfield(L, -2, "set_time");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_normalizedTime));
        LuaDLL.lua_setfield(L, -2, "get_normalizedTime");
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_normalizedTime));
        LuaDLL.lua_setfield(L, -2, "set_normalizedTime");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_speed));
        LuaDLL.lua_setfield(L, -2, "get_speed");
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_speed));
        LuaDLL.lua_setfield(L, -2, "set_speed");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_normalizedSpeed));
        LuaDLL.lua_setfield(L, -2, "get_normalizedSpeed");
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_normalizedSpeed));
        LuaDLL.lua_setfield(L, -2, "set_normalizedSpeed");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_length));
        LuaDLL.lua_setfield(L, -2, "get_length");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_layer));
        LuaDLL.lua_setfield(L, -2, "get_layer");
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_layer));
        LuaDLL.lua_setfield(L, -2, "set_layer");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_clip));
        LuaDLL.lua_setfield(L, -2, "get_clip");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_name));
        LuaDLL.lua_setfield(L, -2, "get_name");
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_name));
        LuaDLL.lua_setfield(L, -2, "set_name");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_blendMode));
        LuaDLL.lua_setfield(L, -2, "get_blendMode");
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_blendMode));
        LuaDLL.lua_setfield(L, -2, "set_blendMode");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(AddMixingTransform));
        LuaDLL.lua_setfield(L, -2, "AddMixingTransform");
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(RemoveMixingTransform));
        LuaDLL.lua_setfield(L, -2, "RemoveMixingTransform");

        // unbind points at a shared LuaStatic function rather than one from this class.
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
        LuaDLL.lua_setfield(L, -2, "unbind");

        // Stack trace of the tail: [t] pushvalue gives [t,t]; setglobal pops to [t]; newtable
        // gives [t,p]; pushvalue -2 gives [t,p,t]; setfield __index gives [t,p]; setglobal
        // mtpAnimationState gives [t]; pop leaves the stack empty.
        LuaDLL.lua_pushvalue(L, -1);
        LuaDLL.lua_setglobal(L, "mtAnimationState");

        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushvalue(L, -2);
        LuaDLL.lua_setfield(L, -2, "__index");
        LuaDLL.lua_setglobal(L, "mtpAnimationState");

        LuaDLL.lua_pop(L, 1);
    }

    /// <summary>
    /// Depends on both mtAnimationState from Register and mtpTrackedReference already being
    /// globals, so it runs after the Register calls.
    /// </summary>
    public static void SetMtLink(IntPtr L)
    {
        LuaDLL.lua_getglobal(L, "mtAnimationState");

        // With mtpTrackedReference as metatable, a key missing from mtAnimationState is looked up
        // through that table's __index field.
        LuaDLL.lua_getglobal(L, "mtpTrackedReference");
        LuaDLL.lua_setmetatable(L, -2);

        // This table carries the type name and the __gc handler, and ends up as the AnimationState
        // global.
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushstring(L, "AnimationState");
        LuaDLL.lua_setfield(L, -2, "name");
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
        LuaDLL.lua_setfield(L, -2, "__gc");

        LuaDLL.lua_newtable(L);
        LuaDLL.lua_getglobal(L, "createcstable");
        // Stack before this line is [mt, meta, cls, createcstable]. Each pushvalue -4 copies the
        // entry four from the top, which in turn is mt, meta and cls, so createcstable is called
        // as createcstable(mt, meta, cls) with no results kept.
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pcall(L, 3, 0, 0);

        // lua_setmetatable pops cls from the top and installs it as the metatable of meta at slot
        // -2, leaving [mt, meta].
        LuaDLL.lua_setmetatable(L, -2);

        // Pops meta into the global AnimationState; the final pop then removes mtAnimationState
        // and leaves the stack as it was on entry.
        LuaDLL.lua_setglobal(L, "AnimationState");

        LuaDLL.lua_pop(L, 1);
    }
}
}
