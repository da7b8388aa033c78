/*
 * Wraps a byte array in the ByteArray holder and lets Lua read it: get_bytes returns the contents
 * as a Lua string together with the length. Register builds the method tables mtByteArray and
 * mtpByteArray. SetMtLink, called after Register, publishes the global ByteArray without chaining
 * mtByteArray to any parent table.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ByteArray
{
    public byte[] bytes;
    public ByteArray(byte[] bs)
    {
        // Keeps the caller's array reference rather than a copy, so later changes to that array
        // show up in get_bytes.
        this.bytes = bs;
    }
}
namespace LuaInterface
{
    public class LuaByteArray
    {
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        public static void Register(System.IntPtr L)
        {
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_bytes));
            LuaDLL.lua_setfield(L, -2, "get_bytes");

            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtByteArray");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpByteArray");

            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(System.IntPtr L)
        {
            // No metatable is set on mtByteArray here, so only unbind and get_bytes resolve
            // through it.
            LuaDLL.lua_getglobal(L, "mtByteArray");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ByteArray");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "ByteArray");
            LuaDLL.lua_pop(L, 1);
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_bytes(System.IntPtr L)
        {
            try
            {
                System.IntPtr obj = LuaDLL.lua_touserdata(L, 1);
                ByteArray agent = null;
                object agentobj = null;
                // If no object is recorded for the userdata at index 1, this raises a Lua error
                // with a traceback instead of reading.
                if (LuaStatic.GetObj(obj, out agentobj))
                {
                    agent = (ByteArray)agentobj;
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }


                // Pushes the bytes as one Lua string followed by its length, so the callback
                // returns 2: an array {1,2,3} gives a 3-byte string and 3.
                LuaDLL.lua_pushlstring(L, agent.bytes);
                LuaDLL.lua_pushinteger(L, agent.bytes.Length);

                return 2;
            }
            catch (Exception e)
            {
                // Any exception, such as a failed cast to ByteArray, becomes a Lua error carrying
                // the exception text.
                string str = e.ToString();
                LuaStatic.traceback(L, str);
                LuaDLL.lua_error(L);
                return 1;
            }
        }


    }
}
