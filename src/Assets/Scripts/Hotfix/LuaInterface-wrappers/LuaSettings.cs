/*
 * Exposes the fields of a UnityStandardAssets.CinematicEffects.Bloom.Settings value to Lua as C
 * callbacks named get_X and set_X, plus one static getter for defaultSettings. Each instance
 * callback reads the target object from Lua stack index 1 through Funcs.GetObj and, for setters,
 * the new value from index 2. It raises a Lua error when the target cannot be resolved to a
 * Settings. Register gathers every callback into one table and publishes it as the globals
 * mtSettings and mtpSettings. SetMtLink then reads mtSettings back to build the global Settings,
 * so it has to run after Register on the same Lua state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace LuaInterface
{
	/// <summary>
	/// Static-only binding class: it stores no per-call state, and each callback works purely on
	/// the Lua stack it is handed.
	/// </summary>
	public class LuaSettings
	{
        /// <summary>
        /// Assigned the same dictionary instance as LuaStatic.objs, so any entry added or removed
        /// through either name is seen through the other.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

	    /// <summary>
	    /// Static property getter: it takes no self argument, so unlike the instance accessors
	    /// below it reads nothing from the stack and has no null-target check.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int get_defaultSettings(IntPtr L)
	    {
	        // A null default is pushed with an empty type name rather than "Settings", so Lua
	        // receives the null case without the Settings type tag.
	        if (UnityStandardAssets.CinematicEffects.Bloom.Settings.defaultSettings == null)
	        {
	            LuaStatic.addGameObject2Lua(L, null, string.Empty);
	        }
	        else
	        {
	            // "Settings" is the same string SetMtLink stores as the name field and uses as the
	            // global name for this type.
	            LuaStatic.addGameObject2Lua(L, UnityStandardAssets.CinematicEffects.Bloom.Settings.defaultSettings, "Settings");
	        }
	        // Tells Lua the callback left exactly one result on the stack.
	        return 1;
	    }

	    /// <summary>
	    /// Getter pattern used by the accessors below: resolve self at index 1, raise a Lua error
	    /// if that fails, otherwise push the field and return the result count 1.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int get_enableColorCC(IntPtr L)
	    {
	        // The as-cast yields null both when index 1 maps to no object and when it maps to an
	        // object of some other type, so one check covers both cases.
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            // The traceback carrying "nullobj call" is produced before lua_error, so the
	            // reported error points at the Lua call site rather than failing later as a C#
	            // NullReferenceException inside a native callback.
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        // The C# bool becomes a Lua boolean, never a number.
	        LuaDLL.lua_pushboolean(L, obj.enableColorCC);        
	        return 1;
	    }

	    /// <summary>
	    /// Setter pattern used below: self at index 1, new value at index 2, nothing pushed back,
	    /// result count 0.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int set_enableColorCC(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        // Uses Lua truthiness: only nil and false give false, so passing 0 or an empty string
	        // from Lua sets the flag to true.
	        obj.enableColorCC = LuaDLL.lua_toboolean(L, 2);
	        // Zero results: a Lua caller of a setter gets nothing back.
	        return 0;
	    }

	    /// <summary>
	    /// Same shape as get_enableColorCC, reading enableBloom.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int get_enableBloom(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        LuaDLL.lua_pushboolean(L, obj.enableBloom);        
	        return 1;
	    }

	    /// <summary>
	    /// Same shape as set_enableColorCC; index 2 is read with Lua truthiness, so a missing
	    /// argument (nil) turns bloom off.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int set_enableBloom(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        obj.enableBloom = LuaDLL.lua_toboolean(L, 2);
	        return 0;
	    }

	    /// <summary>
	    /// Boolean getter for enableDistortion, following the getter pattern.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int get_enableDistortion(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        LuaDLL.lua_pushboolean(L, obj.enableDistortion);        
	        return 1;
	    }

	    /// <summary>
	    /// Boolean setter for enableDistortion; nil or false at index 2 disables it, any other
	    /// value enables it.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int set_enableDistortion(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        obj.enableDistortion = LuaDLL.lua_toboolean(L, 2);
	        return 0;
	    }

	    /// <summary>
	    /// Object-valued getter: the texture is wrapped via addGameObject2Lua instead of being
	    /// pushed as a plain value.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int get_distortionTex(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        // Texture2D is a UnityEngine.Object, so this comparison uses Unity's overloaded ==,
	        // which also treats a destroyed texture as null and takes the empty-type-name branch.
	        if (obj.distortionTex == null)
	        {
	            LuaStatic.addGameObject2Lua(L, null, string.Empty);
	        }
	        else
	        {
	            // Tags the wrapped value with the type name "Texture2D".
	            LuaStatic.addGameObject2Lua(L, obj.distortionTex, "Texture2D");
	        }
	        return 1;
	    }

	    /// <summary>
	    /// Object-valued setter: nil at index 2 clears the texture, anything else is resolved
	    /// through Funcs.GetObj.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int set_distortionTex(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        // Nil is tested first so that clearing does not depend on what Funcs.GetObj returns
	        // for a nil slot.
	        if (!LuaDLL.lua_isnil(L, 2))
	        {
	            // Explicit cast, not as: a resolved object that is not a Texture2D throws
	            // InvalidCastException, while a null result from GetObj simply assigns null.
	            obj.distortionTex = (UnityEngine.Texture2D)Funcs.GetObj(L, 2);
	        }
	        else
	        {
	            // Passing nil from Lua clears the reference.
	            obj.distortionTex = (UnityEngine.Texture2D)null;
	        }
	        return 0;
	    }

	    /// <summary>
	    /// Same wrapping rules as get_distortionTex, applied to lutTexture.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int get_lutTexture(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        // Unity's overloaded == applies here too, so a destroyed lookup texture is handed to
	        // Lua as null.
	        if (obj.lutTexture == null)
	        {
	            LuaStatic.addGameObject2Lua(L, null, string.Empty);
	        }
	        else
	        {
	            // Uses the same "Texture2D" tag as distortionTex.
	            LuaStatic.addGameObject2Lua(L, obj.lutTexture, "Texture2D");
	        }
	        return 1;
	    }

	    /// <summary>
	    /// Same nil-or-object rule as set_distortionTex, writing lutTexture.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int set_lutTexture(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        // A nil index 2 is handled before any object lookup.
	        if (!LuaDLL.lua_isnil(L, 2))
	        {
	            // A resolved object of another type makes this cast throw InvalidCastException.
	            obj.lutTexture = (UnityEngine.Texture2D)Funcs.GetObj(L, 2);
	        }
	        else
	        {
	            obj.lutTexture = (UnityEngine.Texture2D)null;
	        }
	        return 0;
	    }

	    /// <summary>
	    /// Numeric getter pattern: the single-precision field is widened to a Lua number, which is
	    /// exact, so no precision is lost on the way out.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int get_lutAmount(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        // Pushes the widened value as a Lua number.
	        LuaDLL.lua_pushnumber(L, obj.lutAmount);        
	        return 1;
	    }

	    /// <summary>
	    /// Numeric setter pattern shared by every float field below.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int set_lutAmount(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        // Narrowed to System.Single: a Lua 0.1 is stored as the nearest float, about
	        // 0.100000001, so reading it back does not compare equal to the Lua literal.
	        obj.lutAmount = (System.Single)LuaDLL.lua_tonumber(L, 2);
	        return 0;
	    }

	    /// <summary>
	    /// Numeric getter for sunRate.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int get_sunRate(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        // Float is widened exactly when pushed.
	        LuaDLL.lua_pushnumber(L, obj.sunRate);        
	        return 1;
	    }

	    /// <summary>
	    /// Numeric setter for sunRate.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int set_sunRate(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        // Lua converts a numeric string such as "2.5" to 2.5; a value it cannot convert,
	        // including nil, reads as 0, so the field is then set to 0 with no error.
	        obj.sunRate = (System.Single)LuaDLL.lua_tonumber(L, 2);
	        return 0;
	    }

	    /// <summary>
	    /// Numeric getter for sunIntensity.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int get_sunIntensity(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        LuaDLL.lua_pushnumber(L, obj.sunIntensity);        
	        return 1;
	    }

	    /// <summary>
	    /// Numeric setter for sunIntensity, with the same narrowing to single precision.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int set_sunIntensity(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        obj.sunIntensity = (System.Single)LuaDLL.lua_tonumber(L, 2);
	        return 0;
	    }

	    /// <summary>
	    /// Numeric getter for sunThresholdLinear.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int get_sunThresholdLinear(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        LuaDLL.lua_pushnumber(L, obj.sunThresholdLinear);        
	        return 1;
	    }

	    /// <summary>
	    /// Numeric setter for sunThresholdLinear; no range is enforced here, so negative or very
	    /// large values are stored as given, and values beyond float range become infinity.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int set_sunThresholdLinear(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        obj.sunThresholdLinear = (System.Single)LuaDLL.lua_tonumber(L, 2);
	        return 0;
	    }

	    /// <summary>
	    /// Numeric getter for sunSoftKnee.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int get_sunSoftKnee(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        LuaDLL.lua_pushnumber(L, obj.sunSoftKnee);        
	        return 1;
	    }

	    /// <summary>
	    /// Numeric setter for sunSoftKnee; a non-convertible argument writes 0.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int set_sunSoftKnee(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        obj.sunSoftKnee = (System.Single)LuaDLL.lua_tonumber(L, 2);
	        return 0;
	    }

	    /// <summary>
	    /// Numeric getter for sunRangeThresholdLow.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int get_sunRangeThresholdLow(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        LuaDLL.lua_pushnumber(L, obj.sunRangeThresholdLow);        
	        return 1;
	    }

	    /// <summary>
	    /// Numeric setter for sunRangeThresholdLow; the binding does not compare it against
	    /// sunRangeThresholdHi, so Lua can set low above high.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int set_sunRangeThresholdLow(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        obj.sunRangeThresholdLow = (System.Single)LuaDLL.lua_tonumber(L, 2);
	        return 0;
	    }

	    /// <summary>
	    /// Numeric getter for sunRangeThresholdHi.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int get_sunRangeThresholdHi(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        LuaDLL.lua_pushnumber(L, obj.sunRangeThresholdHi);        
	        return 1;
	    }

	    /// <summary>
	    /// Numeric setter for sunRangeThresholdHi, with no ordering check against the low bound.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int set_sunRangeThresholdHi(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        obj.sunRangeThresholdHi = (System.Single)LuaDLL.lua_tonumber(L, 2);
	        return 0;
	    }

	    /// <summary>
	    /// Numeric getter for bloomIntensity.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int get_bloomIntensity(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        LuaDLL.lua_pushnumber(L, obj.bloomIntensity);        
	        return 1;
	    }

	    /// <summary>
	    /// Numeric setter for bloomIntensity; the value is narrowed to float and stored without
	    /// clamping.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int set_bloomIntensity(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        obj.bloomIntensity = (System.Single)LuaDLL.lua_tonumber(L, 2);
	        return 0;
	    }

	    /// <summary>
	    /// Numeric getter for bloomThresholdLinear.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int get_bloomThresholdLinear(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        LuaDLL.lua_pushnumber(L, obj.bloomThresholdLinear);        
	        return 1;
	    }

	    /// <summary>
	    /// Numeric setter for bloomThresholdLinear.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int set_bloomThresholdLinear(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        obj.bloomThresholdLinear = (System.Single)LuaDLL.lua_tonumber(L, 2);
	        return 0;
	    }

	    /// <summary>
	    /// Numeric getter for bloomSoftKnee.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int get_bloomSoftKnee(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        LuaDLL.lua_pushnumber(L, obj.bloomSoftKnee);        
	        return 1;
	    }

	    /// <summary>
	    /// Numeric setter for bloomSoftKnee.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int set_bloomSoftKnee(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        obj.bloomSoftKnee = (System.Single)LuaDLL.lua_tonumber(L, 2);
	        return 0;
	    }

	    /// <summary>
	    /// Numeric getter for blurPixel; the field is single precision, so whole numbers come back
	    /// as Lua numbers such as 2.0.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int get_blurPixel(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        LuaDLL.lua_pushnumber(L, obj.blurPixel);        
	        return 1;
	    }

	    /// <summary>
	    /// Numeric setter for blurPixel; a fractional Lua value such as 1.5 is stored as is, not
	    /// rounded.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int set_blurPixel(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        obj.blurPixel = (System.Single)LuaDLL.lua_tonumber(L, 2);
	        return 0;
	    }

	    /// <summary>
	    /// Numeric getter for edgeFadeWidth.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int get_edgeFadeWidth(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        LuaDLL.lua_pushnumber(L, obj.edgeFadeWidth);        
	        return 1;
	    }

	    /// <summary>
	    /// Numeric setter for edgeFadeWidth.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int set_edgeFadeWidth(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        obj.edgeFadeWidth = (System.Single)LuaDLL.lua_tonumber(L, 2);
	        return 0;
	    }

	    /// <summary>
	    /// Numeric getter for blurStepA.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int get_blurStepA(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        LuaDLL.lua_pushnumber(L, obj.blurStepA);        
	        return 1;
	    }

	    /// <summary>
	    /// Numeric setter for blurStepA.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int set_blurStepA(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        obj.blurStepA = (System.Single)LuaDLL.lua_tonumber(L, 2);
	        return 0;
	    }

	    /// <summary>
	    /// Numeric getter for blurStepB.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int get_blurStepB(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        LuaDLL.lua_pushnumber(L, obj.blurStepB);        
	        return 1;
	    }

	    /// <summary>
	    /// Numeric setter for blurStepB, the last accessor that Register installs.
	    /// </summary>
	    [MonoPInvokeCallback(typeof(lua_CFunction))]
	    public static int set_blurStepB(IntPtr L)
	    {
	        UnityStandardAssets.CinematicEffects.Bloom.Settings obj = Funcs.GetObj(L, 1) as UnityStandardAssets.CinematicEffects.Bloom.Settings;
	        if (obj == null)
	        {
	            LuaStatic.traceback(L, "nullobj call");
	            LuaDLL.lua_error(L);
	            return 1;
	        }
	        obj.blurStepB = (System.Single)LuaDLL.lua_tonumber(L, 2);
	        return 0;
	    }

		/// <summary>
		/// Builds the method table for this type and publishes it twice, once directly and once as
		/// the __index of a second table, leaving the stack as it found it.
		/// </summary>
		public static void Register(System.IntPtr L)
		{
			// Stack after this call: [T]; each following pair pushes one callback and lua_setfield
			// pops it into T at index -2, so T stays on top throughout.
			LuaDLL.lua_newtable(L);

			// Keys equal the C# method names, so Lua sees the same get_/set_ names.
			LuaDLL.lua_pushstdcallcfunction(L, get_defaultSettings);
			LuaDLL.lua_setfield(L, -2, "get_defaultSettings");
			LuaDLL.lua_pushstdcallcfunction(L, get_enableColorCC);
			LuaDLL.lua_setfield(L, -2, "get_enableColorCC");
			LuaDLL.lua_pushstdcallcfunction(L, set_enableColorCC);
			LuaDLL.lua_setfield(L, -2, "set_enableColorCC");
			LuaDLL.lua_pushstdcallcfunction(L, get_enableBloom);
			LuaDLL.lua_setfield(L, -2, "get_enableBloom");
			LuaDLL.lua_pushstdcallcfunction(L, set_enableBloom);
			LuaDLL.lua_setfield(L, -2, "set_enableBloom");
			LuaDLL.lua_pushstdcallcfunction(L, get_enableDistortion);
			LuaDLL.lua_setfield(L, -2, "get_enableDistortion");
			LuaDLL.lua_pushstdcallcfunction(L, set_enableDistortion);
			LuaDLL.lua_setfield(L, -2, "set_enableDistortion");
			LuaDLL.lua_pushstdcallcfunction(L, get_distortionTex);
			LuaDLL.lua_setfield(L, -2, "get_distortionTex");
			LuaDLL.lua_pushstdcallcfunction(L, set_distortionTex);
			LuaDLL.lua_setfield(L, -2, "set_distortionTex");
			LuaDLL.lua_pushstdcallcfunction(L, get_lutTexture);
			LuaDLL.lua_setfield(L, -2, "get_lutTexture");
			LuaDLL.lua_pushstdcallcfunction(L, set_lutTexture);
			LuaDLL.lua_setfield(L, -2, "set_lutTexture");
			LuaDLL.lua_pushstdcallcfunction(L, get_lutAmount);
			LuaDLL.lua_setfield(L, -2, "get_lutAmount");
			LuaDLL.lua_pushstdcallcfunction(L, set_lutAmount);
			LuaDLL.lua_setfield(L, -2, "set_lutAmount");
			LuaDLL.lua_pushstdcallcfunction(L, get_sunRate);
			LuaDLL.lua_setfield(L, -2, "get_sunRate");
			LuaDLL.lua_pushstdcallcfunction(L, set_sunRate);
			LuaDLL.lua_setfield(L, -2, "set_sunRate");
			LuaDLL.lua_pushstdcallcfunction(L, get_sunIntensity);
			LuaDLL.lua_setfield(L, -2, "get_sunIntensity");
			LuaDLL.lua_pushstdcallcfunction(L, set_sunIntensity);
			LuaDLL.lua_setfield(L, -2, "set_sunIntensity");
			LuaDLL.lua_pushstdcallcfunction(L, get_sunThresholdLinear);
			LuaDLL.lua_setfield(L, -2, "get_sunThresholdLinear");
			LuaDLL.lua_pushstdcallcfunction(L, set_sunThresholdLinear);
			LuaDLL.lua_setfield(L, -2, "set_sunThresholdLinear");
			LuaDLL.lua_pushstdcallcfunction(L, get_sunSoftKnee);
			LuaDLL.lua_setfield(L, -2, "get_sunSoftKnee");
			LuaDLL.lua_pushstdcallcfunction(L, set_sunSoftKnee);
			LuaDLL.lua_setfield(L, -2, "set_sunSoftKnee");
			LuaDLL.lua_pushstdcallcfunction(L, get_sunRangeThresholdLow);
			LuaDLL.lua_setfield(L, -2, "get_sunRangeThresholdLow");
			LuaDLL.lua_pushstdcallcfunction(L, set_sunRangeThresholdLow);
			LuaDLL.lua_setfield(L, -2, "set_sunRangeThresholdLow");
			LuaDLL.lua_pushstdcallcfunction(L, get_sunRangeThresholdHi);
			LuaDLL.lua_setfield(L, -2, "get_sunRangeThresholdHi");
			LuaDLL.lua_pushstdcallcfunction(L, set_sunRangeThresholdHi);
			LuaDLL.lua_setfield(L, -2, "set_sunRangeThresholdHi");
			LuaDLL.lua_pushstdcallcfunction(L, get_bloomIntensity);
			LuaDLL.lua_setfield(L, -2, "get_bloomIntensity");
			LuaDLL.lua_pushstdcallcfunction(L, set_bloomIntensity);
			LuaDLL.lua_setfield(L, -2, "set_bloomIntensity");
			LuaDLL.lua_pushstdcallcfunction(L, get_bloomThresholdLinear);
			LuaDLL.lua_setfield(L, -2, "get_bloomThresholdLinear");
			LuaDLL.lua_pushstdcallcfunction(L, set_bloomThresholdLinear);
			LuaDLL.lua_setfield(L, -2, "set_bloomThresholdLinear");
			LuaDLL.lua_pushstdcallcfunction(L, get_bloomSoftKnee);
			LuaDLL.lua_setfield(L, -2, "get_bloomSoftKnee");
			LuaDLL.lua_pushstdcallcfunction(L, set_bloomSoftKnee);
			LuaDLL.lua_setfield(L, -2, "set_bloomSoftKnee");
			LuaDLL.lua_pushstdcallcfunction(L, get_blurPixel);
			LuaDLL.lua_setfield(L, -2, "get_blurPixel");
			LuaDLL.lua_pushstdcallcfunction(L, set_blurPixel);
			LuaDLL.lua_setfield(L, -2, "set_blurPixel");
			LuaDLL.lua_pushstdcallcfunction(L, get_edgeFadeWidth);
			LuaDLL.lua_setfield(L, -2, "get_edgeFadeWidth");
			LuaDLL.lua_pushstdcallcfunction(L, set_edgeFadeWidth);
			LuaDLL.lua_setfield(L, -2, "set_edgeFadeWidth");
			LuaDLL.lua_pushstdcallcfunction(L, get_blurStepA);
			LuaDLL.lua_setfield(L, -2, "get_blurStepA");
			LuaDLL.lua_pushstdcallcfunction(L, set_blurStepA);
			LuaDLL.lua_setfield(L, -2, "set_blurStepA");
			LuaDLL.lua_pushstdcallcfunction(L, get_blurStepB);
			LuaDLL.lua_setfield(L, -2, "get_blurStepB");
			LuaDLL.lua_pushstdcallcfunction(L, set_blurStepB);
			LuaDLL.lua_setfield(L, -2, "set_blurStepB");
            // unbind is mapped to the shared LuaStatic.removeGameObjectFrameCache rather than to a
            // callback of this class.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			// Duplicated because lua_setglobal pops its value: stack [T,T] becomes [T] with T
			// stored as mtSettings.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtSettings");
			// Stack [T,P], where P is a new table.
			LuaDLL.lua_newtable(L);
			// Stack [T,P,T], so that the next setfield stores T into P.
			LuaDLL.lua_pushvalue(L, -2);
			// P.__index = T, popping back to [T,P]; a table whose metatable is P resolves missing
			// keys through T.
			LuaDLL.lua_setfield(L, -2, "__index");
			// Pops P into the global mtpSettings, leaving [T].
			LuaDLL.lua_setglobal(L, "mtpSettings");
			// Drops T; the stack depth is back to what it was on entry.
			LuaDLL.lua_pop(L, 1);
		}

		/// <summary>
		/// Reads mtSettings, so it needs Register to have run first on this Lua state; it builds
		/// the global Settings table and gives it a metatable prepared by the Lua function
		/// createcstable.
		/// </summary>
		public static void SetMtLink(System.IntPtr L)
		{
			// Stack [M], where M is the method table from Register, or nil if Register has not
			// run.
			LuaDLL.lua_getglobal(L, "mtSettings");
			// Stack [M,N]; N becomes the global Settings.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "Settings");
			// N.name = "Settings", the same string used as the type name in get_defaultSettings.
			LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			// N.__gc points at LuaStatic.GameObjectGC.
			LuaDLL.lua_setfield(L, -2, "__gc");
			// Stack [M,N,C]; C is the table that will become N's metatable.
			LuaDLL.lua_newtable(L);
			// Stack [M,N,C,f], with f being the global createcstable.
			LuaDLL.lua_getglobal(L, "createcstable");
			// Each push grows the stack by one, so -4 walks forward: this push copies M giving
			// [M,N,C,f,M], the next copies N, the third copies C.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// Calls f(M,N,C) in protected mode, discarding results; on success it pops f and its
			// three arguments, back to [M,N,C].
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// Pops C and sets it as the metatable of N at -2, leaving [M,N].
			LuaDLL.lua_setmetatable(L, -2);
			// Pops N into the global Settings, leaving [M].
			LuaDLL.lua_setglobal(L, "Settings");
			// Removes M so the call leaves the stack unchanged.
			LuaDLL.lua_pop(L, 1);
		}

	}
}
