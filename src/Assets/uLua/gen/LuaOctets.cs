/*
 * Binds GNET.Common.Octets to Lua with the same table layout as the other bindings: Register fills
 * global mtOctets and an mtpOctets wrapper, and SetMtLink, run afterwards, publishes global
 * Octets. The Octets and fromString callbacks create new instances and push them under the
 * "Octets" metatable. getBytes and replace find their receiver by looking up slot 1's userdata
 * address in objs, so an unregistered userdata raises a Lua error. Byte data crosses to Lua as
 * length-counted strings.
 */
namespace LuaInterface
{
    using GNET.Common;
    using LuaInterface;
    using System;
    using System.Collections.Generic;

    public class LuaOctets
    {
        /// <summary>
        /// Shared reference to LuaStatic.objs, the address-to-object map also used by the other
        /// bindings.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int getStringUnicode(IntPtr L)
        {
            // The "as" cast maps both non-Octets values and missing objects to the same "nullobj
            // call" error.
            Octets octets = Funcs.GetObj(L, 1) as Octets;
            if (octets == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string stringUnicode = octets.getStringUnicode();
            LuaDLL.lua_pushstring(L, stringUnicode);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int setStringUnicode(IntPtr L)
        {
            Octets octets = Funcs.GetObj(L, 1) as Octets;
            if (octets == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string istr = null;
            // The string comes from slot 2 and is passed to Octets.setStringUnicode unchanged,
            // including when lua_tostring yields null for a non-string.
            istr = LuaDLL.lua_tostring(L, 2);
            octets.setStringUnicode(istr);
            return 0;
        }

        /// <summary>
        /// Ignores all Lua arguments and pushes a freshly constructed, default Octets under the
        /// "Octets" metatable.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Octets(IntPtr L)
        {
            Octets octets = new Octets();
            LuaStatic.addGameObject2Lua(L, octets, "Octets");
            return 1;
        }

        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaOctets.getStringUnicode));
            LuaDLL.lua_setfield(L, -2, "getStringUnicode");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaOctets.setStringUnicode));
            LuaDLL.lua_setfield(L, -2, "setStringUnicode");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaOctets.Octets));
            LuaDLL.lua_setfield(L, -2, "Octets");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaOctets.getBytes));
            LuaDLL.lua_setfield(L, -2, "getBytes");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaOctets.replace));
            LuaDLL.lua_setfield(L, -2, "replace");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaOctets.fromString));
            LuaDLL.lua_setfield(L, -2, "fromString");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtOctets");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpOctets");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Same stack sequence as the Object binding: createcstable(mtOctets, M, E) runs, E becomes
        /// M's metatable, and M becomes global Octets carrying the GameObjectGC __gc hook.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtOctets");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "Octets");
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
            LuaDLL.lua_setglobal(L, "Octets");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// The hard cast throws for a non-Octets entry, and the catch turns that into a traced Lua
        /// error. The bytes are pushed with an explicit length, so embedded zero bytes survive in
        /// the Lua string.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int getBytes(IntPtr L)
        {
            try
            {
                IntPtr key = LuaDLL.lua_touserdata(L, 1);
                Octets iarg = null;
                object obj2 = null;
                if (!objs.TryGetValue(key.ToInt64(), out obj2))
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                iarg = (Octets) obj2;
                byte[] bytes = iarg.getBytes();
                LuaDLL.lua_pushlstring(L, bytes, bytes.Length);
                return 1;
            }
            catch (Exception exception)
            {
                string str = exception.ToString();
                LuaStatic.traceback(L, str);
            }
            LuaDLL.lua_error(L);
            return 1;
        }

        /// <summary>
        /// The source bytes come from slot 2, in one of two forms. A userdata is looked up in objs
        /// and must be a ByteArray, whose bytes field is used. Anything else is read as a raw Lua
        /// string.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int replace(IntPtr L)
        {
            try
            {
                IntPtr key = LuaDLL.lua_touserdata(L, 1);
                Octets iarg = null;
                object obj2 = null;
                if (!objs.TryGetValue(key.ToInt64(), out obj2))
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                iarg = (Octets) obj2;
                byte[] isrc = null;
                if (LuaDLL.lua_isuserdata(L, 2))
                {
                    ByteArray array = null;
                    IntPtr ptr2 = LuaDLL.lua_touserdata(L, 2);
                    array = (ByteArray) objs[ptr2.ToInt64()];
                    isrc = array.bytes;
                }
                else
                {
                    isrc = LuaDLL.lua_tolstring(L, 2);
                }
                Octets octets2 = iarg.replace(isrc);
                // The result of Octets.replace is pushed as its own userdata. Its metatable name
                // is its runtime type name unless slot 3 holds a string, and a null result is
                // pushed with an empty name.
                string metaTable = (octets2 == null) ? string.Empty : octets2.GetType().Name;
                if (LuaDLL.lua_isstring(L, 3))
                {
                    metaTable = LuaDLL.lua_tostring(L, 3);
                }
                if (octets2 == null)
                {
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                }
                else
                {
                    LuaStatic.addGameObject2Lua(L, octets2, metaTable);
                }
                objs[key.ToInt64()] = iarg;
                return 1;
            }
            catch (Exception exception)
            {
                string str = exception.ToString();
                LuaStatic.traceback(L, str);
            }
            LuaDLL.lua_error(L);
            return 1;
        }

        /// <summary>
        /// Reads the top of the stack, not slot 1, so a method-style call o:fromString("ab") uses
        /// "ab" and ignores o. The bytes go to the Octets constructor, and the new object is pushed
        /// under "Octets".
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int fromString(IntPtr L)
        {
            byte[] iarg = LuaDLL.lua_tolstring(L, -1);
            LuaStatic.addGameObject2Lua(L, new Octets(iarg), "Octets");
            return 1;
        }
    }
}
