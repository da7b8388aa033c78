/*
 * Exposes UnityEngine.Quaternion to Lua as userdata whose boxed values live in the shared objs
 * dictionary, keyed by the userdata address. Each callback follows the Lua C-function convention:
 * it reads arguments from stack positions 1..n and returns how many results it pushed. Quaternion
 * is a struct, so every method that changes an instance works on an unboxed copy and must store
 * that copy back under the same key. Register builds the method table and publishes it as the
 * globals mtQuaternion and mtpQuaternion. SetMtLink reads mtQuaternion and mtpValueType, so it
 * must run after Register and after mtpValueType exists. It then builds the global Quaternion
 * table and its metatable.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

namespace LuaInterface
{
public class LuaQuaternion
{
    public LuaQuaternion()
	{
	}

    /// <summary>
    /// This is the same Dictionary instance as LuaStatic.objs, not a copy, so every writeback here
    /// is visible to all other code using that map; keys are userdata pointers widened to long.
    /// </summary>
    public static readonly Dictionary<long, object> objs = LuaStatic.objs;

  
 


    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_identity(IntPtr L)
    {
        // The return value 1 tells Lua that one result, the identity value added through
        // addGameObject2Lua, is on the stack.
        LuaStatic.addGameObject2Lua(L, UnityEngine.Quaternion.identity, "Quaternion");
        return 1;
    }
 
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_eulerAngles(IntPtr L)
    {
		// The cast unboxes a copy of the stored value, which is enough here because the getter
		// only reads it.
		Quaternion object_Quaternion = (Quaternion)Funcs.GetObj(L,   1);
        // Euler angles go back to Lua in the Vector3 form that LuaStatic.ReadVector3FromLua reads,
        // not as userdata.
        LuaStatic.WriteVector3ToLua(L, object_Quaternion.eulerAngles);
		return 1;
    }
 
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_eulerAngles(IntPtr L)
    {
		Quaternion object_Quaternion = (Quaternion)Funcs.GetObj(L,   1);
		Vector3 arg0=default(Vector3);

 
		arg0 = LuaStatic.ReadVector3FromLua(L,2);
        // Assigning eulerAngles changes only the local copy; the writeback two lines down is what
        // makes the change visible to Lua.
        object_Quaternion.eulerAngles = arg0;
		IntPtr udata=LuaDLL.lua_touserdata(L,1);
		// The key must be the same userdata address that Funcs.GetObj resolved, so the replacement
		// box overwrites the old entry instead of adding a second one.
		objs[udata.ToInt64()] = object_Quaternion;
		return 0;
    }
 
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_x(IntPtr L)
    {
		Quaternion object_Quaternion = (Quaternion)Funcs.GetObj(L,   1);
        LuaDLL.lua_pushnumber(L, object_Quaternion.x);
		return 1;
    }
 
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_x(IntPtr L)
    {
		Quaternion object_Quaternion = (Quaternion)Funcs.GetObj(L,   1);

        // lua_tonumber yields a double that is narrowed to float; with standard Lua a non-numeric
        // argument reads as 0.
        object_Quaternion.x = (float)LuaDLL.lua_tonumber(L, 2);
		IntPtr udata=LuaDLL.lua_touserdata(L,1);
		objs[udata.ToInt64()] = object_Quaternion;
		return 0;
    }
 
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_y(IntPtr L)
    {
		Quaternion object_Quaternion = (Quaternion)Funcs.GetObj(L,   1);
        LuaDLL.lua_pushnumber(L, object_Quaternion.y);
		return 1;
    }
 
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_y(IntPtr L)
    {
		Quaternion object_Quaternion = (Quaternion)Funcs.GetObj(L,   1);

        object_Quaternion.y = (float)LuaDLL.lua_tonumber(L, 2);
		IntPtr udata=LuaDLL.lua_touserdata(L,1);
		objs[udata.ToInt64()] = object_Quaternion;
		return 0;
    }
 
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_z(IntPtr L)
    {
		Quaternion object_Quaternion = (Quaternion)Funcs.GetObj(L,   1);
        LuaDLL.lua_pushnumber(L, object_Quaternion.z);
		return 1;
    }
 
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_z(IntPtr L)
    {
		Quaternion object_Quaternion = (Quaternion)Funcs.GetObj(L,   1);

        object_Quaternion.z = (float)LuaDLL.lua_tonumber(L, 2);
		IntPtr udata=LuaDLL.lua_touserdata(L,1);
		objs[udata.ToInt64()] = object_Quaternion;
		return 0;
    }
 
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_w(IntPtr L)
    {
		Quaternion object_Quaternion = (Quaternion)Funcs.GetObj(L,   1);
        LuaDLL.lua_pushnumber(L, object_Quaternion.w);
		return 1;
    }
 
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_w(IntPtr L)
    {
		Quaternion object_Quaternion = (Quaternion)Funcs.GetObj(L,   1);

        // Writing w directly does not renormalise, so a Lua script can leave the quaternion
        // non-unit until it sets the other components too.
        object_Quaternion.w = (float)LuaDLL.lua_tonumber(L, 2);
		IntPtr udata=LuaDLL.lua_touserdata(L,1);
		objs[udata.ToInt64()] = object_Quaternion;
		return 0;
    }
 
	#region common
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int Set(IntPtr L)
    {

		Quaternion object_Quaternion = (Quaternion)Funcs.GetObj(L,   1);
        float arg0 = 0;


        // Stack positions 2 to 5 map to x, y, z and w in that order, matching Quaternion.Set(x, y,
        // z, w).
        arg0 = (float)LuaDLL.lua_tonumber(L, 2);
        float arg1 = 0;


        arg1 = (float)LuaDLL.lua_tonumber(L, 3);
        float arg2 = 0;


        arg2 = (float)LuaDLL.lua_tonumber(L, 4);
        float arg3 = 0;


        arg3 = (float)LuaDLL.lua_tonumber(L, 5);
		object_Quaternion.Set( (float)arg0, (float)arg1, (float)arg2, (float)arg3);
		IntPtr udata=LuaDLL.lua_touserdata(L,1);
		objs[udata.ToInt64()] = object_Quaternion;
		return 0;
    }
 
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int SetFromToRotation(IntPtr L)
    {

		Quaternion object_Quaternion = (Quaternion)Funcs.GetObj(L,   1);
		Vector3 arg0=default(Vector3);
		Vector3 arg1=default(Vector3);

 
		// Position 2 is the "from" direction and position 3 the "to" direction; the result rotates
		// the first onto the second.
		arg0 = LuaStatic.ReadVector3FromLua(L,2);
 
		arg1 = LuaStatic.ReadVector3FromLua(L,3);
		object_Quaternion.SetFromToRotation( arg0, arg1);
		IntPtr udata=LuaDLL.lua_touserdata(L,1);
		objs[udata.ToInt64()] = object_Quaternion;
		return 0;
    }
 
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int SetLookRotation(IntPtr L)
    {

		Quaternion object_Quaternion = (Quaternion)Funcs.GetObj(L,   1);
		Vector3 arg0=default(Vector3);

 
		arg0 = LuaStatic.ReadVector3FromLua(L,2);
		object_Quaternion.SetLookRotation( arg0);
		IntPtr udata=LuaDLL.lua_touserdata(L,1);
		objs[udata.ToInt64()] = object_Quaternion;
		return 0;
    }
 
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int SetLookRotationEx(IntPtr L)
    {

		Quaternion object_Quaternion = (Quaternion)Funcs.GetObj(L,   1);
		Vector3 arg0=default(Vector3);
		Vector3 arg1=default(Vector3);

 
		// In this two-argument form, position 2 is the forward direction and position 3 the up
		// vector, matching SetLookRotation(view, up).
		arg0 = LuaStatic.ReadVector3FromLua(L,2);
 
		arg1 = LuaStatic.ReadVector3FromLua(L,3);
		object_Quaternion.SetLookRotation( arg0, arg1);
		IntPtr udata=LuaDLL.lua_touserdata(L,1);
		objs[udata.ToInt64()] = object_Quaternion;
		return 0;
    }
 
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int ToString(IntPtr L)
    {
		Quaternion object_Quaternion = (Quaternion)Funcs.GetObj(L,   1);
		// The string is pushed as the single result, so this method returns 1 even though it also
		// rewrites the stored value.
		string result=object_Quaternion.ToString();
        LuaDLL.lua_pushstring(L, result);
		IntPtr udata=LuaDLL.lua_touserdata(L,1);
		objs[udata.ToInt64()] = object_Quaternion;
		return 1;
    }
 
	#region common vecter Quaternion calculation
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int Angle(IntPtr L)
    {
		Quaternion arg0=default(Quaternion);
		Quaternion arg1=default(Quaternion);

		// A nil argument becomes default(Quaternion), which is all zeros (0,0,0,0), not identity;
		// a nil never reaches Funcs.GetObj.
		if(!LuaDLL.lua_isnil(L,1))
		{
		arg0 = (Quaternion)Funcs.GetObj(L,   1);
		}
		else
		{
       
		arg0 = default(Quaternion);
		}
		if(!LuaDLL.lua_isnil(L,2))
		{
		arg1 = (Quaternion)Funcs.GetObj(L,   2);
		}
		else
		{
       
		arg1 = default(Quaternion);
		}
		// Both quaternions are compared by value, and the result is pushed as a plain Lua number
		// in degrees.
		float result=UnityEngine.Quaternion.Angle( arg0, arg1);
		LuaDLL.lua_pushnumber(L, result);
		return 1;
    }
 
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int AngleAxis(IntPtr L)
    {
        float arg0 = 0;


        // Position 1 is the angle in degrees and position 2 the axis vector.
        arg0 = (float)LuaDLL.lua_tonumber(L, 1);
		Vector3 arg1=default(Vector3);

 
		arg1 = LuaStatic.ReadVector3FromLua(L,2);
		Quaternion returnQuaternion=UnityEngine.Quaternion.AngleAxis( (float)arg0, arg1);
		// By default the new object is labelled "Quaternion", the runtime type name; an optional
		// string at the position after the real arguments (here 3) replaces that label in
		// addGameObject2Lua.
		String name=returnQuaternion.GetType().Name;
		if(LuaDLL.lua_isstring(L,3))
		name=LuaDLL.lua_tostring(L,3);
		LuaStatic.addGameObject2Lua(L, returnQuaternion,name);
		return 1;
    }
 
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int Dot(IntPtr L)
    {
		Quaternion arg0=default(Quaternion);
		Quaternion arg1=default(Quaternion);

		if(!LuaDLL.lua_isnil(L,1))
		{
		arg0 = (Quaternion)Funcs.GetObj(L,   1);
		}
		else
		{
       
		arg0 = default(Quaternion);
		}
		if(!LuaDLL.lua_isnil(L,2))
		{
		arg1 = (Quaternion)Funcs.GetObj(L,   2);
		}
		else
		{
       
		arg1 = default(Quaternion);
		}
		// Passing nil for either side gives 0, because default(Quaternion) has all components
		// zero: for example, Dot(nil, identity) = 0*0+0*0+0*0+0*1 = 0.
		float result=UnityEngine.Quaternion.Dot( arg0, arg1);
		LuaDLL.lua_pushnumber(L, result);
		return 1;
    }
 
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int Euler(IntPtr L)
    {
		Vector3 arg0=default(Vector3);

 
		arg0 = LuaStatic.ReadVector3FromLua(L,1);
		// The optional label string is at position 2 here, because Euler takes only one Vector3.
		Quaternion returnQuaternion=UnityEngine.Quaternion.Euler( arg0);
		String name=returnQuaternion.GetType().Name;
		if(LuaDLL.lua_isstring(L,2))
		name=LuaDLL.lua_tostring(L,2);
		LuaStatic.addGameObject2Lua(L, returnQuaternion,name);
		return 1;
    }
 
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int FromToRotation(IntPtr L)
    {
		Vector3 arg0=default(Vector3);
		Vector3 arg1=default(Vector3);

 
		arg0 = LuaStatic.ReadVector3FromLua(L,1);
 
		arg1 = LuaStatic.ReadVector3FromLua(L,2);
		Quaternion returnQuaternion=UnityEngine.Quaternion.FromToRotation( arg0, arg1);
		String name=returnQuaternion.GetType().Name;
		if(LuaDLL.lua_isstring(L,3))
		name=LuaDLL.lua_tostring(L,3);
		LuaStatic.addGameObject2Lua(L, returnQuaternion,name);
		return 1;
    }
 
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int Inverse(IntPtr L)
    {
		Quaternion arg0=default(Quaternion);

		if(!LuaDLL.lua_isnil(L,1))
		{
		arg0 = (Quaternion)Funcs.GetObj(L,   1);
		}
		else
		{
       
		arg0 = default(Quaternion);
		}
		// With nil input, Inverse is applied to the all-zero default rather than to identity.
		Quaternion returnQuaternion=UnityEngine.Quaternion.Inverse( arg0);
		String name=returnQuaternion.GetType().Name;
		if(LuaDLL.lua_isstring(L,2))
		name=LuaDLL.lua_tostring(L,2);
		LuaStatic.addGameObject2Lua(L, returnQuaternion,name);
		return 1;
    }
 
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int Lerp(IntPtr L)
    {
		Quaternion arg0=default(Quaternion);
		Quaternion arg1=default(Quaternion);
        float arg2 = 0;



		if(!LuaDLL.lua_isnil(L,1))
		{
		arg0 = (Quaternion)Funcs.GetObj(L,   1);
		}
		else
		{
       
		arg0 = default(Quaternion);
		}
		if(!LuaDLL.lua_isnil(L,2))
		{
		arg1 = (Quaternion)Funcs.GetObj(L,   2);
		}
		else
		{
       
		arg1 = default(Quaternion);
		}
        // Quaternion.Lerp clamps t to [0,1], so t = 1.5 gives the same result as t = 1.
        arg2 = (float)LuaDLL.lua_tonumber(L, 3);
		Quaternion returnQuaternion=UnityEngine.Quaternion.Lerp( arg0, arg1, (float)arg2);
		String name=returnQuaternion.GetType().Name;
		if(LuaDLL.lua_isstring(L,4))
		name=LuaDLL.lua_tostring(L,4);
		LuaStatic.addGameObject2Lua(L, returnQuaternion,name);
		return 1;
    }
 
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int LookRotation(IntPtr L)
    {
		Vector3 arg0=default(Vector3);

 
		// The label check moves to position 2 because only one vector is read.
		arg0 = LuaStatic.ReadVector3FromLua(L,1);
		Quaternion returnQuaternion=UnityEngine.Quaternion.LookRotation( arg0);
		String name=returnQuaternion.GetType().Name;
		if(LuaDLL.lua_isstring(L,2))
		name=LuaDLL.lua_tostring(L,2);
		LuaStatic.addGameObject2Lua(L, returnQuaternion,name);
		return 1;
    }
 
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int LookRotationEx(IntPtr L)
    {
		Vector3 arg0=default(Vector3);
		Vector3 arg1=default(Vector3);

 
		arg0 = LuaStatic.ReadVector3FromLua(L,1);
 
		arg1 = LuaStatic.ReadVector3FromLua(L,2);
		// The two-argument form reads the forward vector at position 1 and the up vector at
		// position 2, and takes the optional label at position 3.
		Quaternion returnQuaternion=UnityEngine.Quaternion.LookRotation( arg0, arg1);
		String name=returnQuaternion.GetType().Name;
		if(LuaDLL.lua_isstring(L,3))
		name=LuaDLL.lua_tostring(L,3);
		LuaStatic.addGameObject2Lua(L, returnQuaternion,name);
		return 1;
    }
 
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int RotateTowards(IntPtr L)
    {
		Quaternion arg0=default(Quaternion);
		Quaternion arg1=default(Quaternion);
        float arg2 = 0;



		if(!LuaDLL.lua_isnil(L,1))
		{
		arg0 = (Quaternion)Funcs.GetObj(L,   1);
		}
		else
		{
       
		arg0 = default(Quaternion);
		}
		if(!LuaDLL.lua_isnil(L,2))
		{
		arg1 = (Quaternion)Funcs.GetObj(L,   2);
		}
		else
		{
       
		arg1 = default(Quaternion);
		}
        // Position 3 is the largest step in degrees that may be taken from arg0 towards arg1.
        arg2 = (float)LuaDLL.lua_tonumber(L, 3);
		Quaternion returnQuaternion=UnityEngine.Quaternion.RotateTowards( arg0, arg1, (float)arg2);
		String name=returnQuaternion.GetType().Name;
		if(LuaDLL.lua_isstring(L,4))
		name=LuaDLL.lua_tostring(L,4);
		LuaStatic.addGameObject2Lua(L, returnQuaternion,name);
		return 1;
    }
 
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int Slerp(IntPtr L)
    {
		Quaternion arg0=default(Quaternion);
		Quaternion arg1=default(Quaternion);
        float arg2 = 0;



		if(!LuaDLL.lua_isnil(L,1))
		{
		arg0 = (Quaternion)Funcs.GetObj(L,   1);
		}
		else
		{
       
		arg0 = default(Quaternion);
		}
		if(!LuaDLL.lua_isnil(L,2))
		{
		arg1 = (Quaternion)Funcs.GetObj(L,   2);
		}
		else
		{
       
		arg1 = default(Quaternion);
		}
        // Slerp, like Lerp above, clamps t to [0,1], but it interpolates along the arc rather than
        // component-wise.
        arg2 = (float)LuaDLL.lua_tonumber(L, 3);
		Quaternion returnQuaternion=UnityEngine.Quaternion.Slerp( arg0, arg1, (float)arg2);
		String name=returnQuaternion.GetType().Name;
		if(LuaDLL.lua_isstring(L,4))
		name=LuaDLL.lua_tostring(L,4);
		LuaStatic.addGameObject2Lua(L, returnQuaternion,name);
		return 1;
    }
	#endregion 

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int Quaternion(IntPtr L)
    {
        float arg0 = 0;


        // Missing arguments read as 0, so calling Quaternion() with no arguments builds (0,0,0,0)
        // rather than identity.
        arg0 = (float)LuaDLL.lua_tonumber(L, 1);
        float arg1 = 0;


        arg1 = (float)LuaDLL.lua_tonumber(L, 2);
        float arg2 = 0;


        arg2 = (float)LuaDLL.lua_tonumber(L, 3);
        float arg3 = 0;


        arg3 = (float)LuaDLL.lua_tonumber(L, 4);
		UnityEngine.Quaternion returnQuaternion=new UnityEngine.Quaternion(  (float)arg0, (float)arg1, (float)arg2, (float)arg3);
		// The label is fixed to "Quaternion" here; the constructor takes no optional label
		// argument.
		LuaStatic.addGameObject2Lua(L, returnQuaternion,"Quaternion");
		return 1;
    }
	#endregion

	#region add lualic index

	public static void Register(IntPtr L)
	{ 
		
		// Each pushstdcallcfunction/setfield pair below pushes a callback and stores it into this
		// table at -2, which pops the function and leaves the table on top.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstdcallcfunction(L, get_identity);
		LuaDLL.lua_setfield(L, -2, "get_identity");
		LuaDLL.lua_pushstdcallcfunction(L, get_eulerAngles);
		LuaDLL.lua_setfield(L, -2, "get_eulerAngles");
		LuaDLL.lua_pushstdcallcfunction(L, set_eulerAngles);
		LuaDLL.lua_setfield(L, -2, "set_eulerAngles");
		LuaDLL.lua_pushstdcallcfunction(L, get_x);
		LuaDLL.lua_setfield(L, -2, "get_x");
		LuaDLL.lua_pushstdcallcfunction(L, set_x);
		LuaDLL.lua_setfield(L, -2, "set_x");
		LuaDLL.lua_pushstdcallcfunction(L, get_y);
		LuaDLL.lua_setfield(L, -2, "get_y");
		LuaDLL.lua_pushstdcallcfunction(L, set_y);
		LuaDLL.lua_setfield(L, -2, "set_y");
		LuaDLL.lua_pushstdcallcfunction(L, get_z);
		LuaDLL.lua_setfield(L, -2, "get_z");
		LuaDLL.lua_pushstdcallcfunction(L, set_z);
		LuaDLL.lua_setfield(L, -2, "set_z");
		LuaDLL.lua_pushstdcallcfunction(L, get_w);
		LuaDLL.lua_setfield(L, -2, "get_w");
		LuaDLL.lua_pushstdcallcfunction(L, set_w);
		LuaDLL.lua_setfield(L, -2, "set_w");
		LuaDLL.lua_pushstdcallcfunction(L, Set);
		LuaDLL.lua_setfield(L, -2, "Set");
		LuaDLL.lua_pushstdcallcfunction(L, SetFromToRotation);
		LuaDLL.lua_setfield(L, -2, "SetFromToRotation");
		LuaDLL.lua_pushstdcallcfunction(L, SetLookRotation);
		LuaDLL.lua_setfield(L, -2, "SetLookRotation");
		LuaDLL.lua_pushstdcallcfunction(L, SetLookRotationEx);
		LuaDLL.lua_setfield(L, -2, "SetLookRotationEx");
		LuaDLL.lua_pushstdcallcfunction(L, ToString);
		LuaDLL.lua_setfield(L, -2, "ToString");
		LuaDLL.lua_pushstdcallcfunction(L, Angle);
		LuaDLL.lua_setfield(L, -2, "Angle");
		LuaDLL.lua_pushstdcallcfunction(L,AngleAxis);
		LuaDLL.lua_setfield(L, -2, "AngleAxis");
		LuaDLL.lua_pushstdcallcfunction(L,Dot);
		LuaDLL.lua_setfield(L, -2, "Dot");
		LuaDLL.lua_pushstdcallcfunction(L,Euler);
		LuaDLL.lua_setfield(L, -2, "Euler");
		LuaDLL.lua_pushstdcallcfunction(L,FromToRotation);
		LuaDLL.lua_setfield(L, -2, "FromToRotation");
		LuaDLL.lua_pushstdcallcfunction(L,Inverse);
		LuaDLL.lua_setfield(L, -2, "Inverse");
		LuaDLL.lua_pushstdcallcfunction(L,Lerp);
		LuaDLL.lua_setfield(L, -2, "Lerp");
		LuaDLL.lua_pushstdcallcfunction(L,LookRotation);
		LuaDLL.lua_setfield(L, -2, "LookRotation");
		LuaDLL.lua_pushstdcallcfunction(L,LookRotationEx);
		LuaDLL.lua_setfield(L, -2, "LookRotationEx");
		LuaDLL.lua_pushstdcallcfunction(L,RotateTowards);
		LuaDLL.lua_setfield(L, -2, "RotateTowards");
		LuaDLL.lua_pushstdcallcfunction(L,Slerp);
		LuaDLL.lua_setfield(L, -2, "Slerp");
		LuaDLL.lua_pushstdcallcfunction(L, Quaternion);
		LuaDLL.lua_setfield(L, -2, "Quaternion");
		// Lua scripts call this entry as "unbind", and it is routed to
		// LuaStatic.removeGameObjectFrameCache rather than to a method of this class.
		LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.removeGameObjectFrameCache);
		LuaDLL.lua_setfield(L, -2, "unbind");
		// The duplicate is consumed by setglobal, so the method table itself stays on the stack
		// for the proxy built next.
		LuaDLL.lua_pushvalue(L, -1);
		LuaDLL.lua_setglobal(L, "mtQuaternion");
		// A second table is created whose __index is the method table, and it is published as
		// mtpQuaternion so it can serve as a metatable that forwards lookups.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L,-2);
		LuaDLL.lua_setfield(L,-2,"__index");
		LuaDLL.lua_setglobal(L, "mtpQuaternion");
		// Popping the method table returns the stack to the height it had on entry.
		LuaDLL.lua_pop(L,1);
	}

	public static void SetMtLink(IntPtr L)
	{
		// Stack after the next two lines: [mtQuaternion, mtpValueType]; setmetatable pops
		// mtpValueType and attaches it to mtQuaternion.
		LuaDLL.lua_getglobal(L, "mtQuaternion");
		LuaDLL.lua_getglobal(L,"mtpValueType");
		LuaDLL.lua_setmetatable(L,-2);
		// This table becomes the global Quaternion; it carries the type name, the * operator and
		// the finaliser.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstring(L,"Quaternion");
		LuaDLL.lua_setfield(L, -2, "name");
		LuaDLL.lua_pushstdcallcfunction(L, Quaternion_mul);
		LuaDLL.lua_setfield(L, -2, "__mul");
			LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.GameObjectGC);
		LuaDLL.lua_setfield(L,-2,"__gc");
		// This second table ends up as the metatable of the table above. After the three
		// pushvalue(-4) calls below, the stack is [mtQuaternion, T, U, createcstable,
		// mtQuaternion, T, U].
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_getglobal(L,"createcstable");
		LuaDLL.lua_pushvalue(L,-4);
		LuaDLL.lua_pushvalue(L,-4);
		LuaDLL.lua_pushvalue(L,-4);
		// The call consumes the function and its three arguments and returns nothing. That leaves
		// [mtQuaternion, T, U], so setmetatable(-2) makes U the metatable of T.
		LuaDLL.lua_pcall(L,3,0,0);
		LuaDLL.lua_setmetatable(L,-2);
		// setglobal pops T into the global Quaternion, and the final pop removes mtQuaternion, so
		// the stack is balanced again.
		LuaDLL.lua_setglobal(L, "Quaternion");
		LuaDLL.lua_pop(L, 1);
	}
	
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int Quaternion_mul(IntPtr L)
    {
        try
        {
            // The left operand is looked up directly in objs by userdata address rather than
            // through Funcs.GetObj. A value that is not registered there is rejected with a
            // traceback.
            IntPtr udata = LuaDLL.lua_touserdata(L, 1);
            Quaternion object_Quaternion = default(Quaternion);
            object objectValue = null;
            if (objs.TryGetValue(udata.ToInt64(), out objectValue))
            {
                object_Quaternion = (Quaternion)objectValue; 
            }
            else
            {
                LuaStatic.traceback(L, "Quaternion_mul #1 must be Quaternion");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The right operand decides the result: a userdata gives a Quaternion product, a table
            // is treated as a Vector3 and rotated, and anything else is an error.
            if (LuaDLL.lua_isuserdata(L, 2))
            {
                IntPtr udata2 = LuaDLL.lua_touserdata(L, 2);
                Quaternion object_Quaternion2 = default(Quaternion);
                object objectValue2 = null;
                if (objs.TryGetValue(udata2.ToInt64(), out objectValue2))
                {
                    object_Quaternion2 = (Quaternion)objectValue2;
                    // Unity's product applies the right-hand rotation first and then the left one,
                    // so a*b and b*a generally differ.
                    Quaternion object_result= object_Quaternion*object_Quaternion2;
                    LuaStatic.addGameObject2Lua(L,object_result, "Quaternion");
                }
                else
                {
                    LuaStatic.traceback(L, "Quaternion_mul #2 must be Quaternion or table");
                    LuaDLL.lua_error(L);
                }
                return 1;
            }
            else if (LuaDLL.lua_istable(L, 2))
            {
                Vector3 object_Vector2= LuaStatic.ReadVector3FromLua(L, 2);
                // Rotating a vector yields a Vector3 table, not userdata, so the result of q * v
                // cannot be multiplied by another quaternion on its left.
                Vector3 object_vector3 = object_Quaternion * object_Vector2;
                LuaStatic.WriteVector3ToLua(L, object_vector3);
                return 1;
            }
            else
            {
                LuaStatic.traceback(L, "Quaternion_mul #2 must be Quaternion or table");
                LuaDLL.lua_error(L);
                return 1;
            }
            
        }
        catch (Exception e)
        {
            // Any managed exception, such as a failed cast when the stored object is not a
            // Quaternion, is turned into a Lua error with the exception text in the traceback.
            LuaStatic.traceback(L, e.ToString());
            LuaDLL.lua_error(L);
            return 1;
        }
    }   
	#endregion

} // end of class LuaQuaternion
}
