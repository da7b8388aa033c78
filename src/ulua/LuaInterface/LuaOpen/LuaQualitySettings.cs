/*
 * Exposes the static members of UnityEngine.QualitySettings to Lua as C-function callbacks that
 * read arguments from the Lua stack, call the Unity property or method and push any result back.
 * Register collects every callback in one table keyed by name, publishes it as the global
 * mtQualitySettings and builds the global mtpQualitySettings, whose __index points at that table.
 * SetMtLink must run after Register, and after the globals mtpObject and createcstable exist,
 * because it looks them up to build the global QualitySettings table. Enums cross into Lua as
 * integers, floats as Lua numbers and bools as Lua booleans.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
namespace LuaInterface {
public class LuaQualitySettings{
  /// <summary>
  /// This field holds a reference to the same dictionary object as LuaStatic.objs, so lookups here
  /// see entries stored through LuaStatic; keys are userdata pointers widened to long.
  /// </summary>
  public static readonly Dictionary<long, object> objs = LuaStatic.objs;
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int get_names(IntPtr L) {
    // Builds a 1-based Lua array of the quality level names and returns it as the single result;
    // with no names the table stays empty.
    int pos = 0;
    LuaDLL.lua_newtable(L);
    foreach(string item in UnityEngine.QualitySettings.names)
    {
      LuaDLL.lua_pushstring(L, item);
      pos = pos + 1;
      // Trace for the first name "Low": the stack is table,"Low"; pushing 1 gives table,"Low",1;
      // the insert moves 1 under the string, giving table,1,"Low"; settable at -3 then stores
      // t[1]="Low" and pops both, leaving only the table.
      LuaDLL.lua_pushnumber(L,pos);
      LuaDLL.lua_insert(L,-2);
      LuaDLL.lua_settable(L,-3);
    }
    // The count tells Lua how many values on top of the stack are results, here the table alone.
    return 1;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int get_currentLevel(IntPtr L) {
    // Getters push exactly one value and return 1; enum values are cast to their integer number,
    // so Lua compares them against plain numbers.
    LuaDLL.lua_pushinteger(L, (int)UnityEngine.QualitySettings.currentLevel);
    return 1;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int set_currentLevel(IntPtr L) {
    // Setters take the new value as argument 1, with no self argument before it, and return 0
    // results. lua_tointeger gives 0 for a value that is not a number, and the C# enum cast
    // accepts any integer.
    UnityEngine.QualitySettings.currentLevel = (UnityEngine.QualityLevel)LuaDLL.lua_tointeger(L, 1);
    return 0;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int get_pixelLightCount(IntPtr L) {
    LuaDLL.lua_pushinteger(L, UnityEngine.QualitySettings.pixelLightCount);
    return 1;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int set_pixelLightCount(IntPtr L) {
    // The integer read from Lua is narrowed to int by the cast before it is assigned.
    UnityEngine.QualitySettings.pixelLightCount = (int)LuaDLL.lua_tointeger(L, 1);
    return 0;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int get_shadowProjection(IntPtr L) {
    LuaDLL.lua_pushinteger(L, (int)UnityEngine.QualitySettings.shadowProjection);
    return 1;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int set_shadowProjection(IntPtr L) {
    UnityEngine.QualitySettings.shadowProjection = (UnityEngine.ShadowProjection)LuaDLL.lua_tointeger(L, 1);
    return 0;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int get_shadowCascades(IntPtr L) {
    LuaDLL.lua_pushinteger(L, UnityEngine.QualitySettings.shadowCascades);
    return 1;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int set_shadowCascades(IntPtr L) {
    UnityEngine.QualitySettings.shadowCascades = (int)LuaDLL.lua_tointeger(L, 1);
    return 0;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int get_shadowDistance(IntPtr L) {
    // The float property reaches Lua as a Lua number; the matching setter narrows it back with a
    // (float) cast.
    LuaDLL.lua_pushnumber(L, UnityEngine.QualitySettings.shadowDistance);
    return 1;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int set_shadowDistance(IntPtr L) {
    UnityEngine.QualitySettings.shadowDistance = (float)LuaDLL.lua_tonumber(L, 1);
    return 0;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int get_masterTextureLimit(IntPtr L) {
    LuaDLL.lua_pushinteger(L, UnityEngine.QualitySettings.masterTextureLimit);
    return 1;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int set_masterTextureLimit(IntPtr L) {
    UnityEngine.QualitySettings.masterTextureLimit = (int)LuaDLL.lua_tointeger(L, 1);
    return 0;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int get_anisotropicFiltering(IntPtr L) {
    LuaDLL.lua_pushinteger(L, (int)UnityEngine.QualitySettings.anisotropicFiltering);
    return 1;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int set_anisotropicFiltering(IntPtr L) {
    UnityEngine.QualitySettings.anisotropicFiltering = (UnityEngine.AnisotropicFiltering)LuaDLL.lua_tointeger(L, 1);
    return 0;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int get_lodBias(IntPtr L) {
    // Same float pattern as shadowDistance: read as a Lua number, written back through a (float)
    // cast.
    LuaDLL.lua_pushnumber(L, UnityEngine.QualitySettings.lodBias);
    return 1;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int set_lodBias(IntPtr L) {
    UnityEngine.QualitySettings.lodBias = (float)LuaDLL.lua_tonumber(L, 1);
    return 0;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int get_maximumLODLevel(IntPtr L) {
    LuaDLL.lua_pushinteger(L, UnityEngine.QualitySettings.maximumLODLevel);
    return 1;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int set_maximumLODLevel(IntPtr L) {
    UnityEngine.QualitySettings.maximumLODLevel = (int)LuaDLL.lua_tointeger(L, 1);
    return 0;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int get_particleRaycastBudget(IntPtr L) {
    LuaDLL.lua_pushinteger(L, UnityEngine.QualitySettings.particleRaycastBudget);
    return 1;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int set_particleRaycastBudget(IntPtr L) {
    UnityEngine.QualitySettings.particleRaycastBudget = (int)LuaDLL.lua_tointeger(L, 1);
    return 0;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int get_softVegetation(IntPtr L) {
    // The property is returned as a real Lua boolean, not as 0 or 1.
    LuaDLL.lua_pushboolean(L, UnityEngine.QualitySettings.softVegetation);
    return 1;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int set_softVegetation(IntPtr L) {
    // Under Lua truthiness only nil and false read as false, so passing the number 0 turns the
    // property on.
    UnityEngine.QualitySettings.softVegetation = LuaDLL.lua_toboolean(L, 1);
    return 0;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int get_maxQueuedFrames(IntPtr L) {
    LuaDLL.lua_pushinteger(L, UnityEngine.QualitySettings.maxQueuedFrames);
    return 1;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int set_maxQueuedFrames(IntPtr L) {
    UnityEngine.QualitySettings.maxQueuedFrames = (int)LuaDLL.lua_tointeger(L, 1);
    return 0;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int get_vSyncCount(IntPtr L) {
    LuaDLL.lua_pushinteger(L, UnityEngine.QualitySettings.vSyncCount);
    return 1;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int set_vSyncCount(IntPtr L) {
    UnityEngine.QualitySettings.vSyncCount = (int)LuaDLL.lua_tointeger(L, 1);
    return 0;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int get_antiAliasing(IntPtr L) {
    LuaDLL.lua_pushinteger(L, UnityEngine.QualitySettings.antiAliasing);
    return 1;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int set_antiAliasing(IntPtr L) {
    UnityEngine.QualitySettings.antiAliasing = (int)LuaDLL.lua_tointeger(L, 1);
    return 0;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int get_desiredColorSpace(IntPtr L) {
    // desiredColorSpace and activeColorSpace are read-only here: Register installs no setter for
    // either.
    LuaDLL.lua_pushinteger(L, (int)UnityEngine.QualitySettings.desiredColorSpace);
    return 1;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int get_activeColorSpace(IntPtr L) {
    LuaDLL.lua_pushinteger(L, (int)UnityEngine.QualitySettings.activeColorSpace);
    return 1;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int get_blendWeights(IntPtr L) {
    LuaDLL.lua_pushinteger(L, (int)UnityEngine.QualitySettings.blendWeights);
    return 1;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int set_blendWeights(IntPtr L) {
    UnityEngine.QualitySettings.blendWeights = (UnityEngine.BlendWeights)LuaDLL.lua_tointeger(L, 1);
    return 0;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int GetQualityLevel(IntPtr L) {
    // Returns the index of the current quality level as an integer.
    int tmp0 = UnityEngine.QualitySettings.GetQualityLevel();
    LuaDLL.lua_pushinteger(L, tmp0);
    return 1;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int SetQualityLevel(IntPtr L) {
    // Two-argument form: argument 1 is the level index and argument 2 the flag; a missing second
    // argument is nil and reads as false.
    int tmp0 = 0;
    tmp0 = (int)LuaDLL.lua_tointeger(L, 1);
    bool tmp1 = false;
    tmp1 = LuaDLL.lua_toboolean(L, 2);
    UnityEngine.QualitySettings.SetQualityLevel(tmp0, tmp1);
    return 0;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int SetQualityLevel_2(IntPtr L) {
    // Lua has no overloading, so the one-argument Unity overload is registered under the separate
    // name SetQualityLevel_2.
    int tmp0 = 0;
    tmp0 = (int)LuaDLL.lua_tointeger(L, 1);
    UnityEngine.QualitySettings.SetQualityLevel(tmp0);
    return 0;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int IncreaseLevel(IntPtr L) {
    bool tmp0 = false;
    // Argument 1 is passed to Unity as the bool; the _2 variant below calls the overload without
    // it.
    tmp0 = LuaDLL.lua_toboolean(L, 1);
    UnityEngine.QualitySettings.IncreaseLevel(tmp0);
    return 0;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int IncreaseLevel_2(IntPtr L) {
    UnityEngine.QualitySettings.IncreaseLevel();
    return 0;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int DecreaseLevel(IntPtr L) {
    // Same split as IncreaseLevel: this form reads argument 1 as the bool, DecreaseLevel_2 calls
    // the overload with no argument.
    bool tmp0 = false;
    tmp0 = LuaDLL.lua_toboolean(L, 1);
    UnityEngine.QualitySettings.DecreaseLevel(tmp0);
    return 0;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int DecreaseLevel_2(IntPtr L) {
    UnityEngine.QualitySettings.DecreaseLevel();
    return 0;
  }
  [MonoPInvokeCallback(typeof(lua_CFunction))]
  public static int get_isnil(IntPtr L) {
    // Reports whether argument 1 has no live object behind it: the userdata pointer is the key
    // into objs, a missing key yields true, and a found entry yields true only if it is null.
    System.IntPtr tmp0 = LuaDLL.lua_touserdata(L, 1);
    UnityEngine.QualitySettings tmp1 = null;
    object tmp2 = null;
    if(objs.TryGetValue(tmp0.ToInt64(), out tmp2))
    {
      // The cast throws InvalidCastException if the stored object is not a QualitySettings.
      tmp1=(UnityEngine.QualitySettings)tmp2;
      LuaDLL.lua_pushboolean(L, tmp1==null);
    }
    else
    {
      LuaDLL.lua_pushboolean(L, true);
    }
    return 1;
  }
  public static void Register(IntPtr L) {
    // Each pair below pushes a callback and then sets it at -2, which stores it in the new table
    // and pops it, so the table stays on top of the stack throughout.
    LuaDLL.lua_newtable(L); 
      LuaDLL.lua_pushstdcallcfunction(L,get_names); 
      LuaDLL.lua_setfield(L,-2,"get_names");
      LuaDLL.lua_pushstdcallcfunction(L,get_currentLevel); 
      LuaDLL.lua_setfield(L,-2,"get_currentLevel");
      LuaDLL.lua_pushstdcallcfunction(L,set_currentLevel); 
      LuaDLL.lua_setfield(L,-2,"set_currentLevel");
      LuaDLL.lua_pushstdcallcfunction(L,get_pixelLightCount); 
      LuaDLL.lua_setfield(L,-2,"get_pixelLightCount");
      LuaDLL.lua_pushstdcallcfunction(L,set_pixelLightCount); 
      LuaDLL.lua_setfield(L,-2,"set_pixelLightCount");
      LuaDLL.lua_pushstdcallcfunction(L,get_shadowProjection); 
      LuaDLL.lua_setfield(L,-2,"get_shadowProjection");
      LuaDLL.lua_pushstdcallcfunction(L,set_shadowProjection); 
      LuaDLL.lua_setfield(L,-2,"set_shadowProjection");
      LuaDLL.lua_pushstdcallcfunction(L,get_shadowCascades); 
      LuaDLL.lua_setfield(L,-2,"get_shadowCascades");
      LuaDLL.lua_pushstdcallcfunction(L,set_shadowCascades); 
      LuaDLL.lua_setfield(L,-2,"set_shadowCascades");
      LuaDLL.lua_pushstdcallcfunction(L,get_shadowDistance); 
      LuaDLL.lua_setfield(L,-2,"get_shadowDistance");
      LuaDLL.lua_pushstdcallcfunction(L,set_shadowDistance); 
      LuaDLL.lua_setfield(L,-2,"set_shadowDistance");
      LuaDLL.lua_pushstdcallcfunction(L,get_masterTextureLimit); 
      LuaDLL.lua_setfield(L,-2,"get_masterTextureLimit");
      LuaDLL.lua_pushstdcallcfunction(L,set_masterTextureLimit); 
      LuaDLL.lua_setfield(L,-2,"set_masterTextureLimit");
      LuaDLL.lua_pushstdcallcfunction(L,get_anisotropicFiltering); 
      LuaDLL.lua_setfield(L,-2,"get_anisotropicFiltering");
      LuaDLL.lua_pushstdcallcfunction(L,set_anisotropicFiltering); 
      LuaDLL.lua_setfield(L,-2,"set_anisotropicFiltering");
      LuaDLL.lua_pushstdcallcfunction(L,get_lodBias); 
      LuaDLL.lua_setfield(L,-2,"get_lodBias");
      LuaDLL.lua_pushstdcallcfunction(L,set_lodBias); 
      LuaDLL.lua_setfield(L,-2,"set_lodBias");
      LuaDLL.lua_pushstdcallcfunction(L,get_maximumLODLevel); 
      LuaDLL.lua_setfield(L,-2,"get_maximumLODLevel");
      LuaDLL.lua_pushstdcallcfunction(L,set_maximumLODLevel); 
      LuaDLL.lua_setfield(L,-2,"set_maximumLODLevel");
      LuaDLL.lua_pushstdcallcfunction(L,get_particleRaycastBudget); 
      LuaDLL.lua_setfield(L,-2,"get_particleRaycastBudget");
      LuaDLL.lua_pushstdcallcfunction(L,set_particleRaycastBudget); 
      LuaDLL.lua_setfield(L,-2,"set_particleRaycastBudget");
      LuaDLL.lua_pushstdcallcfunction(L,get_softVegetation); 
      LuaDLL.lua_setfield(L,-2,"get_softVegetation");
      LuaDLL.lua_pushstdcallcfunction(L,set_softVegetation); 
      LuaDLL.lua_setfield(L,-2,"set_softVegetation");
      LuaDLL.lua_pushstdcallcfunction(L,get_maxQueuedFrames); 
      LuaDLL.lua_setfield(L,-2,"get_maxQueuedFrames");
      LuaDLL.lua_pushstdcallcfunction(L,set_maxQueuedFrames); 
      LuaDLL.lua_setfield(L,-2,"set_maxQueuedFrames");
      LuaDLL.lua_pushstdcallcfunction(L,get_vSyncCount); 
      LuaDLL.lua_setfield(L,-2,"get_vSyncCount");
      LuaDLL.lua_pushstdcallcfunction(L,set_vSyncCount); 
      LuaDLL.lua_setfield(L,-2,"set_vSyncCount");
      LuaDLL.lua_pushstdcallcfunction(L,get_antiAliasing); 
      LuaDLL.lua_setfield(L,-2,"get_antiAliasing");
      LuaDLL.lua_pushstdcallcfunction(L,set_antiAliasing); 
      LuaDLL.lua_setfield(L,-2,"set_antiAliasing");
      LuaDLL.lua_pushstdcallcfunction(L,get_desiredColorSpace); 
      LuaDLL.lua_setfield(L,-2,"get_desiredColorSpace");
      LuaDLL.lua_pushstdcallcfunction(L,get_activeColorSpace); 
      LuaDLL.lua_setfield(L,-2,"get_activeColorSpace");
      LuaDLL.lua_pushstdcallcfunction(L,get_blendWeights); 
      LuaDLL.lua_setfield(L,-2,"get_blendWeights");
      LuaDLL.lua_pushstdcallcfunction(L,set_blendWeights); 
      LuaDLL.lua_setfield(L,-2,"set_blendWeights");
      LuaDLL.lua_pushstdcallcfunction(L,GetQualityLevel); 
      LuaDLL.lua_setfield(L,-2,"GetQualityLevel");
      LuaDLL.lua_pushstdcallcfunction(L,SetQualityLevel); 
      LuaDLL.lua_setfield(L,-2,"SetQualityLevel");
      LuaDLL.lua_pushstdcallcfunction(L,SetQualityLevel_2); 
      LuaDLL.lua_setfield(L,-2,"SetQualityLevel_2");
      LuaDLL.lua_pushstdcallcfunction(L,IncreaseLevel); 
      LuaDLL.lua_setfield(L,-2,"IncreaseLevel");
      LuaDLL.lua_pushstdcallcfunction(L,IncreaseLevel_2); 
      LuaDLL.lua_setfield(L,-2,"IncreaseLevel_2");
      LuaDLL.lua_pushstdcallcfunction(L,DecreaseLevel); 
      LuaDLL.lua_setfield(L,-2,"DecreaseLevel");
      LuaDLL.lua_pushstdcallcfunction(L,DecreaseLevel_2); 
      LuaDLL.lua_setfield(L,-2,"DecreaseLevel_2");
      LuaDLL.lua_pushstdcallcfunction(L,get_isnil); 
      LuaDLL.lua_setfield(L,-2,"get_isnil");
      // The "unbind" entry points at LuaStatic.removeGameObjectFrameCache rather than at a method
      // of this class.
      LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.removeGameObjectFrameCache); 
      LuaDLL.lua_setfield(L,-2,"unbind");
    // The copy is consumed by setglobal, so the method table is still on the stack for the steps
    // below.
    LuaDLL.lua_pushvalue(L,-1);
    LuaDLL.lua_setglobal(L,"mtQualitySettings");
    // A second table whose __index is the method table; setglobal pops it as mtpQualitySettings,
    // and the final pop removes the method table, leaving the stack as it was before the call.
    LuaDLL.lua_newtable(L);
    LuaDLL.lua_pushvalue(L,-2);
    LuaDLL.lua_setfield(L,-2,"__index");
    LuaDLL.lua_setglobal(L,"mtpQualitySettings");
    LuaDLL.lua_pop(L,1);
  }
  public static void SetMtLink(IntPtr L)
  {
    // Stack after these two calls: mtQualitySettings, mtpObject; setmetatable pops mtpObject and
    // makes it the metatable of mtQualitySettings.
    LuaDLL.lua_getglobal(L, "mtQualitySettings");
    LuaDLL.lua_getglobal(L, "mtpObject");
    LuaDLL.lua_setmetatable(L,-2);
    // This table, which carries the name and the __gc handler LuaStatic.GameObjectGC, ends up as
    // the global QualitySettings.
    LuaDLL.lua_newtable(L);
    LuaDLL.lua_pushstring(L,"QualitySettings"); 
    LuaDLL.lua_setfield(L,-2,"name");
    LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.GameObjectGC); 
    LuaDLL.lua_setfield(L,-2,"__gc"); 
    // Stack is now mtQualitySettings, named table, new table; each pushvalue at -4 below copies
    // one of them, in that order, after the createcstable function.
    LuaDLL.lua_newtable(L); 
    LuaDLL.lua_getglobal(L,"createcstable");
    LuaDLL.lua_pushvalue(L,-4);
    LuaDLL.lua_pushvalue(L,-4);
    LuaDLL.lua_pushvalue(L,-4);
    // pcall pops the function and its three arguments, asking for no results, so the three tables
    // stay on the stack.
    LuaDLL.lua_pcall(L, 3, 0, 0);
    // Pops the third table and sets it as the metatable of the named table; setglobal then pops
    // the named table as QualitySettings, and the last pop removes mtQualitySettings.
    LuaDLL.lua_setmetatable(L,-2);
    LuaDLL.lua_setglobal(L, "QualitySettings");
    LuaDLL.lua_pop(L,1);
  }
}
}
