/*
 * Exposes the fields and the Blend method of a Bloom image-effect component to Lua through static
 * callbacks. Each callback reads its arguments off the Lua stack and pushes its results back.
 * Every instance callback first resolves argument 1 to the component through Funcs.GetObj. If that
 * fails, it raises a Lua error with a traceback; otherwise it reads or writes one field. Register
 * builds the method table, publishes it as mtBloom, and wraps it as the __index of mtpBloom.
 * SetMtLink reads mtBloom back, so Register must run before it; it then chains mtBloom to
 * mtpMonoBehaviour and creates the Bloom global through the Lua function createcstable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
namespace LuaInterface {
/// <summary>
/// Holds no instance state: the empty constructor is the only instance member, so every callback
/// works only through the Lua state pointer it receives.
/// </summary>
public class LuaBloom {

    
    public LuaBloom() {
    }
    /// <summary>
    /// Refers to the dictionary that LuaStatic.objs held when this class was initialised; get_isnil
    /// looks up wrapped objects in it by userdata address.
    /// </summary>
    public static readonly Dictionary<long, object> objs = LuaStatic.objs;
	/// <summary>
	/// MonoPInvokeCallback lets native Lua code call the method as a lua_CFunction under
	/// ahead-of-time compilation. The int returned is the number of values left on the Lua stack as
	/// results.
	/// </summary>
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_cam(IntPtr L)
	{
		// Argument 1 is the Lua-side receiver. The as cast gives null both when GetObj finds
		// nothing and when it finds an object of another type, so both cases take the error
		// branch.
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            // The traceback message is built before lua_error raises the error, so the Lua caller
            // can see where the call came from; the return after it matters only if lua_error
            // hands control back.
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // A missing camera still yields one result, a wrapped null, so Lua code always receives a
        // value to test. The string on the other branch names the type the object is wrapped as.
        if (o.cam == null)
        {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }
        else
        {
            LuaStatic.addGameObject2Lua(L, o.cam, "Camera");
        }
		return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_shader(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Same shape as get_cam, but the value is wrapped as Shader; the later object getters
        // differ only in the field they read and this type name.
        if (o.shader == null)
        {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }
        else
        {
            LuaStatic.addGameObject2Lua(L, o.shader, "Shader");
        }
		return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_material(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (o.material == null)
        {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }
        else
        {
            LuaStatic.addGameObject2Lua(L, o.material, "Material");
        }
		return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_currentSettings(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (o.currentSettings == null)
        {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }
        else
        {
            LuaStatic.addGameObject2Lua(L, o.currentSettings, "Settings");
        }
		return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_currentSettings(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // A Lua nil clears the field directly instead of going through GetObj, so scripts can
        // unset the settings by passing nil.
        if (!LuaDLL.lua_isnil(L, 2))
        {
            // A direct cast rather than as: if GetObj resolves argument 2 to something other than
            // a Settings, the cast throws InvalidCastException in C# instead of taking the nullobj
            // path used for argument 1.
            o.currentSettings = (UnityStandardAssets.CinematicEffects.Bloom.Settings)Funcs.GetObj(L, 2);
        }
        else
        {
            o.currentSettings = null;
        }
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_settingsA(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (o.settingsA == null)
        {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }
        else
        {
            // settingsA and settingsB reuse the Settings type name, so Lua sees the same wrapper
            // kind as for currentSettings.
            LuaStatic.addGameObject2Lua(L, o.settingsA, "Settings");
        }
		return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_settingsA(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (!LuaDLL.lua_isnil(L, 2))
        {
            o.settingsA = (UnityStandardAssets.CinematicEffects.Bloom.Settings)Funcs.GetObj(L, 2);
        }
        else
        {
            o.settingsA = null;
        }
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_settingsB(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (o.settingsB == null)
        {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }
        else
        {
            LuaStatic.addGameObject2Lua(L, o.settingsB, "Settings");
        }
		return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_settingsB(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (!LuaDLL.lua_isnil(L, 2))
        {
            o.settingsB = (UnityStandardAssets.CinematicEffects.Bloom.Settings)Funcs.GetObj(L, 2);
        }
        else
        {
            o.settingsB = null;
        }
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_sunLight(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (o.sunLight == null)
        {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }
        else
        {
            LuaStatic.addGameObject2Lua(L, o.sunLight, "Light");
        }
		return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_sunLight(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (!LuaDLL.lua_isnil(L, 2))
        {
            // Follows the same nil-or-cast rule as the Settings setters, here casting to
            // UnityEngine.Light.
            o.sunLight = (Light)Funcs.GetObj(L, 2);
        }
        else
        {
            o.sunLight = null;
        }
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_lutTexture2(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (o.lutTexture2 == null)
        {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }
        else
        {
            LuaStatic.addGameObject2Lua(L, o.lutTexture2, "Texture2D");
        }
		return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_lutTexture2(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (!LuaDLL.lua_isnil(L, 2))
        {
            o.lutTexture2 = (Texture2D)Funcs.GetObj(L, 2);
        }
        else
        {
            o.lutTexture2 = null;
        }
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_lutBlend(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The float field is pushed as a Lua number, widened to double.
        LuaDLL.lua_pushnumber(L, o.lutBlend);
		return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_lutBlend(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Per the Lua C API, lua_tonumber gives 0 for a value that is neither a number nor a
        // numeric string, so a missing argument sets lutBlend to 0. A string such as "0.25"
        // becomes 0.25. The double is then narrowed to float.
        o.lutBlend = (float)LuaDLL.lua_tonumber(L,2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_rtFormat(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The enum crosses into Lua as its underlying integer, so scripts compare formats by
        // number.
        LuaDLL.lua_pushinteger(L, (int)o.rtFormat);
		return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_rtFormat(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The integer is cast to the enum with no range check, so any integer is stored as given.
        // A missing or non-numeric argument reads as 0.
        o.rtFormat = (RenderTextureFormat)LuaDLL.lua_tointeger(L,2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_showDebugParameters(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushboolean(L, o.showDebugParameters);
		return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_showDebugParameters(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // lua_toboolean follows Lua truthiness: only nil and false give false, so a Lua 0 or an
        // empty string switches the flag on.
        o.showDebugParameters = LuaDLL.lua_toboolean(L,2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_debugPass(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushboolean(L, o.debugPass);
		return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_debugPass(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Same truthiness rule as set_showDebugParameters; an absent argument 2 turns debugPass
        // off.
        o.debugPass = LuaDLL.lua_toboolean(L,2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_stopIndex(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushinteger(L, o.stopIndex);
		return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_stopIndex(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // lua_tointeger yields 0 when argument 2 is absent or not numeric, so such a call resets
        // the index to 0.
        o.stopIndex = LuaDLL.lua_tointeger(L,2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_shaderPath(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushstring(L, o.shaderPath);
		return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_shaderPath(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Under the Lua C API, lua_tostring accepts strings and also numbers, converting a number
        // to text, so passing 3 stores "3".
        o.shaderPath = LuaDLL.lua_tostring(L,2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_distortionTexPath(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushstring(L, o.distortionTexPath);
		return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_distortionTexPath(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        o.distortionTexPath = LuaDLL.lua_tostring(L,2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_distortionParams(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The single result reported by the return is the Vector4 written by WriteVector4ToLua.
        LuaStatic.WriteVector4ToLua(L, o.distortionParams);
		return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_distortionParams(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        Vector4 v;
        v = new Vector4();
        // ReadVector4FromLua returns object, and the cast unboxes it, so the result must be a
        // boxed Vector4 or the cast throws. Vector4 is a struct, so the field receives a copy, and
        // later edits to the Lua value do not reach the component.
        v = (Vector4)LuaStatic.ReadVector4FromLua(L, 2);
        o.distortionParams = v;
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_distortionAnimParams(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaStatic.WriteVector4ToLua(L, o.distortionAnimParams);
		return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_distortionAnimParams(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        Vector4 v;
        v = new Vector4();
        // Same unboxing and copy rule as set_distortionParams.
        v = (Vector4)LuaStatic.ReadVector4FromLua(L, 2);
        o.distortionAnimParams = v;
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_maxBufferCount(IntPtr L)
	{
        // maxBufferCount is static on Bloom, so no receiver is read, and the value is shared by
        // every Bloom component.
        LuaDLL.lua_pushinteger(L, UnityStandardAssets.CinematicEffects.Bloom.maxBufferCount);
		return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_maxBufferCount(IntPtr L)
	{
        // With no receiver, the new value is taken from index 1: a call passing 4 as its only
        // argument stores 4 for all components. A call using method syntax would place the
        // receiver at index 1 instead.
        UnityStandardAssets.CinematicEffects.Bloom.maxBufferCount = LuaDLL.lua_tointeger(L,1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int Blend(IntPtr L)
	{
		UnityStandardAssets.CinematicEffects.Bloom o = Funcs.GetObj(L,1) as UnityStandardAssets.CinematicEffects.Bloom;
        if (o == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Arguments 2 and 3 map onto Blend's float and bool parameters. An absent third argument
        // reads as false, so a call passing only 0.5 after the receiver runs Blend(0.5f, false).
        float s0 = (float)0;
        s0 = (float)LuaDLL.lua_tonumber(L,2);
        bool b1 = (bool)false;
        b1 = LuaDLL.lua_toboolean(L,3);
        o.Blend(s0,b1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_isnil(IntPtr L)
	{
    	// Unlike the other callbacks, this one does not use GetObj. It looks up the raw userdata
    	// address from argument 1 in objs and pushes true when no entry exists.
    	UnityStandardAssets.CinematicEffects.Bloom o = null;
    	IntPtr p = LuaDLL.lua_touserdata(L, 1);
    	object obj = null;
    	if (objs.TryGetValue(p.ToInt64(), out obj))
    	{
    		o = (UnityStandardAssets.CinematicEffects.Bloom)obj;
    		// o is typed as Bloom, a Unity MonoBehaviour, so the comparison uses
    		// UnityEngine.Object's overloaded equality. A destroyed component therefore reports
    		// true even while the dictionary still holds it. The direct cast throws if the entry
    		// holds an object of another type.
    		LuaDLL.lua_pushboolean(L, o == null);
    	}
    	else
    	{
    		LuaDLL.lua_pushboolean(L, true);
    	}
    	return 1;
	}

	/// <summary>
	/// Builds the method table on the Lua stack. Each push is followed by lua_setfield at -2, which
	/// stores the function under its name and pops it, leaving the table on top for the next pair.
	/// </summary>
	public static void Register(IntPtr L) {
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstdcallcfunction(L, get_cam);
		LuaDLL.lua_setfield(L, -2, "get_cam");
		LuaDLL.lua_pushstdcallcfunction(L, get_shader);
		LuaDLL.lua_setfield(L, -2, "get_shader");
		LuaDLL.lua_pushstdcallcfunction(L, get_material);
		LuaDLL.lua_setfield(L, -2, "get_material");
		LuaDLL.lua_pushstdcallcfunction(L, get_currentSettings);
		LuaDLL.lua_setfield(L, -2, "get_currentSettings");
		LuaDLL.lua_pushstdcallcfunction(L, set_currentSettings);
		LuaDLL.lua_setfield(L, -2, "set_currentSettings");
		LuaDLL.lua_pushstdcallcfunction(L, get_settingsA);
		LuaDLL.lua_setfield(L, -2, "get_settingsA");
		LuaDLL.lua_pushstdcallcfunction(L, set_settingsA);
		LuaDLL.lua_setfield(L, -2, "set_settingsA");
		LuaDLL.lua_pushstdcallcfunction(L, get_settingsB);
		LuaDLL.lua_setfield(L, -2, "get_settingsB");
		LuaDLL.lua_pushstdcallcfunction(L, set_settingsB);
		LuaDLL.lua_setfield(L, -2, "set_settingsB");
		LuaDLL.lua_pushstdcallcfunction(L, get_sunLight);
		LuaDLL.lua_setfield(L, -2, "get_sunLight");
		LuaDLL.lua_pushstdcallcfunction(L, set_sunLight);
		LuaDLL.lua_setfield(L, -2, "set_sunLight");
		LuaDLL.lua_pushstdcallcfunction(L, get_lutTexture2);
		LuaDLL.lua_setfield(L, -2, "get_lutTexture2");
		LuaDLL.lua_pushstdcallcfunction(L, set_lutTexture2);
		LuaDLL.lua_setfield(L, -2, "set_lutTexture2");
		LuaDLL.lua_pushstdcallcfunction(L, get_lutBlend);
		LuaDLL.lua_setfield(L, -2, "get_lutBlend");
		LuaDLL.lua_pushstdcallcfunction(L, set_lutBlend);
		LuaDLL.lua_setfield(L, -2, "set_lutBlend");
		LuaDLL.lua_pushstdcallcfunction(L, get_rtFormat);
		LuaDLL.lua_setfield(L, -2, "get_rtFormat");
		LuaDLL.lua_pushstdcallcfunction(L, set_rtFormat);
		LuaDLL.lua_setfield(L, -2, "set_rtFormat");
		LuaDLL.lua_pushstdcallcfunction(L, get_showDebugParameters);
		LuaDLL.lua_setfield(L, -2, "get_showDebugParameters");
		LuaDLL.lua_pushstdcallcfunction(L, set_showDebugParameters);
		LuaDLL.lua_setfield(L, -2, "set_showDebugParameters");
		LuaDLL.lua_pushstdcallcfunction(L, get_debugPass);
		LuaDLL.lua_setfield(L, -2, "get_debugPass");
		LuaDLL.lua_pushstdcallcfunction(L, set_debugPass);
		LuaDLL.lua_setfield(L, -2, "set_debugPass");
		LuaDLL.lua_pushstdcallcfunction(L, get_stopIndex);
		LuaDLL.lua_setfield(L, -2, "get_stopIndex");
		LuaDLL.lua_pushstdcallcfunction(L, set_stopIndex);
		LuaDLL.lua_setfield(L, -2, "set_stopIndex");
		LuaDLL.lua_pushstdcallcfunction(L, get_shaderPath);
		LuaDLL.lua_setfield(L, -2, "get_shaderPath");
		LuaDLL.lua_pushstdcallcfunction(L, set_shaderPath);
		LuaDLL.lua_setfield(L, -2, "set_shaderPath");
		LuaDLL.lua_pushstdcallcfunction(L, get_distortionTexPath);
		LuaDLL.lua_setfield(L, -2, "get_distortionTexPath");
		LuaDLL.lua_pushstdcallcfunction(L, set_distortionTexPath);
		LuaDLL.lua_setfield(L, -2, "set_distortionTexPath");
		LuaDLL.lua_pushstdcallcfunction(L, get_distortionParams);
		LuaDLL.lua_setfield(L, -2, "get_distortionParams");
		LuaDLL.lua_pushstdcallcfunction(L, set_distortionParams);
		LuaDLL.lua_setfield(L, -2, "set_distortionParams");
		LuaDLL.lua_pushstdcallcfunction(L, get_distortionAnimParams);
		LuaDLL.lua_setfield(L, -2, "get_distortionAnimParams");
		LuaDLL.lua_pushstdcallcfunction(L, set_distortionAnimParams);
		LuaDLL.lua_setfield(L, -2, "set_distortionAnimParams");
		LuaDLL.lua_pushstdcallcfunction(L, get_maxBufferCount);
		LuaDLL.lua_setfield(L, -2, "get_maxBufferCount");
		LuaDLL.lua_pushstdcallcfunction(L, set_maxBufferCount);
		LuaDLL.lua_setfield(L, -2, "set_maxBufferCount");
		LuaDLL.lua_pushstdcallcfunction(L, Blend);
		LuaDLL.lua_setfield(L, -2, "Blend");
		LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
		LuaDLL.lua_setfield(L, -2, "get_isnil");
		// unbind is served by a shared LuaStatic callback rather than by one defined in this
		// class.
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
		LuaDLL.lua_setfield(L, -2, "unbind");
		// lua_setglobal consumes the copy, so mtBloom names the method table while the original
		// stays on the stack for the next steps.
		LuaDLL.lua_pushvalue(L, -1);
		LuaDLL.lua_setglobal(L, "mtBloom");
		// The stack is now the method table and a new table. Pushing the method table again and
		// storing it under __index makes mtpBloom a metatable whose lookups fall through to the
		// method table; lua_setglobal then pops the new table.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L, -2);
		LuaDLL.lua_setfield(L, -2, "__index");
		LuaDLL.lua_setglobal(L, "mtpBloom");
		// Pops the method table, so the stack ends at the depth it started from.
		LuaDLL.lua_pop(L, 1);
	}
	/// <summary>
	/// Needs Register to have run, since it reads mtBloom. It also reads the global
	/// mtpMonoBehaviour, which must hold a table for the chain to form. lua_setmetatable pops that
	/// table and attaches it to mtBloom, so names missing from mtBloom resolve through it.
	/// </summary>
	public static void SetMtLink(IntPtr L) {
		LuaDLL.lua_getglobal(L, "mtBloom");
		LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
		LuaDLL.lua_setmetatable(L, -2);
		// Builds a table whose name field is "Bloom" and whose __gc field is
		// LuaStatic.GameObjectGC; the stack is now mtBloom, then this table.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstring(L, "Bloom");
		LuaDLL.lua_setfield(L, -2, "name");
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
		LuaDLL.lua_setfield(L, -2, "__gc");
		// Trace: after the new table and createcstable are pushed, each pushvalue -4 copies, in
		// turn, mtBloom, the name table and the new table. createcstable therefore receives those
		// three in that order, and pcall removes the function and all three copies, asking for no
		// results.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_getglobal(L, "createcstable");
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pcall(L, 3, 0, 0);
		// Pops the newest table and sets it as the metatable of the name table beneath it. The
		// name table then becomes the global Bloom, and the final pop removes mtBloom, leaving the
		// stack balanced.
		LuaDLL.lua_setmetatable(L, -2);
		LuaDLL.lua_setglobal(L, "Bloom");
		LuaDLL.lua_pop(L, 1);
	}
}
}
