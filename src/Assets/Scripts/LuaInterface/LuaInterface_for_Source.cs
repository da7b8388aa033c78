/*
 * Binds three C# types to a Lua state by building, for each, a table of C callbacks that Lua code
 * calls to get and set fields and to invoke methods. Register fills that table and publishes it as
 * the global mt<Name>, and also as the __index of a second global mtp<Name>. SetMtLink later reads
 * mt<Name> back, so Register must run first. Each callback takes its arguments from the Lua stack,
 * with index 1 holding the target object for instance members, and returns how many values it
 * pushed. Instance objects are found through Funcs.GetObj or through the shared objs dictionary,
 * keyed by userdata address.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Lua bindings for ECGUIComponentTargetSel: the instance field target, the static field
    /// gameCamera and a nil check on the bound object.
    /// </summary>
    public class LuaECGUIComponentTargetSel
    {
        /// <summary>
        /// Refers to the same dictionary instance as LuaStatic.objs, so entries added elsewhere are
        /// seen here; keys are userdata addresses widened to long.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_target(IntPtr L)
        {
            // Index 1 is self; the as-cast turns a missing or wrongly typed object into null
            // instead of throwing.
            ECGUIComponentTargetSel obj = Funcs.GetObj(L, 1) as ECGUIComponentTargetSel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                // Per the Lua C API lua_error does not return, so the return below only satisfies
                // the compiler.
                LuaDLL.lua_error(L);
                return 1;
            }
            // A null target is still handed to addGameObject2Lua, with an empty type name instead
            // of GameObject; both branches report one result.
            if (obj.target == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.target, "GameObject");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_target(IntPtr L)
        {
            ECGUIComponentTargetSel obj = Funcs.GetObj(L, 1) as ECGUIComponentTargetSel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Index 2 holds the new value; nil clears the field, and anything else goes through a
            // direct cast, which throws InvalidCastException if it is not a GameObject.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.target = (UnityEngine.GameObject)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.target = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_gameCamera(IntPtr L)
        {
            // gameCamera is static, so no object is read from the stack; the null case mirrors
            // get_target with an empty type name.
            if (ECGUIComponentTargetSel.gameCamera == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, ECGUIComponentTargetSel.gameCamera, "Camera");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_gameCamera(IntPtr L)
        {
            // With no self argument, the new value sits at index 1, not at index 2 as in
            // set_target.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                ECGUIComponentTargetSel.gameCamera = (UnityEngine.Camera)Funcs.GetObj(L, 1);
            }
            else
            {
                ECGUIComponentTargetSel.gameCamera = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Looks up self by its raw userdata address instead of through Funcs.GetObj; an
            // address not in objs counts as nil, so the call yields true rather than raising an
            // error.
            IntPtr userdata = LuaDLL.lua_touserdata(L, 1);
            ECGUIComponentTargetSel obj = null;
            object o = null;
            if (objs.TryGetValue(userdata.ToInt64(), out o))
            {
                // A found entry is cast directly, so an entry of another type throws; an entry
                // holding null pushes true.
                obj = (ECGUIComponentTargetSel)o;
                LuaDLL.lua_pushboolean(L, obj == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        public static void Register(IntPtr L)
        {
            // The new table stays at -1 while each function is pushed; lua_setfield(-2) then pops
            // the function and stores it in the table under its name.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_target);
            LuaDLL.lua_setfield(L, -2, "get_target");
            LuaDLL.lua_pushstdcallcfunction(L, set_target);
            LuaDLL.lua_setfield(L, -2, "set_target");
            LuaDLL.lua_pushstdcallcfunction(L, get_gameCamera);
            LuaDLL.lua_setfield(L, -2, "get_gameCamera");
            LuaDLL.lua_pushstdcallcfunction(L, set_gameCamera);
            LuaDLL.lua_setfield(L, -2, "set_gameCamera");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind maps to a LuaStatic helper rather than to a member of this class.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Duplicates the table so one copy is stored as mtECGUIComponentTargetSel while the
            // other stays on the stack for the __index step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECGUIComponentTargetSel");
            // Builds the mtp table whose __index is the method table, so anything using mtp as its
            // metatable resolves get_target and the rest through it; the final pop leaves the
            // stack as it was on entry.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpECGUIComponentTargetSel");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Needs mtECGUIComponentTargetSel from Register and the global mtpMonoBehaviour to exist
        /// already; the latter becomes the method table's metatable, so if it carries an __index,
        /// names missing here are looked up through it.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtECGUIComponentTargetSel");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            // Creates a new metatable holding the type name and a __gc hook, for the table built
            // next.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ECGUIComponentTargetSel");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // The stack is now method table, metatable, new table, createcstable; each
            // pushvalue(-4) reaches one slot deeper because the previous push shifted the stack,
            // so the call receives (method table, metatable, new table) in that order.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Attaches the metatable to the new table, which then becomes the global
            // ECGUIComponentTargetSel; the pop removes the method table left from the first step.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "ECGUIComponentTargetSel");
            LuaDLL.lua_pop(L, 1);
        }
    }

    /// <summary>
    /// Lua bindings for static settings on ECGameGlobal; every accessor reads or writes a static
    /// field, so no object argument is taken and each setter reads its value from index 1.
    /// </summary>
    public class LuaECGameGlobal
    {
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_unityRealScale(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, ECGameGlobal.unityRealScale);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_unityRealScale(IntPtr L)
        {
            // Lua numbers are doubles and are narrowed to float here, so setting 0.1 reads back
            // through the getter as about 0.100000001490116.
            ECGameGlobal.unityRealScale = (float)LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_speedScale(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, (double)ECGameGlobal.speedScale);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_speedScale(IntPtr L)
        {
            // lua_tonumber returns 0 for a value that is not a number, so passing nil sets the
            // scale to 0.
            ECGameGlobal.speedScale = (float)LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_missileSpeedScale(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, (double)ECGameGlobal.missileSpeedScale);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_missileSpeedScale(IntPtr L)
        {
            ECGameGlobal.missileSpeedScale = (float)LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_minimapScale(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, (double)ECGameGlobal.minimapScale);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_minimapScale(IntPtr L)
        {
            ECGameGlobal.minimapScale = (float)LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_bomberMode(IntPtr L)
        {
            // The mode fields are integers and go through lua_pushinteger and lua_tointeger
            // instead of the number calls used for the scales.
            LuaDLL.lua_pushinteger(L, ECGameGlobal.bomberMode);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_bomberMode(IntPtr L)
        {
            // lua_tointeger gives 0 for a value that is not a number, so a nil argument resets the
            // mode to 0.
            ECGameGlobal.bomberMode = LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_torpedobomberMode(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, ECGameGlobal.torpedobomberMode);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_torpedobomberMode(IntPtr L)
        {
            ECGameGlobal.torpedobomberMode = LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_rotCenter2Rot(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, (double)ECGameGlobal.rotCenter2Rot);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_rotCenter2Rot(IntPtr L)
        {
            ECGameGlobal.rotCenter2Rot = (float)LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        public static void Register(IntPtr L)
        {
            // Uses the same layout as the other Register methods: the method table is published as
            // mtECGameGlobal and is reachable through mtpECGameGlobal.__index.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_unityRealScale);
            LuaDLL.lua_setfield(L, -2, "get_unityRealScale");
            LuaDLL.lua_pushstdcallcfunction(L, set_unityRealScale);
            LuaDLL.lua_setfield(L, -2, "set_unityRealScale");
            LuaDLL.lua_pushstdcallcfunction(L, get_speedScale);
            LuaDLL.lua_setfield(L, -2, "get_speedScale");
            LuaDLL.lua_pushstdcallcfunction(L, set_speedScale);
            LuaDLL.lua_setfield(L, -2, "set_speedScale");
            LuaDLL.lua_pushstdcallcfunction(L, get_missileSpeedScale);
            LuaDLL.lua_setfield(L, -2, "get_missileSpeedScale");
            LuaDLL.lua_pushstdcallcfunction(L, set_missileSpeedScale);
            LuaDLL.lua_setfield(L, -2, "set_missileSpeedScale");
            LuaDLL.lua_pushstdcallcfunction(L, get_minimapScale);
            LuaDLL.lua_setfield(L, -2, "get_minimapScale");
            LuaDLL.lua_pushstdcallcfunction(L, set_minimapScale);
            LuaDLL.lua_setfield(L, -2, "set_minimapScale");
            LuaDLL.lua_pushstdcallcfunction(L, get_bomberMode);
            LuaDLL.lua_setfield(L, -2, "get_bomberMode");
            LuaDLL.lua_pushstdcallcfunction(L, set_bomberMode);
            LuaDLL.lua_setfield(L, -2, "set_bomberMode");
            LuaDLL.lua_pushstdcallcfunction(L, get_torpedobomberMode);
            LuaDLL.lua_setfield(L, -2, "get_torpedobomberMode");
            LuaDLL.lua_pushstdcallcfunction(L, set_torpedobomberMode);
            LuaDLL.lua_setfield(L, -2, "set_torpedobomberMode");
            LuaDLL.lua_pushstdcallcfunction(L, get_rotCenter2Rot);
            LuaDLL.lua_setfield(L, -2, "get_rotCenter2Rot");
            LuaDLL.lua_pushstdcallcfunction(L, set_rotCenter2Rot);
            LuaDLL.lua_setfield(L, -2, "set_rotCenter2Rot");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECGameGlobal");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpECGameGlobal");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Follows the same sequence as ECGUIComponentTargetSel.SetMtLink, except that no parent
        /// metatable is attached to the method table first.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtECGameGlobal");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ECGameGlobal");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "ECGameGlobal");
            LuaDLL.lua_pop(L, 1);
        }
    }

    /// <summary>
    /// Lua bindings for ECGameSession: two static flags, connection control, the singleton
    /// accessor, protocol handlers and per-tick network calls.
    /// </summary>
    public class LuaECGameSession
    {
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_sizpsSecurity(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, ECGameSession.sizpsSecurity);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_sizpsSecurity(IntPtr L)
        {
            // lua_toboolean follows Lua truth rules: only nil and false give false, so passing 0
            // or an empty string sets the flag to true.
            ECGameSession.sizpsSecurity = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_sozpsSecurity(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, ECGameSession.sozpsSecurity);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_sozpsSecurity(IntPtr L)
        {
            ECGameSession.sozpsSecurity = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int ConnectToServer(IntPtr L)
        {
            ECGameSession obj = Funcs.GetObj(L, 1) as ECGameSession;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The arguments after self are IP (2), port (3), user name (4) and password hash (5);
            // the initial null and 0 values are overwritten at once.
            string userIP = null;
            userIP = LuaDLL.lua_tostring(L, 2);
            int userPort = 0;
            userPort = LuaDLL.lua_tointeger(L, 3);
            string userName = null;
            userName = LuaDLL.lua_tostring(L, 4);
            string passwdMD5 = null;
            passwdMD5 = LuaDLL.lua_tostring(L, 5);
            obj.ConnectToServer(userIP, userPort, userName, passwdMD5);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Close(IntPtr L)
        {
            ECGameSession obj = Funcs.GetObj(L, 1) as ECGameSession;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.Close();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Instance(IntPtr L)
        {
            ECGameSession ret = ECGameSession.Instance();
            // The identity defaults to the runtime type name; a string at index 1 overrides it,
            // and because lua_isstring also accepts numbers, passing 7 gives the identity "7".
            string identity = ret == null ? string.Empty : ret.GetType().Name;
            if (LuaDLL.lua_isstring(L, 1))
            {
                identity = LuaDLL.lua_tostring(L, 1);
            }
            if (ret == null)
            {
                // A null singleton is passed to addGameObject2Lua with an empty name, ignoring any
                // identity argument.
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, ret, identity);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int OnPrtc_Challenge(IntPtr L)
        {
            ECGameSession obj = Funcs.GetObj(L, 1) as ECGameSession;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            GNET.Common.OctetsStream os = null;
            // A nil at index 2 passes a null stream to the handler; other values are cast directly
            // and throw if they are not an OctetsStream. The handler's bool comes back as the
            // single result.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                os = (GNET.Common.OctetsStream)Funcs.GetObj(L, 2);
            }
            else
            {
                os = null;
            }
            bool ret = obj.OnPrtc_Challenge(os);
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int OnPrtc_KeyExchange(IntPtr L)
        {
            ECGameSession obj = Funcs.GetObj(L, 1) as ECGameSession;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            GNET.Common.OctetsStream os = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                os = (GNET.Common.OctetsStream)Funcs.GetObj(L, 2);
            }
            else
            {
                os = null;
            }
            bool ret = obj.OnPrtc_KeyExchange(os);
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }

        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_sizpsSecurity);
            LuaDLL.lua_setfield(L, -2, "get_sizpsSecurity");
            LuaDLL.lua_pushstdcallcfunction(L, set_sizpsSecurity);
            LuaDLL.lua_setfield(L, -2, "set_sizpsSecurity");
            LuaDLL.lua_pushstdcallcfunction(L, get_sozpsSecurity);
            LuaDLL.lua_setfield(L, -2, "get_sozpsSecurity");
            LuaDLL.lua_pushstdcallcfunction(L, set_sozpsSecurity);
            LuaDLL.lua_setfield(L, -2, "set_sozpsSecurity");
            LuaDLL.lua_pushstdcallcfunction(L, ConnectToServer);
            LuaDLL.lua_setfield(L, -2, "ConnectToServer");
            LuaDLL.lua_pushstdcallcfunction(L, Close);
            LuaDLL.lua_setfield(L, -2, "Close");
            LuaDLL.lua_pushstdcallcfunction(L, Instance);
            LuaDLL.lua_setfield(L, -2, "Instance");
            LuaDLL.lua_pushstdcallcfunction(L, OnPrtc_Challenge);
            LuaDLL.lua_setfield(L, -2, "OnPrtc_Challenge");
            LuaDLL.lua_pushstdcallcfunction(L, OnPrtc_KeyExchange);
            LuaDLL.lua_setfield(L, -2, "OnPrtc_KeyExchange");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Tick, SendLuaProtocol and GetProtocols are registered after unbind; they find self
            // through objs directly rather than through Funcs.GetObj.
            LuaDLL.lua_pushstdcallcfunction(L, Tick);
            LuaDLL.lua_setfield(L, -2, "Tick");
            LuaDLL.lua_pushstdcallcfunction(L, SendLuaProtocol);
            LuaDLL.lua_setfield(L, -2, "SendLuaProtocol");
            LuaDLL.lua_pushstdcallcfunction(L, GetProtocols);
            LuaDLL.lua_setfield(L, -2, "GetProtocols");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECGameSession");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpECGameSession");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtECGameSession");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ECGameSession");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "ECGameSession");
            LuaDLL.lua_pop(L, 1);
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Tick(IntPtr L)
        {
            // Runs one session tick with the elapsed time at index 2 converted to float; if self
            // is not in objs, this raises a Lua error after a traceback, whereas GetProtocols
            // returns nothing in that case.
            IntPtr userdata = LuaDLL.lua_touserdata(L, 1);
            ECGameSession obj = null;
            object o = null;
            if (objs.TryGetValue(userdata.ToInt64(), out o))
            {
                // The found entry is cast directly, so an entry of another type throws
                // InvalidCastException.
                obj = (ECGameSession)o;
            }
            else
            {
                LuaStatic.traceback(L, "Lua traceback:");
                LuaDLL.lua_error(L);
                return 1;
            }
            float dt = (float)LuaDLL.lua_tonumber(L, 2);
            obj.Tick(dt);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SendLuaProtocol(IntPtr L)
        {
            IntPtr userdata = LuaDLL.lua_touserdata(L, 1);
            ECGameSession obj = null;
            object o = null;
            if (objs.TryGetValue(userdata.ToInt64(), out o))
            {
                obj = (ECGameSession)o;
            }
            else
            {
                LuaStatic.traceback(L, "Lua traceback:");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Packs the integer protocol type at index 2 and the OctetsStream at index 3 into a
            // new CommonData and hands it to SendNetData; nothing is returned to Lua.
            int type = LuaDLL.lua_tointeger(L, 2);
            GNET.Common.OctetsStream os = (GNET.Common.OctetsStream)Funcs.GetObj(L, 3);
            GNET.CommonData commonData = new GNET.CommonData(type, os);
            obj.SendNetData(commonData);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetProtocols(IntPtr L)
        {
            // Returns the session's protocols as one flat array: each type sits at an odd index
            // and its data at the following even index. With two entries of types 5 and 9 the
            // table is {5, d1, 9, d2}; an empty list gives an empty table.
            IntPtr userdata = LuaDLL.lua_touserdata(L, 1);
            object found = null;
            objs.TryGetValue(userdata.ToInt64(), out found);
            ECGameSession obj = found as ECGameSession;
            // An unknown or wrongly typed self returns zero results without an error, so a Lua
            // caller assigning the result gets nil.
            if (obj == null)
            {
                return 0;
            }
            List<GNET.CommonData> data = obj.GetProtocols();
            LuaDLL.lua_newtable(L);
            int tablePos = 1;
            foreach (GNET.CommonData temp in data)
            {
                LuaDLL.lua_pushinteger(L, temp.getProtocolType());
                // lua_rawseti stores the value into the table at -2 and pops it, which keeps the
                // table on top for the next value.
                LuaDLL.lua_rawseti(L, -2, tablePos);
                tablePos++;
                // The data part is pushed through addGameObject2Lua under the type name Octets,
                // then stored at the next index.
                LuaStatic.addGameObject2Lua(L, temp.GetData(), "Octets");
                LuaDLL.lua_rawseti(L, -2, tablePos);
                tablePos++;
            }
            return 1;
        }
    }
}
