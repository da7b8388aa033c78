/*
 * Converts values between the Lua stack and C# objects in both directions. GetObj reads a stack
 * slot by its Lua type: numbers, strings, booleans and light userdata map directly, full userdata
 * is looked up in LuaStatic.objs by its pointer address, and a table is accepted only when its
 * metatable's "__wlua_sp_type" field names a registered reader. AddObj goes the other way, pushing
 * null as nil, known primitive and Unity value types through a per-type adder, and anything else
 * through LuaStatic.AddGameObject2Lua. Both lookup dictionaries are static and built on first use.
 */
using LuaInterface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface {
    public class LUACALLBACKFUNC {
        public int funcRef;
        public LUACALLBACKFUNC(int func = -2) { funcRef = func; }
    }

    public class Funcs {

        static Dictionary<string, Func<IntPtr, int, object>> s_specialTableGetterMap;
        static Dictionary<Type, Action<IntPtr, object>> s_specialTypeAdderMap;

        static Dictionary<string, Func<IntPtr, int, object>> MakeSpecialTypeGetter() {
            var dict = new Dictionary<string, Func<IntPtr, int, object>>();
            dict["Vector2"] = (L, index) => LuaStatic.ReadVector2FromLua(L, index);
            dict["Vector3"] = (L, index) => LuaStatic.ReadVector3FromLua(L, index);
            dict["Vector4"] = (L, index) => LuaStatic.ReadVector4FromLua(L, index);
            dict["Rect"] = (L, index) => LuaStatic.ReadRectFromLua(L, index);

            return dict;
        }


        // attempt to detect wlua special type
        static string GetTableSpecialType(IntPtr L, int index) {
            // The saved top is restored on every exit, so the metatable and field pushed below
            // never stay on the caller's stack.
            int top = LuaDLL.lua_gettop(L);

            // When lua_getmetatable returns 0 nothing was pushed; resetting to the saved top is
            // harmless in that case too.
            if (LuaDLL.lua_getmetatable(L, index) == 0 || !LuaDLL.lua_istable(L, -1)) {
                LuaDLL.lua_settop(L, top);
                return null;
            }

            LuaDLL.lua_getfield(L, -1, "__wlua_sp_type");
            if (!LuaDLL.lua_isstring(L, -1)) {
                LuaDLL.lua_settop(L, top);
                return null;
            }

            string str = LuaDLL.lua_tostring(L, -1);
            LuaDLL.lua_settop(L, top);
            return str;
        }

        public static object GetObj(IntPtr L, int index) {
            LuaTypes type = LuaDLL.lua_type(L, index);
            switch (type) {
                case LuaTypes.LUA_TNIL: return null;
                // lua_tonumber yields a double, so every Lua number comes back boxed as double,
                // e.g. 3 becomes 3.0.
                case LuaTypes.LUA_TNUMBER: return LuaDLL.lua_tonumber(L, index);
                case LuaTypes.LUA_TSTRING: return LuaDLL.lua_tostring(L, index);
                case LuaTypes.LUA_TBOOLEAN: return LuaDLL.lua_toboolean(L, index);
                case LuaTypes.LUA_TUSERDATA:
                    IntPtr ptr = LuaDLL.lua_touserdata(L, index);
                    object obj;
                    // Full userdata is matched by its address as a long key; userdata with no
                    // entry in that map falls through to an argument error.
                    if (LuaStatic.objs.TryGetValue(ptr.ToInt64(), out obj)) {
                        return obj;
                    }
                    LuaDLL.luaL_argerror(L, index, "GetObj: obj not exist");
                    return null;
                case LuaTypes.LUA_TLIGHTUSERDATA: return LuaDLL.lua_touserdata(L, index);
                case LuaTypes.LUA_TTABLE: {
                        if (s_specialTableGetterMap == null)
                            s_specialTableGetterMap = MakeSpecialTypeGetter();

                        string tableSpecialType = GetTableSpecialType(L, index);
                        // An empty type name is rejected the same way as a missing one.
                        if (string.IsNullOrEmpty(tableSpecialType)) {
                            LuaDLL.luaL_argerror(L, index, string.Format("GetObj: table with no wlua special type"));
                            return null;
                        }

                        Func<IntPtr, int, object> getter;
                        // Names must match exactly, so only "Vector2", "Vector3", "Vector4" and
                        // "Rect" have readers.
                        if (s_specialTableGetterMap.TryGetValue(tableSpecialType, out getter))
                            return getter(L, index);

                        LuaDLL.luaL_argerror(L, index, string.Format("GetObj: table with invalid wlua special type: {0}", tableSpecialType));
                        return null;
                    }
                default:
                    LuaDLL.luaL_argerror(L, index, string.Format("GetObj: has wrong value type: {0}", LuaDLL.luaL_typename(L, index)));
                    return null;
            }
        }


        //------------------------------------AddObj begin-----------------------------------------
        static Dictionary<Type, Action<IntPtr, object>> MakeSpecialTypeAdder() {
            var dict = new Dictionary<Type, Action<IntPtr, object>>();
            // Each numeric case widens to a double for lua_pushnumber; a char pushes its code,
            // e.g. 'A' becomes 65. Types without an entry here, such as long, decimal or enums,
            // are not pushed as numbers.
            dict[typeof(sbyte)] = (L, obj) => LuaDLL.lua_pushnumber(L, (sbyte)obj);
            dict[typeof(byte)] = (L, obj) => LuaDLL.lua_pushnumber(L, (byte)obj);
            dict[typeof(Int16)] = (L, obj) => LuaDLL.lua_pushnumber(L, (short)obj);
            dict[typeof(UInt16)] = (L, obj) => LuaDLL.lua_pushnumber(L, (ushort)obj);
            dict[typeof(Int32)] = (L, obj) => LuaDLL.lua_pushnumber(L, (int)obj);
            dict[typeof(UInt32)] = (L, obj) => LuaDLL.lua_pushnumber(L, (uint)obj);
            dict[typeof(Char)] = (L, obj) => LuaDLL.lua_pushnumber(L, (char)obj);
            dict[typeof(Single)] = (L, obj) => LuaDLL.lua_pushnumber(L, (float)obj);
            dict[typeof(Double)] = (L, obj) => LuaDLL.lua_pushnumber(L, (double)obj);
            dict[typeof(Boolean)] = (L, obj) => LuaDLL.lua_pushboolean(L, (bool)obj);
            dict[typeof(String)] = (L, obj) => LuaDLL.lua_pushstring(L, (string)obj);
            dict[typeof(IntPtr)] = (L, obj) => LuaDLL.lua_pushlightuserdata(L, (IntPtr)obj);

            dict[typeof(Vector2)] = (L, obj) => LuaStatic.WriteVector2ToLua(L, (Vector2)obj);
            dict[typeof(Vector3)] = (L, obj) => LuaStatic.WriteVector3ToLua(L, (Vector3)obj);
            dict[typeof(Vector4)] = (L, obj) => LuaStatic.WriteVector4ToLua(L, (Vector4)obj);
            dict[typeof(Rect)] = (L, obj) => LuaStatic.WriteRectToLua(L, (Rect)obj);

            return dict;
        }

        public static void AddObj(IntPtr L, object obj) {
            if (s_specialTypeAdderMap == null)
                s_specialTypeAdderMap = MakeSpecialTypeAdder();

            // Null has to be handled before the lookup because obj.GetType() is called on it next.
            if(obj == null) {
                LuaDLL.lua_pushnil(L);
                return;
            }

            Action<IntPtr, object> adder;
            // The lookup uses the exact runtime type, so a derived type or boxed enum misses and
            // goes to AddGameObject2Lua.
            if (s_specialTypeAdderMap.TryGetValue(obj.GetType(), out adder)) {
                adder(L, obj);
                return;
            }

            LuaStatic.AddGameObject2Lua(L, obj);
        }
        //--------------------------------AddObj end-----------------------------------------
    }
}
