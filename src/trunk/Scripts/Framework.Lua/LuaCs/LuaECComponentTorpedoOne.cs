/*
 * Exposes ECComponentTorpedoOne to Lua as static lua_CFunction wrappers. Each wrapper resolves the
 * component from argument 1, converts the remaining arguments and forwards the call, raising a Lua
 * error when no component is bound. Register builds the method table and publishes it as
 * mtECComponentTorpedoOne, together with mtpECComponentTorpedoOne, whose __index points at it.
 * SetMtLink then chains that method table to mtpMonoBehaviour and builds the ECComponentTorpedoOne
 * global through createcstable, so Register must run first. get_isnil reads the object dictionary
 * that these binding classes share through LuaStatic.objs.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using AOT;
    using UnityEngine;
    
    public class LuaECComponentTorpedoOne
    {
        /// <summary>
        /// Aliases the one LuaStatic.objs dictionary instead of copying it, so lookups here see
        /// every entry stored through it; keys are userdata addresses widened to long.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        
        public LuaECComponentTorpedoOne()
        {
        }
        
        /// <summary>
        /// The int returned is the number of results left for Lua, so 0 for this setter; argument 1
        /// is the component and argument 2 the flag.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int setEnable(IntPtr L)
        {
            ECComponentTorpedoOne get;
            get = Funcs.GetObj(L, 1) as ECComponentTorpedoOne;
            if (get == null)
            {
                // No component came back for argument 1: log a traceback tagged "nullobj call" and
                // raise a Lua error rather than calling through a null reference.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            else
            {
                // lua_toboolean follows Lua truthiness, where only nil and false give false, so an
                // omitted argument disables and a numeric 0 enables.
                get.setEnable(LuaDLL.lua_toboolean(L, 2));
                return 0;
            }
        }
        
        /// <summary>
        /// Expects the component, a Vector3 at argument 2 and five numbers at arguments 3 to 7,
        /// passed on to setTopVertex in that order.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int setTopVertex(IntPtr L)
        {
            ECComponentTorpedoOne get;
		    Vector3 param;
            float number;
		    float number1;
		    float number2;
		    float number3;
		    float number4;
            get = Funcs.GetObj(L, 1) as ECComponentTorpedoOne;
            if (get == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            else
            {
                param = new Vector3();
                Vector3 vector3 = new Vector3();
                vector3 = LuaStatic.ReadVector3FromLua(L, 2);
                param = vector3;
                // lua_tonumber yields 0 for a missing or non-numeric argument, so omitted trailing
                // values reach setTopVertex as 0f; each double is narrowed to float.
                number = (float)LuaDLL.lua_tonumber(L, 3);
                number1 = (float)LuaDLL.lua_tonumber(L, 4);
                number2 = (float)LuaDLL.lua_tonumber(L, 5);
                number3 = (float)LuaDLL.lua_tonumber(L, 6);
                number4 = (float)LuaDLL.lua_tonumber(L, 7);
                get.setTopVertex(param, number, number1, number2, number3, number4);
                return 0;
            }
        }
        
        /// <summary>
        /// Looks the userdata address up in objs directly and pushes true when the key is absent or
        /// maps to null, without raising an error, so scripts can test a handle before calling the
        /// other wrappers.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr intPtr;
            ECComponentTorpedoOne eCComponentTorpedoOne = null;
            object obj = null;
            intPtr = LuaDLL.lua_touserdata(L, 1);
            if (LuaECComponentTorpedoOne.objs.TryGetValue(intPtr.ToInt64(), out obj))
            {
                eCComponentTorpedoOne = (ECComponentTorpedoOne)obj;

            }
            if (eCComponentTorpedoOne == null)
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, false);
            }
            return 1;
        }
        
        public static void Register(IntPtr L)
        {
            // Builds the method table; each setfield pops the function just pushed, leaving the
            // table on top for the next entry.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentTorpedoOne.setEnable));
            LuaDLL.lua_setfield(L, -2, "setEnable");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentTorpedoOne.setTopVertex));
            LuaDLL.lua_setfield(L, -2, "setTopVertex");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentTorpedoOne.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind is served by the shared LuaStatic.removeGameObjectFrameCache rather than by a
            // method of this class.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Publishes the method table as mtECComponentTorpedoOne through a copy, keeping the
            // original on the stack for the next step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECComponentTorpedoOne");
            // The mtp table is a separate table whose __index is the method table, so any value
            // using it as a metatable finds these functions by field lookup; the final pop
            // restores the stack to its entry height.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpECComponentTorpedoOne");
            LuaDLL.lua_pop(L, 1);
        }
        
        public static void SetMtLink(IntPtr L)
        {
            // Relies on the globals created by Register for this type and for MonoBehaviour;
            // making mtpMonoBehaviour the method table's metatable lets names missing here fall
            // back to the MonoBehaviour functions.
            LuaDLL.lua_getglobal(L, "mtECComponentTorpedoOne");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            // Builds a second table holding the type name and the __gc handler; it ends up as the
            // ECComponentTorpedoOne global.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ECComponentTorpedoOne");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each pushvalue(-4) reaches one slot deeper as the stack grows, so the three pushes
            // copy the method table, the name table and the new empty table, calling
            // createcstable(methods, nameTable, empty) with no results kept.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Makes the table that createcstable filled the metatable of the name table, publishes
            // the name table as ECComponentTorpedoOne, and then pops the method table to balance
            // the stack.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "ECComponentTorpedoOne");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
