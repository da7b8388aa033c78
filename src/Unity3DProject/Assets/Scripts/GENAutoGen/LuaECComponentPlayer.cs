/*
 * Exposes the fields and methods of ECComponentPlayer to Lua as C callbacks. Each callback reads
 * the instance from stack slot 1, converts the remaining Lua arguments to C# values, and then
 * assigns a field, calls a method, or pushes a result back. Register gathers every callback into a
 * method table, published as the global mtECComponentPlayer and wrapped by mtpECComponentPlayer
 * through __index. SetMtLink then chains that table to mtpMonoBehaviour and builds the global
 * ECComponentPlayer table through the Lua function createcstable, so it must run after Register.
 * Lists cross the boundary as 1-based Lua arrays, rebuilt on every read and every write.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace LuaInterface
{
/// <summary>
/// Holds only static members and no per-instance state. Every instance callback finds its
/// ECComponentPlayer by passing the Lua value in slot 1 to Funcs.GetObj, so Lua code must pass the
/// instance first, as the colon syntax p:get_speed() does. The mapRect pair is the exception,
/// because it reads no instance at all.
/// </summary>
public class LuaECComponentPlayer
{
    /// <summary>
    /// Refers to the same dictionary instance as LuaStatic.objs, not a copy, so entries added or
    /// removed through LuaStatic are visible here. get_isnil looks up instances in it by the
    /// address of their Lua userdata, converted to a long key.
    /// </summary>
    public static readonly Dictionary<long, object> objs = LuaStatic.objs;

    /// <summary>
    /// MonoPInvokeCallback lets AOT runtimes such as IL2CPP hand this static method to native Lua
    /// as a function pointer; every Lua-callable function in the class carries it. A lua_CFunction
    /// returns how many values it left on the stack for Lua, so getters push one value and return
    /// 1.
    /// </summary>
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_camEulerAngleY(IntPtr L)
    {
        // Funcs.GetObj maps the Lua value in slot 1 to its C# object. The as-cast turns both a
        // missing object and an object of another type into null, so both fall into the error
        // branch below instead of throwing InvalidCastException.
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            // The "nullobj call" label goes to LuaStatic.traceback before lua_error raises the
            // error. In the standard Lua C API lua_error does not return to its caller, so the
            // return that follows exists only because the C# method needs a value on every path.
            // The same guard opens every instance callback in this class.
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // lua_pushnumber widens the float to a Lua number, which is a double, so the float's
        // rounding shows through: a field holding 0.1f reads in Lua as 0.10000000149011612, not
        // 0.1.
        LuaDLL.lua_pushnumber(L, self.camEulerAngleY);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_camEulerAngleY(IntPtr L)
    {
        // Setters push nothing and return 0, so in Lua an expression such as
        // p:set_camEulerAngleY(v) evaluates to no values at all, not to nil or to the new value.
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // lua_tonumber converts a numeric string such as "90" to 90 and yields 0 for nil or any
        // value it cannot convert, so a missing argument silently sets the angle to 0. The float
        // cast then drops precision beyond single precision: 1/3 from Lua is stored as
        // 0.33333334f.
        self.camEulerAngleY = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_UIAimMode(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Integer fields go out through lua_pushinteger, so Lua receives a whole number instead of
        // a value routed through float widening.
        LuaDLL.lua_pushinteger(L, self.UIAimMode);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_UIAimMode(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // In this binding lua_tointeger already returns int, since set_delayUnReady stores its
        // result straight into an int, so the (int) cast changes nothing. A missing or non-numeric
        // argument stores 0 in UIAimMode.
        self.UIAimMode = (int)LuaDLL.lua_tointeger(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_mTrans(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The null branch hands null to addGameObject2Lua, so what Lua receives for a missing
        // transform is decided there, not by a plain lua_pushnil. If the field's type derives from
        // UnityEngine.Object, Unity's overloaded equality also sends a destroyed Transform down
        // this branch.
        if (self.mTrans == null)
        {

            LuaStatic.addGameObject2Lua(L, null, string.Empty);

        }
        else
        {

            // A live transform is passed together with the type name "Transform"; the same pattern
            // serves aimCameraTrans further down.
            LuaStatic.addGameObject2Lua(L, self.mTrans, "Transform");
        }
		return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_mTrans(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Lua nil clears the reference. Any other value goes through Funcs.GetObj and a direct
        // cast, so an object that is not a Transform makes the cast throw InvalidCastException
        // instead of being ignored, while a null from GetObj passes through the cast and stores
        // null.
        if (!LuaDLL.lua_isnil(L, 2))
        {
            self.mTrans= (UnityEngine.Transform)Funcs.GetObj(L, 2);
        }
        else
        {
            self.mTrans= null;
        }
 		return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_id(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // id goes out as a Lua integer; no other field is read or changed.
        LuaDLL.lua_pushinteger(L, self.id);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_id(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The id is written as read, with no uniqueness or range check here, so Lua may give two
        // components the same id or a negative one.
        self.id = (int)LuaDLL.lua_tointeger(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_tid(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // tid is read independently of id; the two getters share nothing but the receiver lookup.
        LuaDLL.lua_pushinteger(L, self.tid);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_tid(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // tid is written independently of id, and this setter ties neither value to the other; a
        // missing argument stores 0.
        self.tid = (int)LuaDLL.lua_tointeger(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_SecGunsStart(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // lua_pushboolean hands Lua a real boolean, so Lua code should test it with if and not
        // compare it with a number: in Lua, true == 1 is false.
        LuaDLL.lua_pushboolean(L, self.SecGunsStart);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_SecGunsStart(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // lua_toboolean follows Lua truthiness: only nil and false give false. Passing 0 or any
        // string therefore sets SecGunsStart to true, and omitting the argument sets it to false.
        self.SecGunsStart = LuaDLL.lua_toboolean(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_attrSpeed(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // attrSpeed and the other attr* floats below share one getter shape: read the field, widen
        // it to a Lua number, return one value.
        LuaDLL.lua_pushnumber(L, self.attrSpeed);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_attrSpeed(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // A Lua string like "12.5" is accepted and stored as 12.5f, while a table or boolean
        // stores 0, so a mistyped argument zeroes attrSpeed instead of raising an error.
        self.attrSpeed = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_attrD0(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // A value written from Lua may read back slightly different, because it passes through a
        // float: set_attrD0(0.3) followed by get_attrD0() returns 0.30000001192092896.
        LuaDLL.lua_pushnumber(L, self.attrD0);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_attrD0(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Numbers beyond float range overflow in the cast: Lua 1e39 becomes
        // float.PositiveInfinity, because float tops out near 3.4e38. Nothing here clamps the
        // value first.
        self.attrD0 = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_attrWidth(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Returns exactly what the last write stored, including NaN or infinity, since neither
        // accessor filters values.
        LuaDLL.lua_pushnumber(L, self.attrWidth);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_attrWidth(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // NaN passes through unchanged: Lua 0/0 arrives as NaN and is stored as float NaN, because
        // this setter range-checks nothing.
        self.attrWidth = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_attrRudderAcce(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // attrRudderAcce is reported as stored; any sign or scale convention belongs to
        // ECComponentPlayer, not to this wrapper.
        LuaDLL.lua_pushnumber(L, self.attrRudderAcce);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_attrRudderAcce(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Negative values are stored as given and not clamped, so -2 from Lua becomes -2f in
        // attrRudderAcce.
        self.attrRudderAcce = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_attrAcce(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Like the other float getters, this one pushes a double that carries the float's
        // rounding, so equality tests in Lua against decimal literals such as 0.3 can fail.
        LuaDLL.lua_pushnumber(L, self.attrAcce);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_attrAcce(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Very small magnitudes underflow in the float cast: Lua 1e-50 becomes 0f, because it lies
        // below the smallest positive float, about 1.4e-45.
        self.attrAcce = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_attrAcceToFullSpeed(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // attrAcceToFullSpeed is pushed as a Lua number even when it holds a whole value; 5f
        // arrives as 5.
        LuaDLL.lua_pushnumber(L, self.attrAcceToFullSpeed);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_attrAcceToFullSpeed(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Whole numbers convert exactly only up to 2^24: Lua 16777217 is stored as 16777216f, so
        // large integer-like values lose their last digits.
        self.attrAcceToFullSpeed = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_attrRotationSpeedLostCoef(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // attrRotationSpeedLostCoef is read with no side effect; repeated calls return the same
        // value until some setter or C# code changes it.
        LuaDLL.lua_pushnumber(L, self.attrRotationSpeedLostCoef);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_attrRotationSpeedLostCoef(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Each setter reads only slot 2, so extra arguments are ignored:
        // p:set_attrRotationSpeedLostCoef(0.5, 9) stores 0.5f.
        self.attrRotationSpeedLostCoef = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_antiMoveCoef(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // antiMoveCoef is also one of the values SetServerInfoReset passes to ECComponentPlayer,
        // so what this getter returns can depend on the order of those calls.
        LuaDLL.lua_pushnumber(L, self.antiMoveCoef);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_antiMoveCoef(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Exponent notation converts too: the string "1e-2" from Lua stores 0.01f in antiMoveCoef.
        self.antiMoveCoef = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_rotateLevel(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // rotateLevel round-trips exactly for values that floats represent exactly, such as 2.75.
        LuaDLL.lua_pushnumber(L, self.rotateLevel);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_rotateLevel(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The argument may be any Lua number; a fractional level such as 1.5 is kept as a
        // fraction, not rounded.
        self.rotateLevel = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_speedLevel(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // speedLevel is pushed as a number, not an integer, even though the name suggests discrete
        // levels.
        LuaDLL.lua_pushnumber(L, self.speedLevel);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_speedLevel(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Lua's string conversion skips surrounding spaces, so " 4 " stores 4f in speedLevel,
        // while "4x" cannot be converted and stores 0.
        self.speedLevel = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_CVControlRange(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // CVControlRange is pushed as a Lua number with no unit conversion; the value is whatever
        // C# last stored.
        LuaDLL.lua_pushnumber(L, self.CVControlRange);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_CVControlRange(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Stored without a lower bound, so 0 or a negative range reaches ECComponentPlayer
        // unchanged.
        self.CVControlRange = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_mapRect(IntPtr L)
    {
        // mapRect is static on ECComponentPlayer, so this getter never looks up a receiver and
        // ignores slot 1; every instance shares one rectangle. Its Lua form is produced by
        // LuaStatic.WriteRectToLua.
        LuaStatic.WriteRectToLua(L, ECComponentPlayer.mapRect);
		return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_mapRect(IntPtr L)
    {
		Rect v;
		// Unlike the instance setters, this one reads the rectangle from slot 1, so it must be
		// called with the rectangle as the first argument, for example through a dot call. The
		// colon form p:set_mapRect(r) would put p in slot 1 and leave r in slot 2, where it is
		// never read.
		v = LuaStatic.ReadRectFromLua(L, 1);
        ECComponentPlayer.mapRect = v;
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_speed(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // speed is read directly from the component; use speedLevel or attrSpeed to read the other
        // speed-related floats, which are separate fields.
        LuaDLL.lua_pushnumber(L, self.speed);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_speed(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The new speed is stored as given; with no argument it becomes 0, which Lua may not
        // intend when it calls the setter without a value.
        self.speed = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_currentRudder(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // currentRudder is reported as stored, with any sign convention left to the component.
        LuaDLL.lua_pushnumber(L, self.currentRudder);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_currentRudder(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // A value such as 0.25 is exactly representable and stored without rounding; 0.2 becomes
        // 0.2f, which reads back as 0.20000000298023224.
        self.currentRudder = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_attrGunRotateSpeed(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // attrGunRotateSpeed is read per instance; each ECComponentPlayer keeps its own value.
        LuaDLL.lua_pushnumber(L, self.attrGunRotateSpeed);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_attrGunRotateSpeed(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The gun rotation speed is overwritten as given; a string like "30" converts to 30f.
        self.attrGunRotateSpeed = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_attrTorpedoSpeed(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // attrTorpedoSpeed is pushed as a number even when it holds a whole value.
        LuaDLL.lua_pushnumber(L, self.attrTorpedoSpeed);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_attrTorpedoSpeed(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Nothing links attrTorpedoSpeed to the per-torpedo settings that SetTopedoInfo passes, so
        // updating one leaves the other as it was.
        self.attrTorpedoSpeed = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_attrTorpedoRotateSpeed(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // attrTorpedoRotateSpeed widens to double on the way out, like every float getter here.
        LuaDLL.lua_pushnumber(L, self.attrTorpedoRotateSpeed);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_attrTorpedoRotateSpeed(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // A missing argument stores 0, which for a rotation speed means Lua cannot leave the value
        // unchanged by omitting it.
        self.attrTorpedoRotateSpeed = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_attrTorpedoAngleOffset(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // attrTorpedoAngleOffset is pushed as stored; any unit for the angle is decided by the
        // component.
        LuaDLL.lua_pushnumber(L, self.attrTorpedoAngleOffset);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_attrTorpedoAngleOffset(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Negative offsets are kept as given; -15 from Lua becomes -15f.
        self.attrTorpedoAngleOffset = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_IsVisible(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // IsVisible reaches Lua as a true boolean, not as 0 or 1.
        LuaDLL.lua_pushboolean(L, self.IsVisible);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_IsVisible(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // A nil argument hides nothing by accident only if Lua passes false explicitly: omitting
        // it also stores false, so p:set_IsVisible() and p:set_IsVisible(false) act the same.
        self.IsVisible = LuaDLL.lua_toboolean(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_active(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // active is read on the component itself and is separate from any GameObject active state,
        // since this code reads only the component's member.
        LuaDLL.lua_pushboolean(L, self.active);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_active(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // p:set_active() with no value stores false, because the missing slot reads as nil.
        self.active = LuaDLL.lua_toboolean(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_sideAngle(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // sideAngle goes out as a Lua number.
        LuaDLL.lua_pushnumber(L, self.sideAngle);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_sideAngle(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Degrees or radians are not converted here; the number Lua passes is stored as a float as
        // it is.
        self.sideAngle = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_attrMaxSideAngleCoef(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // attrMaxSideAngleCoef is pushed as stored.
        LuaDLL.lua_pushnumber(L, self.attrMaxSideAngleCoef);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_attrMaxSideAngleCoef(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // A value of 0 from Lua is stored as 0f, exactly as a missing or non-numeric argument
        // would be, so the two cases cannot be told apart afterwards.
        self.attrMaxSideAngleCoef = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_changeGun(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // changeGun reads back whatever the last write stored, whether that write came from Lua or
        // from C#.
        LuaDLL.lua_pushboolean(L, self.changeGun);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_changeGun(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Passing the string "false" stores true, because any string is truthy in Lua.
        self.changeGun = LuaDLL.lua_toboolean(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_pitchAngle(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // pitchAngle is pushed as a Lua number.
        LuaDLL.lua_pushnumber(L, self.pitchAngle);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_pitchAngle(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The pitch is stored as a float with no clamp; 100 from Lua stays 100f.
        self.pitchAngle = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_guns(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		// Builds a fresh 1-based Lua array on every call, so edits to the returned table do not
		// reach self.guns; write changes back with set_guns. Each GunInfo goes through
		// addGameObject2Lua with the type name "GunInfo".
		int index = 0;
		LuaDLL.lua_newtable(L);
		// A null guns list makes foreach throw NullReferenceException; an empty list yields an
		// empty table.
		foreach(var item in self.guns)
		{
            LuaStatic.addGameObject2Lua(L, item, "GunInfo");
			index++;
			// Stack trace for the first gun: [table, gun] after the push, [table, gun, 1] after
			// the key, [table, 1, gun] after lua_insert moves the key under the value, and
			// lua_settable(-3) pops both, setting table[1] = gun and leaving [table] for the next
			// item.
			LuaDLL.lua_pushnumber(L, index);
			LuaDLL.lua_insert(L,-2);
			LuaDLL.lua_settable(L,-3);
		}
		
		return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_guns(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		// The field is replaced by a new list before any element is read, so code holding the
		// previous list keeps its old contents, and if a cast below throws, the field is left
		// holding only the elements read so far.
		self.guns = new List<ECComponentPlayer.GunInfo>();
		// lua_objlen gives the table's border length: 3 for {g1, g2, g3}, but a table with holes
		// may report any border, so pass a proper sequence.
		int len = LuaDLL.lua_objlen(L, 2);
		for(int index = 0; index < len; index++)
		{
			ECComponentPlayer.GunInfo v = new ECComponentPlayer.GunInfo();
			LuaDLL.lua_pushinteger(L, index + 1);
			// Relative index -2 is the table only while argument 2 is on top of the stack, that
			// is, when the call passes just the instance and the table. The pop below restores
			// that layout before the next pass.
			LuaDLL.lua_gettable(L, -2);
			// A nil element becomes a default GunInfo instead of being skipped, so a completed
			// list has exactly len entries. The GunInfo created just above is overwritten in both
			// branches.
			if (!LuaDLL.lua_isnil(L, -1))
			{
				// A non-nil element must map to a GunInfo; any other object makes the cast throw.
				v = (ECComponentPlayer.GunInfo)Funcs.GetObj(L, -1);
			}
			else
			{
				v = new ECComponentPlayer.GunInfo();
			}
			// Popping the fetched element keeps the table at -1 and the stack the same height on
			// every pass.
			LuaDLL.lua_pop(L, 1);
            self.guns.Add(v);
		}
		
		return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_torpedos(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		// Torpedoes are stored as GunInfo values too, and are pushed with the same "GunInfo" type
		// name and the same 1-based layout as get_guns.
		int index = 0;
		LuaDLL.lua_newtable(L);
		foreach(var item in self.torpedos)
		{
            LuaStatic.addGameObject2Lua(L, item, "GunInfo");
			index++;
			LuaDLL.lua_pushnumber(L, index);
			LuaDLL.lua_insert(L,-2);
			LuaDLL.lua_settable(L,-3);
		}
		
		return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_torpedos(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		// Follows the same element rules as set_guns: nil entries become default GunInfo values,
		// and the table must be the last argument so that -2 finds it.
		self.torpedos = new List<ECComponentPlayer.GunInfo>();
		int len = LuaDLL.lua_objlen(L, 2);
		for(int index = 0; index < len; index++)
		{
			ECComponentPlayer.GunInfo v = new ECComponentPlayer.GunInfo();
			LuaDLL.lua_pushinteger(L, index + 1);
			LuaDLL.lua_gettable(L, -2);
			if (!LuaDLL.lua_isnil(L, -1))
			{
				v = (ECComponentPlayer.GunInfo)Funcs.GetObj(L, -1);
			}
			else
			{
				v = new ECComponentPlayer.GunInfo();
			}
			LuaDLL.lua_pop(L, 1);
            self.torpedos.Add(v);
		}
		
		return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_secguns(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		// secguns are copied out the same way, as a fresh 1-based table of GunInfo wrappers that
		// does not track later changes to the list.
		int index = 0;
		LuaDLL.lua_newtable(L);
		foreach(var item in self.secguns)
		{
            LuaStatic.addGameObject2Lua(L, item, "GunInfo");
			index++;
			LuaDLL.lua_pushnumber(L, index);
			LuaDLL.lua_insert(L,-2);
			LuaDLL.lua_settable(L,-3);
		}
		
		return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_secguns(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		// Rebuilds secguns from the Lua array exactly as set_guns does, with the same
		// last-argument requirement and the same nil-to-default rule.
		self.secguns = new List<ECComponentPlayer.GunInfo>();
		int len = LuaDLL.lua_objlen(L, 2);
		for(int index = 0; index < len; index++)
		{
			ECComponentPlayer.GunInfo v = new ECComponentPlayer.GunInfo();
			LuaDLL.lua_pushinteger(L, index + 1);
			LuaDLL.lua_gettable(L, -2);
			if (!LuaDLL.lua_isnil(L, -1))
			{
				v = (ECComponentPlayer.GunInfo)Funcs.GetObj(L, -1);
			}
			else
			{
				v = new ECComponentPlayer.GunInfo();
			}
			LuaDLL.lua_pop(L, 1);
            self.secguns.Add(v);
		}
		
		return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_torpedosWork(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		int index = 0;
		LuaDLL.lua_newtable(L);
		foreach(var item in self.torpedosWork)
		{
			// Each flag goes into the array as a Lua boolean, so [true, false] arrives as {true,
			// false} with keys 1 and 2.
			LuaDLL.lua_pushboolean(L, item);
			index++;
			LuaDLL.lua_pushnumber(L, index);
			LuaDLL.lua_insert(L,-2);
			LuaDLL.lua_settable(L,-3);
		}
		
		return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_torpedosWork(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		// As with the GunInfo lists, the table must be the last argument so that relative index -2
		// reaches it.
		self.torpedosWork = new List<bool>();
		int len = LuaDLL.lua_objlen(L, 2);
		for(int index = 0; index < len; index++)
		{
			bool v = false;
			LuaDLL.lua_pushinteger(L, index + 1);
			LuaDLL.lua_gettable(L, -2);
			// Each element goes through lua_toboolean, so holes and false read as false and
			// everything else as true: {true, 0, false} becomes [true, true, false].
			v = LuaDLL.lua_toboolean(L, -1);
			LuaDLL.lua_pop(L, 1);
            self.torpedosWork.Add(v);
		}
		
		return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_bTorpedoMode(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // bTorpedoMode is returned as a Lua boolean.
        LuaDLL.lua_pushboolean(L, self.bTorpedoMode);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_bTorpedoMode(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Truthiness decides the mode: 1, 0 and "off" all switch torpedo mode on, and only false
        // or nil switch it off.
        self.bTorpedoMode = LuaDLL.lua_toboolean(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_gunsCount(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // gunsCount is a separate integer, not the length of guns; this wrapper computes nothing
        // from the list.
        LuaDLL.lua_pushinteger(L, self.gunsCount);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_gunsCount(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // set_guns leaves gunsCount unchanged, so Lua must keep the two in step itself if it
        // relies on both.
        self.gunsCount = (int)LuaDLL.lua_tointeger(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_CanBehitted(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // CanBehitted is returned as a Lua boolean.
        LuaDLL.lua_pushboolean(L, self.CanBehitted);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_CanBehitted(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Only false or nil clear the flag; any number, including 0, sets it.
        self.CanBehitted = LuaDLL.lua_toboolean(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_isHitted(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // isHitted is read independently of CanBehitted; neither accessor consults the other.
        LuaDLL.lua_pushboolean(L, self.isHitted);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_isHitted(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // isHitted is overwritten as given, with no check against CanBehitted.
        self.isHitted = LuaDLL.lua_toboolean(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_shipType(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // shipType goes out through lua_pushstring as the component's current string.
        LuaDLL.lua_pushstring(L, self.shipType);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_shipType(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // A number argument is turned into its string form by Lua, so 3 becomes "3".
        self.shipType = LuaDLL.lua_tostring(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_secgunsCount(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // secgunsCount is reported as stored, separately from the secguns list.
        LuaDLL.lua_pushinteger(L, self.secgunsCount);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_secgunsCount(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // set_secguns does not update this count, and this setter does not resize secguns.
        self.secgunsCount = (int)LuaDLL.lua_tointeger(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_minFireCooldown(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // minFireCooldown is pushed as a Lua number.
        LuaDLL.lua_pushnumber(L, self.minFireCooldown);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_minFireCooldown(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The cooldown is stored as a float; SetFireCooldownInfo on the same component takes no
        // arguments, so any inputs it needs must already be in fields such as this one.
        self.minFireCooldown = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_minFillAmount(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // minFillAmount is returned as stored.
        LuaDLL.lua_pushnumber(L, self.minFillAmount);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_minFillAmount(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The fill amount is not clamped to any range here; 1.5 from Lua stays 1.5f.
        self.minFillAmount = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_fireReadyUIMark(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // fireReadyUIMark is returned as a Lua boolean.
        LuaDLL.lua_pushboolean(L, self.fireReadyUIMark);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_fireReadyUIMark(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The mark follows Lua truthiness like every boolean setter here; omitting the value
        // clears it.
        self.fireReadyUIMark = LuaDLL.lua_toboolean(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_aimCameraTrans(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Same null handling as get_mTrans: a null or, for UnityEngine.Object types, destroyed
        // transform is handed to addGameObject2Lua as null, and a live one is passed with the type
        // name "Transform".
        if (self.aimCameraTrans == null)
        {

            LuaStatic.addGameObject2Lua(L, null, string.Empty);

        }
        else
        {

            LuaStatic.addGameObject2Lua(L, self.aimCameraTrans, "Transform");
        }
		return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_aimCameraTrans(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // nil clears the camera transform; any other value must map to a Transform or the cast
        // throws.
        if (!LuaDLL.lua_isnil(L, 2))
        {
            self.aimCameraTrans= (UnityEngine.Transform)Funcs.GetObj(L, 2);
        }
        else
        {
            self.aimCameraTrans= null;
        }
 		return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_distmax(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // distmax is pushed as a Lua number.
        LuaDLL.lua_pushnumber(L, self.distmax);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_distmax(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The distance is stored with no lower or upper bound.
        self.distmax = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_delayUnReady(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		int index = 0;
		LuaDLL.lua_newtable(L);
		foreach(var item in self.delayUnReady)
		{
			// Integers are pushed with lua_pushinteger and keyed from 1, so a C# list [3, 0, 8]
			// arrives as {3, 0, 8}.
			LuaDLL.lua_pushinteger(L, item);
			index++;
			LuaDLL.lua_pushnumber(L, index);
			LuaDLL.lua_insert(L,-2);
			LuaDLL.lua_settable(L,-3);
		}
		
		return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_delayUnReady(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		// Same layout rule as the other list setters: the table must be the last argument so that
		// -2 finds it after each key is pushed.
		self.delayUnReady = new List<int>();
		int len = LuaDLL.lua_objlen(L, 2);
		for(int index = 0; index < len; index++)
		{
			int v = 0;
			LuaDLL.lua_pushinteger(L, index + 1);
			LuaDLL.lua_gettable(L, -2);
			// Numeric strings convert and anything else reads as 0, so {5, "7", "x"} becomes [5,
			// 7, 0].
			v = LuaDLL.lua_tointeger(L, -1);
			LuaDLL.lua_pop(L, 1);
            self.delayUnReady.Add(v);
		}
		
		return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_turrentCount(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // turrentCount goes out as a Lua integer.
        LuaDLL.lua_pushinteger(L, self.turrentCount);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_turrentCount(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The count is stored as read and does not resize any turret, gun or torpedo list in this
        // wrapper.
        self.turrentCount = (int)LuaDLL.lua_tointeger(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_optInterval(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // optInterval is returned as a Lua boolean.
        LuaDLL.lua_pushboolean(L, self.optInterval);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_optInterval(IntPtr L)
    {
        ECComponentPlayer self= Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Only false or nil turn optInterval off; 0 turns it on.
        self.optInterval = LuaDLL.lua_toboolean(L, 2);
        return 0;
    }


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int GetRotate(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Calls through to the component and pushes its float result as a single Lua number.
        float ret = self.GetRotate();
        LuaDLL.lua_pushnumber(L, ret);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int SetGunSecDirection(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		// Arguments start at slot 2 because slot 1 holds the instance: p:SetGunSecDirection(3, 45)
		// passes i = 3 and degree = 45f. Omitting degree passes 0, so the wrapper cannot tell a
		// missing angle from an angle of zero.
		int i = 0;
		i = (int)LuaDLL.lua_tointeger(L, 2);
		float degree = 0;
		degree = (float)LuaDLL.lua_tonumber(L, 3);
        self.SetGunSecDirection(i, (float)degree);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int SetGunDirection(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		int i = 0;
		i = (int)LuaDLL.lua_tointeger(L, 2);
		float degree = 0;
		degree = (float)LuaDLL.lua_tonumber(L, 3);
        // The index is handed over unchanged. Whether it counts from 0 or 1 is up to
        // ECComponentPlayer, while the list getters above number their Lua arrays from 1.
        self.SetGunDirection(i, (float)degree);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int SetTorpedoDirection(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		int i = 0;
		i = (int)LuaDLL.lua_tointeger(L, 2);
		float degree = 0;
		degree = (float)LuaDLL.lua_tonumber(L, 3);
        // Reads a torpedo index and an angle in the same slots as SetGunDirection and returns
        // nothing to Lua.
        self.SetTorpedoDirection(i, (float)degree);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int SetGunCd(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		int i = 0;
		i = (int)LuaDLL.lua_tointeger(L, 2);
		float cd = 0;
		cd = (float)LuaDLL.lua_tonumber(L, 3);
        // cd is read as a float, so a string such as "1.5" also works; i must be a whole number to
        // select a gun.
        self.SetGunCd(i, (float)cd);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int SetTorpedoCd(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		int i = 0;
		i = (int)LuaDLL.lua_tointeger(L, 2);
		float cd = 0;
		cd = (float)LuaDLL.lua_tonumber(L, 3);
        // Same slot layout as SetGunCd: index in slot 2, cooldown in slot 3.
        self.SetTorpedoCd(i, (float)cd);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int AddRangeFinder(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		int id = 0;
		id = (int)LuaDLL.lua_tointeger(L, 2);
		string name = null;
		// name comes from lua_tostring, so a numeric name like 7 arrives as "7"; the id in slot 2
		// is read as an int.
		name = LuaDLL.lua_tostring(L, 3);
        self.AddRangeFinder(id, name);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int SetGunInfo(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		// The eight values are read strictly by position, from slot 2 to slot 9: p:SetGunInfo(i,
		// xrange, yrangeup, yrangedown, minrange, maxRange, scatter, loadTime). Each omitted
		// trailing argument passes 0; for example, leaving out loadTime gives 0f.
		int i = 0;
		i = (int)LuaDLL.lua_tointeger(L, 2);
		float _xrange = 0;
		_xrange = (float)LuaDLL.lua_tonumber(L, 3);
		float _yrangeup = 0;
		_yrangeup = (float)LuaDLL.lua_tonumber(L, 4);
		float _yrangedown = 0;
		_yrangedown = (float)LuaDLL.lua_tonumber(L, 5);
		float _minrange = 0;
		_minrange = (float)LuaDLL.lua_tonumber(L, 6);
		float _maxRange = 0;
		_maxRange = (float)LuaDLL.lua_tonumber(L, 7);
		float _scatter = 0;
		_scatter = (float)LuaDLL.lua_tonumber(L, 8);
		float _loadTime = 0;
		_loadTime = (float)LuaDLL.lua_tonumber(L, 9);
        self.SetGunInfo(i, (float)_xrange, (float)_yrangeup, (float)_yrangedown, (float)_minrange, (float)_maxRange, (float)_scatter, (float)_loadTime);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int SetTopedoInfo(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		// Positions run from slot 2 to slot 6: index, range, bullet count, bullet interval, load
		// time.
		int i = 0;
		i = (int)LuaDLL.lua_tointeger(L, 2);
		float _xrange = 0;
		_xrange = (float)LuaDLL.lua_tonumber(L, 3);
		int _bulletnum = 0;
		// _bulletnum is the only value here besides i that is read as an integer, so Lua 2 and 2.0
		// both pass 2.
		_bulletnum = (int)LuaDLL.lua_tointeger(L, 4);
		float _bulletInterval = 0;
		_bulletInterval = (float)LuaDLL.lua_tonumber(L, 5);
		float _loadTime = 0;
		_loadTime = (float)LuaDLL.lua_tonumber(L, 6);
        self.SetTopedoInfo(i, (float)_xrange, _bulletnum, (float)_bulletInterval, (float)_loadTime);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int SetTurrentRootLocalPos(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		int i = 0;
		i = (int)LuaDLL.lua_tointeger(L, 2);
		Vector3 _tportpos = new Vector3();
		// The Vector3 built on the previous line is replaced by whatever
		// LuaStatic.ReadVector3FromLua decodes from slot 3; the Lua form it expects is defined in
		// that function.
		_tportpos = LuaStatic.ReadVector3FromLua(L, 3);
        self.SetTurrentRootLocalPos(i, (Vector3)_tportpos);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int FireIndexReady(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The single int the component returns goes back to Lua as an integer.
        int ret = self.FireIndexReady();
		LuaDLL.lua_pushinteger(L, ret);
		return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int ServerNotifyFire(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		// index in slot 2 is an int and yrange in slot 3 a float; p:ServerNotifyFire(1, 12.5)
		// passes 1 and 12.5f.
		int index = 0;
		index = (int)LuaDLL.lua_tointeger(L, 2);
		float yrange = 0;
		yrange = (float)LuaDLL.lua_tonumber(L, 3);
        self.ServerNotifyFire(index, (float)yrange);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int FireIndexReadyAll(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The returned list is copied into a new 1-based Lua array, so [4, 7] arrives as {4, 7}
        // with keys 1 and 2. A null result makes foreach throw; an empty one gives an empty table.
        List<int> ret = self.FireIndexReadyAll();
		int index = 0;
		LuaDLL.lua_newtable(L);
		foreach(var item in ret)
		{
			LuaDLL.lua_pushinteger(L, item);
			index++;
			LuaDLL.lua_pushnumber(L, index);
			LuaDLL.lua_insert(L,-2);
			LuaDLL.lua_settable(L,-3);
		}
		
		return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int FireTorpedoIndexReady(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Returns one integer, the torpedo counterpart of FireIndexReady.
        int ret = self.FireTorpedoIndexReady();
		LuaDLL.lua_pushinteger(L, ret);
		return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int FireTorpedoReadyAll(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Converted exactly like FireIndexReadyAll: the list becomes a fresh 1-based array of
        // integers.
        List<int> ret = self.FireTorpedoReadyAll();
		int index = 0;
		LuaDLL.lua_newtable(L);
		foreach(var item in ret)
		{
			LuaDLL.lua_pushinteger(L, item);
			index++;
			LuaDLL.lua_pushnumber(L, index);
			LuaDLL.lua_insert(L,-2);
			LuaDLL.lua_settable(L,-3);
		}
		
		return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int ServerNotifyFireTorpedo(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		// Only an index is read; any further arguments are ignored.
		int index = 0;
		index = (int)LuaDLL.lua_tointeger(L, 2);
        self.ServerNotifyFireTorpedo(index);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int SetServerInfo(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		// Five floats are read from slots 2 to 6 in the order newSpeed, newUpDown, newLeftRight,
		// newSpeedandDd, d, and each missing one reads as 0.
		float newSpeed = 0;
		newSpeed = (float)LuaDLL.lua_tonumber(L, 2);
		float newUpDown = 0;
		newUpDown = (float)LuaDLL.lua_tonumber(L, 3);
		float newLeftRight = 0;
		newLeftRight = (float)LuaDLL.lua_tonumber(L, 4);
		float newSpeedandDd = 0;
		newSpeedandDd = (float)LuaDLL.lua_tonumber(L, 5);
		float d = 0;
		d = (float)LuaDLL.lua_tonumber(L, 6);
        self.SetServerInfo((float)newSpeed, (float)newUpDown, (float)newLeftRight, (float)newSpeedandDd, (float)d);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int SetServerInfoReset(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		// Takes the same first five values as SetServerInfo in the same slots, plus _antiMove in
		// slot 7.
		float newSpeed = 0;
		newSpeed = (float)LuaDLL.lua_tonumber(L, 2);
		float newUpDown = 0;
		newUpDown = (float)LuaDLL.lua_tonumber(L, 3);
		float newLeftRight = 0;
		newLeftRight = (float)LuaDLL.lua_tonumber(L, 4);
		float newSpeedandDd = 0;
		newSpeedandDd = (float)LuaDLL.lua_tonumber(L, 5);
		float d = 0;
		d = (float)LuaDLL.lua_tonumber(L, 6);
		float _antiMove = 0;
		_antiMove = (float)LuaDLL.lua_tonumber(L, 7);
        self.SetServerInfoReset((float)newSpeed, (float)newUpDown, (float)newLeftRight, (float)newSpeedandDd, (float)d, (float)_antiMove);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int SetSubInfo(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		int deepindex = 0;
		deepindex = (int)LuaDLL.lua_tointeger(L, 2);
		int bSub = 0;
		// bSub is read as an integer, not a boolean, so Lua must pass a number: true reads as 0
		// because lua_tointeger cannot convert a boolean.
		bSub = (int)LuaDLL.lua_tointeger(L, 3);
		float vol = 0;
		vol = (float)LuaDLL.lua_tonumber(L, 4);
        self.SetSubInfo(deepindex, (int)bSub, (float)vol);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int SetSubTarget(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		int simpleTargetId = 0;
		simpleTargetId = (int)LuaDLL.lua_tointeger(L, 2);
		// Slot 3 accepts nil to pass no target. Any other value is cast to ECComponentPlayer and
		// throws if it maps to another type.
		ECComponentPlayer target = null;
		if (!LuaDLL.lua_isnil(L, 3))
		{
			target = (ECComponentPlayer)Funcs.GetObj(L, 3);
		}
		else
		{
			target = null;
		}
		
		// vol in slot 4 is read whether or not a target was given.
		float vol = 0;
		vol = (float)LuaDLL.lua_tonumber(L, 4);
        self.SetSubTarget((int)simpleTargetId, (ECComponentPlayer)target, (float)vol);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int setGunState(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		int index = 0;
		index = (int)LuaDLL.lua_tointeger(L, 2);
		// stop follows Lua truthiness, so p:setGunState(2, 0) passes true.
		bool stop = false;
		stop = LuaDLL.lua_toboolean(L, 3);
        self.setGunState(index, (bool)stop);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int setSecGunState(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		int index = 0;
		index = (int)LuaDLL.lua_tointeger(L, 2);
		// Same slot layout and truthiness rule as setGunState, applied to secondary guns.
		bool stop = false;
		stop = LuaDLL.lua_toboolean(L, 3);
        self.setSecGunState(index, (bool)stop);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int setTorpedoState(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		int index = 0;
		index = (int)LuaDLL.lua_tointeger(L, 2);
		// Same layout again for torpedoes; omitting the flag passes false.
		bool stop = false;
		stop = LuaDLL.lua_toboolean(L, 3);
        self.setTorpedoState(index, (bool)stop);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int SetSecGunInfo(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		// Reads the same eight positional values as SetGunInfo and forwards them to SetSecGunInfo
		// instead.
		int i = 0;
		i = (int)LuaDLL.lua_tointeger(L, 2);
		float _xrange = 0;
		_xrange = (float)LuaDLL.lua_tonumber(L, 3);
		float _yrangeup = 0;
		_yrangeup = (float)LuaDLL.lua_tonumber(L, 4);
		float _yrangedown = 0;
		_yrangedown = (float)LuaDLL.lua_tonumber(L, 5);
		float _minrange = 0;
		_minrange = (float)LuaDLL.lua_tonumber(L, 6);
		float _maxRange = 0;
		_maxRange = (float)LuaDLL.lua_tonumber(L, 7);
		float _scatter = 0;
		_scatter = (float)LuaDLL.lua_tonumber(L, 8);
		float _loadTime = 0;
		_loadTime = (float)LuaDLL.lua_tonumber(L, 9);
        self.SetSecGunInfo(i, (float)_xrange, (float)_yrangeup, (float)_yrangedown, (float)_minrange, (float)_maxRange, (float)_scatter, (float)_loadTime);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int SetsecTurrentRootLocalPos(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		// Index in slot 2, position vector in slot 3 decoded by ReadVector3FromLua, as in
		// SetTurrentRootLocalPos.
		int i = 0;
		i = (int)LuaDLL.lua_tointeger(L, 2);
		Vector3 _tportpos = new Vector3();
		_tportpos = LuaStatic.ReadVector3FromLua(L, 3);
        self.SetsecTurrentRootLocalPos(i, (Vector3)_tportpos);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int SetTorpedoRootLocalPos(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		// The torpedo counterpart of the two turret-position callbacks, with the same slots.
		int i = 0;
		i = (int)LuaDLL.lua_tointeger(L, 2);
		Vector3 _tportpos = new Vector3();
		_tportpos = LuaStatic.ReadVector3FromLua(L, 3);
        self.SetTorpedoRootLocalPos(i, (Vector3)_tportpos);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int TorpedoRefill(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
		// Only the torpedo index in slot 2 is read; 0 is passed when it is missing.
		int index = 0;
		index = (int)LuaDLL.lua_tointeger(L, 2);
        self.TorpedoRefill(index);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int SetFireCooldownInfo(IntPtr L)
    {
        ECComponentPlayer self = Funcs.GetObj(L, 1) as ECComponentPlayer;
        if (self == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Takes no arguments beyond the instance; anything else passed is ignored.
        self.SetFireCooldownInfo();
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_isnil(IntPtr L)
    {
        // Unlike the other callbacks, this one skips Funcs.GetObj and uses the raw userdata
        // address from slot 1 as the key into objs, so a Lua value with no registered entry
        // reports true.
        IntPtr self = LuaDLL.lua_touserdata(L, 1);
        ECComponentPlayer cs_self = null;
        object v = null;
        if (LuaECComponentPlayer.objs.TryGetValue(self.ToInt64(), out v))
        {
            // The cast to ECComponentPlayer comes before the comparison, so any == operator
            // defined on that type decides nullness. If the type derives from UnityEngine.Object,
            // a destroyed component therefore reports true even while its entry remains in objs.
            cs_self = (ECComponentPlayer)v;
            LuaDLL.lua_pushboolean(L, cs_self == null);
        }
        else
        {
            // An address missing from objs is reported as nil too, so Lua cannot tell an
            // unregistered userdata from a destroyed component.
            LuaDLL.lua_pushboolean(L, true);
        }

        return 1;
    }


	
    /// <summary>
    /// Builds the method table and leaves the stack as it found it. Step by step: lua_newtable adds
    /// 1, each push/setfield pair adds 0, pushvalue with setglobal adds 0, the second lua_newtable
    /// adds 1, its pushvalue/setfield pair adds 0, setglobal removes 1, and the final pop removes
    /// 1.
    /// </summary>
    public static void Register(IntPtr L)
    {
        LuaDLL.lua_newtable(L);

        // Each pair pushes a callback and stores it in the table at -2 under its Lua name, popping
        // the function. Lua scripts call the string key, not the C# method name, so renaming a key
        // breaks callers even if the method keeps its name.
        LuaDLL.lua_pushstdcallcfunction(L, get_camEulerAngleY);
        LuaDLL.lua_setfield(L, -2, "get_camEulerAngleY");

        LuaDLL.lua_pushstdcallcfunction(L, set_camEulerAngleY);
        LuaDLL.lua_setfield(L, -2, "set_camEulerAngleY");

        LuaDLL.lua_pushstdcallcfunction(L, get_UIAimMode);
        LuaDLL.lua_setfield(L, -2, "get_UIAimMode");

        LuaDLL.lua_pushstdcallcfunction(L, set_UIAimMode);
        LuaDLL.lua_setfield(L, -2, "set_UIAimMode");

        LuaDLL.lua_pushstdcallcfunction(L, get_mTrans);
        LuaDLL.lua_setfield(L, -2, "get_mTrans");

        LuaDLL.lua_pushstdcallcfunction(L, set_mTrans);
        LuaDLL.lua_setfield(L, -2, "set_mTrans");

        LuaDLL.lua_pushstdcallcfunction(L, get_id);
        LuaDLL.lua_setfield(L, -2, "get_id");

        LuaDLL.lua_pushstdcallcfunction(L, set_id);
        LuaDLL.lua_setfield(L, -2, "set_id");

        LuaDLL.lua_pushstdcallcfunction(L, get_tid);
        LuaDLL.lua_setfield(L, -2, "get_tid");

        LuaDLL.lua_pushstdcallcfunction(L, set_tid);
        LuaDLL.lua_setfield(L, -2, "set_tid");

        LuaDLL.lua_pushstdcallcfunction(L, get_SecGunsStart);
        LuaDLL.lua_setfield(L, -2, "get_SecGunsStart");

        LuaDLL.lua_pushstdcallcfunction(L, set_SecGunsStart);
        LuaDLL.lua_setfield(L, -2, "set_SecGunsStart");

        LuaDLL.lua_pushstdcallcfunction(L, get_attrSpeed);
        LuaDLL.lua_setfield(L, -2, "get_attrSpeed");

        LuaDLL.lua_pushstdcallcfunction(L, set_attrSpeed);
        LuaDLL.lua_setfield(L, -2, "set_attrSpeed");

        LuaDLL.lua_pushstdcallcfunction(L, get_attrD0);
        LuaDLL.lua_setfield(L, -2, "get_attrD0");

        LuaDLL.lua_pushstdcallcfunction(L, set_attrD0);
        LuaDLL.lua_setfield(L, -2, "set_attrD0");

        LuaDLL.lua_pushstdcallcfunction(L, get_attrWidth);
        LuaDLL.lua_setfield(L, -2, "get_attrWidth");

        LuaDLL.lua_pushstdcallcfunction(L, set_attrWidth);
        LuaDLL.lua_setfield(L, -2, "set_attrWidth");

        LuaDLL.lua_pushstdcallcfunction(L, get_attrRudderAcce);
        LuaDLL.lua_setfield(L, -2, "get_attrRudderAcce");

        LuaDLL.lua_pushstdcallcfunction(L, set_attrRudderAcce);
        LuaDLL.lua_setfield(L, -2, "set_attrRudderAcce");

        LuaDLL.lua_pushstdcallcfunction(L, get_attrAcce);
        LuaDLL.lua_setfield(L, -2, "get_attrAcce");

        LuaDLL.lua_pushstdcallcfunction(L, set_attrAcce);
        LuaDLL.lua_setfield(L, -2, "set_attrAcce");

        LuaDLL.lua_pushstdcallcfunction(L, get_attrAcceToFullSpeed);
        LuaDLL.lua_setfield(L, -2, "get_attrAcceToFullSpeed");

        LuaDLL.lua_pushstdcallcfunction(L, set_attrAcceToFullSpeed);
        LuaDLL.lua_setfield(L, -2, "set_attrAcceToFullSpeed");

        LuaDLL.lua_pushstdcallcfunction(L, get_attrRotationSpeedLostCoef);
        LuaDLL.lua_setfield(L, -2, "get_attrRotationSpeedLostCoef");

        LuaDLL.lua_pushstdcallcfunction(L, set_attrRotationSpeedLostCoef);
        LuaDLL.lua_setfield(L, -2, "set_attrRotationSpeedLostCoef");

        LuaDLL.lua_pushstdcallcfunction(L, get_antiMoveCoef);
        LuaDLL.lua_setfield(L, -2, "get_antiMoveCoef");

        LuaDLL.lua_pushstdcallcfunction(L, set_antiMoveCoef);
        LuaDLL.lua_setfield(L, -2, "set_antiMoveCoef");

        LuaDLL.lua_pushstdcallcfunction(L, get_rotateLevel);
        LuaDLL.lua_setfield(L, -2, "get_rotateLevel");

        LuaDLL.lua_pushstdcallcfunction(L, set_rotateLevel);
        LuaDLL.lua_setfield(L, -2, "set_rotateLevel");

        LuaDLL.lua_pushstdcallcfunction(L, get_speedLevel);
        LuaDLL.lua_setfield(L, -2, "get_speedLevel");

        LuaDLL.lua_pushstdcallcfunction(L, set_speedLevel);
        LuaDLL.lua_setfield(L, -2, "set_speedLevel");

        LuaDLL.lua_pushstdcallcfunction(L, get_CVControlRange);
        LuaDLL.lua_setfield(L, -2, "get_CVControlRange");

        LuaDLL.lua_pushstdcallcfunction(L, set_CVControlRange);
        LuaDLL.lua_setfield(L, -2, "set_CVControlRange");

        // The mapRect pair is registered in the same table as the instance accessors, although
        // both ignore any instance passed to them.
        LuaDLL.lua_pushstdcallcfunction(L, get_mapRect);
        LuaDLL.lua_setfield(L, -2, "get_mapRect");

        LuaDLL.lua_pushstdcallcfunction(L, set_mapRect);
        LuaDLL.lua_setfield(L, -2, "set_mapRect");

        LuaDLL.lua_pushstdcallcfunction(L, get_speed);
        LuaDLL.lua_setfield(L, -2, "get_speed");

        LuaDLL.lua_pushstdcallcfunction(L, set_speed);
        LuaDLL.lua_setfield(L, -2, "set_speed");

        LuaDLL.lua_pushstdcallcfunction(L, get_currentRudder);
        LuaDLL.lua_setfield(L, -2, "get_currentRudder");

        LuaDLL.lua_pushstdcallcfunction(L, set_currentRudder);
        LuaDLL.lua_setfield(L, -2, "set_currentRudder");

        LuaDLL.lua_pushstdcallcfunction(L, get_attrGunRotateSpeed);
        LuaDLL.lua_setfield(L, -2, "get_attrGunRotateSpeed");

        LuaDLL.lua_pushstdcallcfunction(L, set_attrGunRotateSpeed);
        LuaDLL.lua_setfield(L, -2, "set_attrGunRotateSpeed");

        LuaDLL.lua_pushstdcallcfunction(L, get_attrTorpedoSpeed);
        LuaDLL.lua_setfield(L, -2, "get_attrTorpedoSpeed");

        LuaDLL.lua_pushstdcallcfunction(L, set_attrTorpedoSpeed);
        LuaDLL.lua_setfield(L, -2, "set_attrTorpedoSpeed");

        LuaDLL.lua_pushstdcallcfunction(L, get_attrTorpedoRotateSpeed);
        LuaDLL.lua_setfield(L, -2, "get_attrTorpedoRotateSpeed");

        LuaDLL.lua_pushstdcallcfunction(L, set_attrTorpedoRotateSpeed);
        LuaDLL.lua_setfield(L, -2, "set_attrTorpedoRotateSpeed");

        LuaDLL.lua_pushstdcallcfunction(L, get_attrTorpedoAngleOffset);
        LuaDLL.lua_setfield(L, -2, "get_attrTorpedoAngleOffset");

        LuaDLL.lua_pushstdcallcfunction(L, set_attrTorpedoAngleOffset);
        LuaDLL.lua_setfield(L, -2, "set_attrTorpedoAngleOffset");


        LuaDLL.lua_pushstdcallcfunction(L, get_IsVisible);
        LuaDLL.lua_setfield(L, -2, "get_IsVisible");

        LuaDLL.lua_pushstdcallcfunction(L, set_IsVisible);
        LuaDLL.lua_setfield(L, -2, "set_IsVisible");

        LuaDLL.lua_pushstdcallcfunction(L, get_active);
        LuaDLL.lua_setfield(L, -2, "get_active");

        LuaDLL.lua_pushstdcallcfunction(L, set_active);
        LuaDLL.lua_setfield(L, -2, "set_active");

        LuaDLL.lua_pushstdcallcfunction(L, get_sideAngle);
        LuaDLL.lua_setfield(L, -2, "get_sideAngle");

        LuaDLL.lua_pushstdcallcfunction(L, set_sideAngle);
        LuaDLL.lua_setfield(L, -2, "set_sideAngle");

        LuaDLL.lua_pushstdcallcfunction(L, get_attrMaxSideAngleCoef);
        LuaDLL.lua_setfield(L, -2, "get_attrMaxSideAngleCoef");

        LuaDLL.lua_pushstdcallcfunction(L, set_attrMaxSideAngleCoef);
        LuaDLL.lua_setfield(L, -2, "set_attrMaxSideAngleCoef");

        LuaDLL.lua_pushstdcallcfunction(L, get_changeGun);
        LuaDLL.lua_setfield(L, -2, "get_changeGun");

        LuaDLL.lua_pushstdcallcfunction(L, set_changeGun);
        LuaDLL.lua_setfield(L, -2, "set_changeGun");

        LuaDLL.lua_pushstdcallcfunction(L, get_pitchAngle);
        LuaDLL.lua_setfield(L, -2, "get_pitchAngle");

        LuaDLL.lua_pushstdcallcfunction(L, set_pitchAngle);
        LuaDLL.lua_setfield(L, -2, "set_pitchAngle");

        LuaDLL.lua_pushstdcallcfunction(L, get_guns);
        LuaDLL.lua_setfield(L, -2, "get_guns");

        LuaDLL.lua_pushstdcallcfunction(L, set_guns);
        LuaDLL.lua_setfield(L, -2, "set_guns");

        LuaDLL.lua_pushstdcallcfunction(L, get_torpedos);
        LuaDLL.lua_setfield(L, -2, "get_torpedos");

        LuaDLL.lua_pushstdcallcfunction(L, set_torpedos);
        LuaDLL.lua_setfield(L, -2, "set_torpedos");

        LuaDLL.lua_pushstdcallcfunction(L, get_secguns);
        LuaDLL.lua_setfield(L, -2, "get_secguns");

        LuaDLL.lua_pushstdcallcfunction(L, set_secguns);
        LuaDLL.lua_setfield(L, -2, "set_secguns");

        LuaDLL.lua_pushstdcallcfunction(L, get_torpedosWork);
        LuaDLL.lua_setfield(L, -2, "get_torpedosWork");

        LuaDLL.lua_pushstdcallcfunction(L, set_torpedosWork);
        LuaDLL.lua_setfield(L, -2, "set_torpedosWork");

        LuaDLL.lua_pushstdcallcfunction(L, get_bTorpedoMode);
        LuaDLL.lua_setfield(L, -2, "get_bTorpedoMode");

        LuaDLL.lua_pushstdcallcfunction(L, set_bTorpedoMode);
        LuaDLL.lua_setfield(L, -2, "set_bTorpedoMode");

        LuaDLL.lua_pushstdcallcfunction(L, get_gunsCount);
        LuaDLL.lua_setfield(L, -2, "get_gunsCount");

        LuaDLL.lua_pushstdcallcfunction(L, set_gunsCount);
        LuaDLL.lua_setfield(L, -2, "set_gunsCount");

        LuaDLL.lua_pushstdcallcfunction(L, get_CanBehitted);
        LuaDLL.lua_setfield(L, -2, "get_CanBehitted");

        LuaDLL.lua_pushstdcallcfunction(L, set_CanBehitted);
        LuaDLL.lua_setfield(L, -2, "set_CanBehitted");

        LuaDLL.lua_pushstdcallcfunction(L, get_isHitted);
        LuaDLL.lua_setfield(L, -2, "get_isHitted");

        LuaDLL.lua_pushstdcallcfunction(L, set_isHitted);
        LuaDLL.lua_setfield(L, -2, "set_isHitted");

        LuaDLL.lua_pushstdcallcfunction(L, get_shipType);
        LuaDLL.lua_setfield(L, -2, "get_shipType");

        LuaDLL.lua_pushstdcallcfunction(L, set_shipType);
        LuaDLL.lua_setfield(L, -2, "set_shipType");

        LuaDLL.lua_pushstdcallcfunction(L, get_secgunsCount);
        LuaDLL.lua_setfield(L, -2, "get_secgunsCount");

        LuaDLL.lua_pushstdcallcfunction(L, set_secgunsCount);
        LuaDLL.lua_setfield(L, -2, "set_secgunsCount");

        LuaDLL.lua_pushstdcallcfunction(L, get_minFireCooldown);
        LuaDLL.lua_setfield(L, -2, "get_minFireCooldown");

        LuaDLL.lua_pushstdcallcfunction(L, set_minFireCooldown);
        LuaDLL.lua_setfield(L, -2, "set_minFireCooldown");

        LuaDLL.lua_pushstdcallcfunction(L, get_minFillAmount);
        LuaDLL.lua_setfield(L, -2, "get_minFillAmount");

        LuaDLL.lua_pushstdcallcfunction(L, set_minFillAmount);
        LuaDLL.lua_setfield(L, -2, "set_minFillAmount");

        LuaDLL.lua_pushstdcallcfunction(L, get_fireReadyUIMark);
        LuaDLL.lua_setfield(L, -2, "get_fireReadyUIMark");

        LuaDLL.lua_pushstdcallcfunction(L, set_fireReadyUIMark);
        LuaDLL.lua_setfield(L, -2, "set_fireReadyUIMark");

        LuaDLL.lua_pushstdcallcfunction(L, get_aimCameraTrans);
        LuaDLL.lua_setfield(L, -2, "get_aimCameraTrans");

        LuaDLL.lua_pushstdcallcfunction(L, set_aimCameraTrans);
        LuaDLL.lua_setfield(L, -2, "set_aimCameraTrans");

        LuaDLL.lua_pushstdcallcfunction(L, get_distmax);
        LuaDLL.lua_setfield(L, -2, "get_distmax");

        LuaDLL.lua_pushstdcallcfunction(L, set_distmax);
        LuaDLL.lua_setfield(L, -2, "set_distmax");

        LuaDLL.lua_pushstdcallcfunction(L, get_delayUnReady);
        LuaDLL.lua_setfield(L, -2, "get_delayUnReady");

        LuaDLL.lua_pushstdcallcfunction(L, set_delayUnReady);
        LuaDLL.lua_setfield(L, -2, "set_delayUnReady");

        LuaDLL.lua_pushstdcallcfunction(L, get_turrentCount);
        LuaDLL.lua_setfield(L, -2, "get_turrentCount");

        LuaDLL.lua_pushstdcallcfunction(L, set_turrentCount);
        LuaDLL.lua_setfield(L, -2, "set_turrentCount");

        LuaDLL.lua_pushstdcallcfunction(L, get_optInterval);
        LuaDLL.lua_setfield(L, -2, "get_optInterval");

        LuaDLL.lua_pushstdcallcfunction(L, set_optInterval);
        LuaDLL.lua_setfield(L, -2, "set_optInterval");
        // The method wrappers follow the field accessors, with keys spelled exactly as the C#
        // methods, including SetTopedoInfo and SetsecTurrentRootLocalPos.
        LuaDLL.lua_pushstdcallcfunction(L, GetRotate);
        LuaDLL.lua_setfield(L, -2, "GetRotate");
        LuaDLL.lua_pushstdcallcfunction(L, SetGunSecDirection);
        LuaDLL.lua_setfield(L, -2, "SetGunSecDirection");
        LuaDLL.lua_pushstdcallcfunction(L, SetGunDirection);
        LuaDLL.lua_setfield(L, -2, "SetGunDirection");
        LuaDLL.lua_pushstdcallcfunction(L, SetTorpedoDirection);
        LuaDLL.lua_setfield(L, -2, "SetTorpedoDirection");
        LuaDLL.lua_pushstdcallcfunction(L, SetGunCd);
        LuaDLL.lua_setfield(L, -2, "SetGunCd");
        LuaDLL.lua_pushstdcallcfunction(L, SetTorpedoCd);
        LuaDLL.lua_setfield(L, -2, "SetTorpedoCd");
        LuaDLL.lua_pushstdcallcfunction(L, AddRangeFinder);
        LuaDLL.lua_setfield(L, -2, "AddRangeFinder");
        LuaDLL.lua_pushstdcallcfunction(L, SetGunInfo);
        LuaDLL.lua_setfield(L, -2, "SetGunInfo");
        LuaDLL.lua_pushstdcallcfunction(L, SetTopedoInfo);
        LuaDLL.lua_setfield(L, -2, "SetTopedoInfo");
        LuaDLL.lua_pushstdcallcfunction(L, SetTurrentRootLocalPos);
        LuaDLL.lua_setfield(L, -2, "SetTurrentRootLocalPos");
        LuaDLL.lua_pushstdcallcfunction(L, FireIndexReady);
        LuaDLL.lua_setfield(L, -2, "FireIndexReady");
        LuaDLL.lua_pushstdcallcfunction(L, ServerNotifyFire);
        LuaDLL.lua_setfield(L, -2, "ServerNotifyFire");
        LuaDLL.lua_pushstdcallcfunction(L, FireIndexReadyAll);
        LuaDLL.lua_setfield(L, -2, "FireIndexReadyAll");
        LuaDLL.lua_pushstdcallcfunction(L, FireTorpedoIndexReady);
        LuaDLL.lua_setfield(L, -2, "FireTorpedoIndexReady");
        LuaDLL.lua_pushstdcallcfunction(L, FireTorpedoReadyAll);
        LuaDLL.lua_setfield(L, -2, "FireTorpedoReadyAll");
        LuaDLL.lua_pushstdcallcfunction(L, ServerNotifyFireTorpedo);
        LuaDLL.lua_setfield(L, -2, "ServerNotifyFireTorpedo");
        LuaDLL.lua_pushstdcallcfunction(L, SetServerInfo);
        LuaDLL.lua_setfield(L, -2, "SetServerInfo");
        LuaDLL.lua_pushstdcallcfunction(L, SetServerInfoReset);
        LuaDLL.lua_setfield(L, -2, "SetServerInfoReset");
        LuaDLL.lua_pushstdcallcfunction(L, SetSubInfo);
        LuaDLL.lua_setfield(L, -2, "SetSubInfo");
        LuaDLL.lua_pushstdcallcfunction(L, SetSubTarget);
        LuaDLL.lua_setfield(L, -2, "SetSubTarget");
        LuaDLL.lua_pushstdcallcfunction(L, setGunState);
        LuaDLL.lua_setfield(L, -2, "setGunState");
        LuaDLL.lua_pushstdcallcfunction(L, setSecGunState);
        LuaDLL.lua_setfield(L, -2, "setSecGunState");
        LuaDLL.lua_pushstdcallcfunction(L, setTorpedoState);
        LuaDLL.lua_setfield(L, -2, "setTorpedoState");
        LuaDLL.lua_pushstdcallcfunction(L, SetSecGunInfo);
        LuaDLL.lua_setfield(L, -2, "SetSecGunInfo");
        LuaDLL.lua_pushstdcallcfunction(L, SetsecTurrentRootLocalPos);
        LuaDLL.lua_setfield(L, -2, "SetsecTurrentRootLocalPos");
        LuaDLL.lua_pushstdcallcfunction(L, SetTorpedoRootLocalPos);
        LuaDLL.lua_setfield(L, -2, "SetTorpedoRootLocalPos");
        LuaDLL.lua_pushstdcallcfunction(L, TorpedoRefill);
        LuaDLL.lua_setfield(L, -2, "TorpedoRefill");
        LuaDLL.lua_pushstdcallcfunction(L, SetFireCooldownInfo);
        LuaDLL.lua_setfield(L, -2, "SetFireCooldownInfo");
        LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
        LuaDLL.lua_setfield(L, -2, "get_isnil");
        // unbind is served by LuaStatic.removeGameObjectFrameCache, a shared callback not defined
        // in this class.
        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
        LuaDLL.lua_setfield(L, -2, "unbind");
        // pushvalue duplicates the method table so that setglobal consumes the copy and the
        // original stays on the stack for the __index table below.
        LuaDLL.lua_pushvalue(L, -1);
        LuaDLL.lua_setglobal(L, "mtECComponentPlayer");

        // mtpECComponentPlayer is a separate table whose __index is the method table; when it is
        // used as a metatable, lookups of missing keys such as p.get_speed fall through to the
        // callbacks.
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushvalue(L, -2);
        LuaDLL.lua_setfield(L, -2, "__index");
        LuaDLL.lua_setglobal(L, "mtpECComponentPlayer");
		
        // Pops the method table, the last value Register left, so the stack returns to its
        // starting height.
        LuaDLL.lua_pop(L, 1);

    }

    /// <summary>
    /// Must run after Register, because it reads the global mtECComponentPlayer that Register sets.
    /// It also expects the globals mtpMonoBehaviour and createcstable to exist.
    /// </summary>
    public static void SetMtLink(IntPtr L)
    {

        LuaDLL.lua_getglobal(L, "mtECComponentPlayer");

        // Making mtpMonoBehaviour the method table's metatable chains lookups, so a name missing
        // from mtECComponentPlayer resolves through whatever __index mtpMonoBehaviour carries.
        LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
        LuaDLL.lua_setmetatable(L, -2);

        // The new table gets a name field and a __gc entry pointing at LuaStatic.GameObjectGC, and
        // becomes the global ECComponentPlayer below.
        LuaDLL.lua_newtable(L);     
        LuaDLL.lua_pushstring(L, "ECComponentPlayer");
        LuaDLL.lua_setfield(L, -2, "name");



        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
        LuaDLL.lua_setfield(L, -2, "__gc");

        LuaDLL.lua_newtable(L);
        LuaDLL.lua_getglobal(L, "createcstable");
        // With the stack at [methods, named, new, createcstable], index -4 shifts with each push:
        // the first pushvalue copies methods, the second copies named, and the third copies new.
        // The stack then ends as [methods, named, new, createcstable, methods, named, new].
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        // Calls createcstable(methods, named, new) with three arguments and no results, which
        // removes the function and its arguments and leaves [methods, named, new].
        LuaDLL.lua_pcall(L, 3,0,0);
        // setmetatable pops the new table and makes it the named table's metatable.
        LuaDLL.lua_setmetatable(L, -2);

        // setglobal pops the named table into the global ECComponentPlayer, and the final pop
        // removes the method table fetched at the start, which leaves the stack balanced.
        LuaDLL.lua_setglobal(L, "ECComponentPlayer");
        LuaDLL.lua_pop(L, 1);

    }

}
}
