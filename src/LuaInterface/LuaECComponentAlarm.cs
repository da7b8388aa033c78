/*
 * Binds ECComponentAlarm to Lua with the same callback pattern: each callback fetches the object
 * from stack slot 1, raises a Lua error when it is missing or of another type, then reads or
 * pushes values. Integer properties go through lua_tointeger and lua_pushinteger. Object arguments
 * are resolved through Funcs.GetObj, with Lua nil mapped to null. Register publishes the method
 * table as mtECComponentAlarm and an __index proxy as mtpECComponentAlarm. SetMtLink, which needs
 * those globals and mtpMonoBehaviour to exist already, chains the type to MonoBehaviour and
 * creates the global ECComponentAlarm class table through createcstable.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;

    public class LuaECComponentAlarm
    {
        /// <summary>
        /// Holds the same dictionary instance as LuaStatic.objs, so get_isnil looks up the entries
        /// LuaStatic keeps, keyed by a userdata pointer read as a long.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Pushes the value with lua_pushinteger and returns one result. Self is at index 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_PlaneAttackShowingIndex(IntPtr L)
        {
            // The as-cast makes both a missing object and an object of another type null, so both
            // end in the Lua error below.
            ECComponentAlarm obj = Funcs.GetObj(L, 1) as ECComponentAlarm;
            if (null == obj)
            {
                // Raises a Lua error carrying "nullobj call" and a traceback.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushinteger(L, obj.PlaneAttackShowingIndex);
            return 1;
        }

        /// <summary>
        /// The new value is at index 2, and lua_tointeger gives 0 for a value that is not a number.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_PlaneAttackShowingIndex(IntPtr L)
        {
            ECComponentAlarm obj = Funcs.GetObj(L, 1) as ECComponentAlarm;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Assigned without a cast, unlike PlaneMaxShowCount below.
            obj.PlaneAttackShowingIndex = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_PlaneUnAttackShowingIndex(IntPtr L)
        {
            ECComponentAlarm obj = Funcs.GetObj(L, 1) as ECComponentAlarm;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushinteger(L, obj.PlaneUnAttackShowingIndex);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_PlaneUnAttackShowingIndex(IntPtr L)
        {
            ECComponentAlarm obj = Funcs.GetObj(L, 1) as ECComponentAlarm;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Same conversion as set_PlaneAttackShowingIndex, so non-numeric input stores 0.
            obj.PlaneUnAttackShowingIndex = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_PlaneMaxShowCount(IntPtr L)
        {
            ECComponentAlarm obj = Funcs.GetObj(L, 1) as ECComponentAlarm;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushinteger(L, obj.PlaneMaxShowCount);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_PlaneMaxShowCount(IntPtr L)
        {
            ECComponentAlarm obj = Funcs.GetObj(L, 1) as ECComponentAlarm;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Explicitly cast to int before assignment.
            obj.PlaneMaxShowCount = (int)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }


        /// <summary>
        /// A present player is pushed with the type name "ECComponentPlayer". A null reference is
        /// pushed with no type name.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_cptHostPlayer(IntPtr L)
        {
            ECComponentAlarm obj = Funcs.GetObj(L, 1) as ECComponentAlarm;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // The null check chooses the branch, since no type name applies to a missing player.
            if (obj.cptHostPlayer == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else
            {
                LuaStatic.addGameObject2Lua(L, obj.cptHostPlayer, "ECComponentPlayer");
            }

            return 1;
        }

        /// <summary>
        /// A nil at slot 2 clears the reference; any other value is resolved through Funcs.GetObj.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_cptHostPlayer(IntPtr L)
        {
            ECComponentAlarm obj = Funcs.GetObj(L, 1) as ECComponentAlarm;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (!LuaDLL.lua_isnil(L, 2))
            {
                // A direct cast, unlike the as-cast used for self. An object of another type
                // throws InvalidCastException, while a null from GetObj passes through as null.
                obj.cptHostPlayer = (ECComponentPlayer)Funcs.GetObj(L, 2);
            } else
            {
                obj.cptHostPlayer = null;
            }

            return 0;
        }

        /// <summary>
        /// A nil argument becomes a null plane, which is still passed on. What RegPlane then does
        /// with null is left to ECComponentAlarm.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int RegPlane(IntPtr L)
        {
            ECComponentAlarm obj = Funcs.GetObj(L, 1) as ECComponentAlarm;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            ECComponentPlane plane = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                plane = (ECComponentPlane)Funcs.GetObj(L, 2);
            } else {
                plane = null;
            }

            obj.RegPlane(plane);
            return 0;
        }

        /// <summary>
        /// Resolves the plane argument exactly as RegPlane does, so Lua can pass the same handle to
        /// both calls.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int UnregPlane(IntPtr L)
        {
            ECComponentAlarm obj = Funcs.GetObj(L, 1) as ECComponentAlarm;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            ECComponentPlane plane = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                plane = (ECComponentPlane)Funcs.GetObj(L, 2);
            } else {
                plane = null;
            }

            obj.UnregPlane(plane);
            return 0;
        }

        /// <summary>
        /// Pushes true when slot 1's userdata pointer has no entry in objs. Otherwise it pushes the
        /// result of comparing the stored ECComponentAlarm with null through that type's ==
        /// operator.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr ud = LuaDLL.lua_touserdata(L, 1);
            ECComponentAlarm cs_o = null;
            object o_;
            if (objs.TryGetValue(ud.ToInt64(), out o_))
            {
                cs_o = ((ECComponentAlarm)o_);
                LuaDLL.lua_pushboolean(L, cs_o == null);
            } else {
                LuaDLL.lua_pushboolean(L, true);
            }

            return 1;
        }

        /// <summary>
        /// Each pushstdcallcfunction/setfield pair stores one callback in the new table at -2,
        /// under the key Lua scripts call it by.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_PlaneAttackShowingIndex));
            LuaDLL.lua_setfield(L, -2, "get_PlaneAttackShowingIndex");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_PlaneAttackShowingIndex));
            LuaDLL.lua_setfield(L, -2, "set_PlaneAttackShowingIndex");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_PlaneUnAttackShowingIndex));
            LuaDLL.lua_setfield(L, -2, "get_PlaneUnAttackShowingIndex");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_PlaneUnAttackShowingIndex));
            LuaDLL.lua_setfield(L, -2, "set_PlaneUnAttackShowingIndex");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_PlaneMaxShowCount));
            LuaDLL.lua_setfield(L, -2, "get_PlaneMaxShowCount");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_PlaneMaxShowCount));
            LuaDLL.lua_setfield(L, -2, "set_PlaneMaxShowCount");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_cptHostPlayer));
            LuaDLL.lua_setfield(L, -2, "get_cptHostPlayer");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_cptHostPlayer));
            LuaDLL.lua_setfield(L, -2, "set_cptHostPlayer");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(RegPlane));
            LuaDLL.lua_setfield(L, -2, "RegPlane");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(UnregPlane));
            LuaDLL.lua_setfield(L, -2, "UnregPlane");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind uses the shared LuaStatic.removeGameObjectFrameCache.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The copy is consumed by setglobal, keeping the original on the stack for the proxy.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECComponentAlarm");
            // The proxy's __index points at the method table. The last pop drops that table, so
            // the stack is balanced.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpECComponentAlarm");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Must run after Register for this type and for MonoBehaviour, because it reads both
        /// globals. Keys missing from this method table then fall through to MonoBehaviour's.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtECComponentAlarm");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ECComponentAlarm");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each pushvalue -4 lands one slot deeper after the previous push, so createcstable
            // gets the method table, the class table and the empty table, in that order.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The empty table becomes the class table's metatable, and the class table becomes the
            // global ECComponentAlarm.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "ECComponentAlarm");

            // Pops the method table fetched at the start of SetMtLink.
            LuaDLL.lua_pop(L, 1);
        }
    }
}
