/*
 * Publishes HUDFollowTarget to Lua with the same callback scheme as HUDFollowPlane, without an
 * HP-bar call. Instance members are reached by resolving slot 1 to the component. The static
 * cameras and cull values are read and written without an instance, with the new value in slot 1.
 * Register creates the method table, the global mtHUDFollowTarget, and the proxy
 * mtpHUDFollowTarget, whose __index is that table. SetMtLink, run afterwards, chains the method
 * table to mtpMonoBehaviour and creates the global HUDFollowTarget class table.
 */
namespace LuaInterface
{
    
	using System;
    using System.Collections.Generic;
    using UnityEngine;
	
	
    /// <summary>
    /// Holds only static callbacks and registration helpers; no per-instance state is kept here.
    /// </summary>
    public class LuaHUDFollowTarget
    {
		public LuaHUDFollowTarget()
        {
        }
        
		/// <summary>
		/// Alias of the shared LuaStatic.objs dictionary, the same object rather than a copy;
		/// get_isnil reads it by userdata address.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		/// <summary>
		/// If slot 1 does not resolve to a HUDFollowTarget, a "nullobj call" traceback is raised
		/// through lua_error. Otherwise Host is pushed with the type name "GameObject", or null
		/// with an empty type name.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_Host(IntPtr L)
        {
            HUDFollowTarget o = Funcs.GetObj(L, 1) as HUDFollowTarget;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if(o.Host == null)
            {
               LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
               LuaStatic.addGameObject2Lua(L, o.Host, "GameObject");
            }
            return 1;
        }

		/// <summary>
		/// Like get_Host, with target handed over as "Transform".
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_target(IntPtr L)
        {
            HUDFollowTarget o = Funcs.GetObj(L, 1) as HUDFollowTarget;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if(o.target == null)
            {
               LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
               LuaStatic.addGameObject2Lua(L, o.target, "Transform");
            }
            return 1;
        }

		/// <summary>
		/// Nil in slot 2 clears target. Any other value goes through Funcs.GetObj and an explicit
		/// cast, which throws InvalidCastException for a non-Transform object.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_target(IntPtr L)
        {
            HUDFollowTarget o = Funcs.GetObj(L, 1) as HUDFollowTarget;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if(!LuaDLL.lua_isnil(L, 2))
            {
               o.target = (UnityEngine.Transform)Funcs.GetObj(L, 2);
            }
            else
            {
               o.target = null;
            }
            return 0;
        }

		/// <summary>
		/// Reads the static gameCamera, so it needs no component on the stack.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_gameCamera(IntPtr L)
        {
            if(HUDFollowTarget.gameCamera == null)
            {
               LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
               LuaStatic.addGameObject2Lua(L, HUDFollowTarget.gameCamera, "Camera");
            }
            return 1;
        }

		/// <summary>
		/// Static setter, so the value is in slot 1, not slot 2; nil stores null.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_gameCamera(IntPtr L)
        {
            if(!LuaDLL.lua_isnil(L, 1))
            {
               HUDFollowTarget.gameCamera = (UnityEngine.Camera)Funcs.GetObj(L, 1);
            }
            else
            {
               HUDFollowTarget.gameCamera = null;
            }
            return 0;
        }

		/// <summary>
		/// Reads the static uiCamera, pushed with the type name "Camera".
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_uiCamera(IntPtr L)
        {
            if(HUDFollowTarget.uiCamera == null)
            {
               LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
               LuaStatic.addGameObject2Lua(L, HUDFollowTarget.uiCamera, "Camera");
            }
            return 1;
        }

		/// <summary>
		/// Takes the new uiCamera from slot 1; nil stores null in the one static field.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_uiCamera(IntPtr L)
        {
            if(!LuaDLL.lua_isnil(L, 1))
            {
               HUDFollowTarget.uiCamera = (UnityEngine.Camera)Funcs.GetObj(L, 1);
            }
            else
            {
               HUDFollowTarget.uiCamera = null;
            }
            return 0;
        }

		/// <summary>
		/// Pushes the component's flag as a Lua boolean.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_disableIfInvisible(IntPtr L)
        {
            HUDFollowTarget o = Funcs.GetObj(L, 1) as HUDFollowTarget;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, o.disableIfInvisible);
            return 1;
        }

		/// <summary>
		/// Uses Lua truthiness: nil, false and a missing argument give false, while every other
		/// value, 0 included, gives true.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_disableIfInvisible(IntPtr L)
        {
            HUDFollowTarget o = Funcs.GetObj(L, 1) as HUDFollowTarget;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            o.disableIfInvisible = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

		/// <summary>
		/// Pushes enableAll as a Lua boolean and reports one result.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_enableAll(IntPtr L)
        {
            HUDFollowTarget o = Funcs.GetObj(L, 1) as HUDFollowTarget;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, o.enableAll);
            return 1;
        }

		/// <summary>
		/// Same truthiness conversion as set_disableIfInvisible.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_enableAll(IntPtr L)
        {
            HUDFollowTarget o = Funcs.GetObj(L, 1) as HUDFollowTarget;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            o.enableAll = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

		/// <summary>
		/// No instance involved; the static float is pushed as a Lua number.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_cullDistance(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, HUDFollowTarget.cullDistance);
            return 1;
        }

		/// <summary>
		/// Slot 1 is read with lua_tonumber and narrowed to float. A numeric string such as "3"
		/// stores 3f, and a non-numeric value stores 0.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_cullDistance(IntPtr L)
        {
            HUDFollowTarget.cullDistance = (float)LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

		/// <summary>
		/// Static read, like get_cullDistance.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_cullZDepth(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, HUDFollowTarget.cullZDepth);
            return 1;
        }

		/// <summary>
		/// Same conversion and fallback to 0 as set_cullDistance.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_cullZDepth(IntPtr L)
        {
            HUDFollowTarget.cullZDepth = (float)LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

		/// <summary>
		/// Delegates the Vector3 encoding to LuaStatic.WriteVector3ToLua.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_offset(IntPtr L)
        {
            HUDFollowTarget o = Funcs.GetObj(L, 1) as HUDFollowTarget;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.WriteVector3ToLua(L, o.offset);
            return 1;
        }

		/// <summary>
		/// ReadVector3FromLua decodes slot 2. The resulting struct value is copied into offset, so
		/// it is independent of the Lua-side data afterwards.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_offset(IntPtr L)
        {
            HUDFollowTarget o = Funcs.GetObj(L, 1) as HUDFollowTarget;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Vector3 v;
            v = default(Vector3);
            v = LuaStatic.ReadVector3FromLua(L, 2);
            o.offset = v;
            return 0;
        }

		/// <summary>
		/// Passes the truthiness of slot 2 to HUDFollowTarget.SetVisible; nil or no argument passes
		/// false.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetVisible(IntPtr L)
        {
            HUDFollowTarget o = Funcs.GetObj(L, 1) as HUDFollowTarget;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            bool vs = false;
            vs = LuaDLL.lua_toboolean(L, 2);
            o.SetVisible(vs);
            return 0;
        }

		/// <summary>
		/// Looks up the userdata address from slot 1 in objs. An absent key pushes true, and a
		/// present entry is cast to HUDFollowTarget and reports whether it is null.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr p = LuaDLL.lua_touserdata(L, 1);
            HUDFollowTarget obj = null;
            object o = null;
            if (objs.TryGetValue(p.ToInt64(), out o))
            {
                obj = (HUDFollowTarget)o;
                LuaDLL.lua_pushboolean(L, obj == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

		/// <summary>
		/// Collects the callbacks and unbind into one table that stays at index -1, since each
		/// setfield at -2 pops only the function. Must precede SetMtLink, which fetches
		/// mtHUDFollowTarget by name.
		/// </summary>
		public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_Host);
            LuaDLL.lua_setfield(L, -2, "get_Host");
            LuaDLL.lua_pushstdcallcfunction(L, get_target);
            LuaDLL.lua_setfield(L, -2, "get_target");
            LuaDLL.lua_pushstdcallcfunction(L, set_target);
            LuaDLL.lua_setfield(L, -2, "set_target");
            LuaDLL.lua_pushstdcallcfunction(L, get_gameCamera);
            LuaDLL.lua_setfield(L, -2, "get_gameCamera");
            LuaDLL.lua_pushstdcallcfunction(L, set_gameCamera);
            LuaDLL.lua_setfield(L, -2, "set_gameCamera");
            LuaDLL.lua_pushstdcallcfunction(L, get_uiCamera);
            LuaDLL.lua_setfield(L, -2, "get_uiCamera");
            LuaDLL.lua_pushstdcallcfunction(L, set_uiCamera);
            LuaDLL.lua_setfield(L, -2, "set_uiCamera");
            LuaDLL.lua_pushstdcallcfunction(L, get_disableIfInvisible);
            LuaDLL.lua_setfield(L, -2, "get_disableIfInvisible");
            LuaDLL.lua_pushstdcallcfunction(L, set_disableIfInvisible);
            LuaDLL.lua_setfield(L, -2, "set_disableIfInvisible");
            LuaDLL.lua_pushstdcallcfunction(L, get_enableAll);
            LuaDLL.lua_setfield(L, -2, "get_enableAll");
            LuaDLL.lua_pushstdcallcfunction(L, set_enableAll);
            LuaDLL.lua_setfield(L, -2, "set_enableAll");
            LuaDLL.lua_pushstdcallcfunction(L, get_cullDistance);
            LuaDLL.lua_setfield(L, -2, "get_cullDistance");
            LuaDLL.lua_pushstdcallcfunction(L, set_cullDistance);
            LuaDLL.lua_setfield(L, -2, "set_cullDistance");
            LuaDLL.lua_pushstdcallcfunction(L, get_cullZDepth);
            LuaDLL.lua_setfield(L, -2, "get_cullZDepth");
            LuaDLL.lua_pushstdcallcfunction(L, set_cullZDepth);
            LuaDLL.lua_setfield(L, -2, "set_cullZDepth");
            LuaDLL.lua_pushstdcallcfunction(L, get_offset);
            LuaDLL.lua_setfield(L, -2, "get_offset");
            LuaDLL.lua_pushstdcallcfunction(L, set_offset);
            LuaDLL.lua_setfield(L, -2, "set_offset");
            LuaDLL.lua_pushstdcallcfunction(L, SetVisible);
            LuaDLL.lua_setfield(L, -2, "SetVisible");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");            
            // The copy is consumed by setglobal, so the method table itself remains for the next
            // step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtHUDFollowTarget");
            // The new proxy table's __index is set to the method table before it is stored as
            // mtpHUDFollowTarget. The closing pop removes the method table, so the stack ends
            // balanced.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpHUDFollowTarget");
            LuaDLL.lua_pop(L, 1);
        }

		/// <summary>
		/// Expects mtHUDFollowTarget, mtpMonoBehaviour and createcstable to exist already. Setting
		/// mtpMonoBehaviour as the metatable of the method table routes names it lacks through
		/// mtpMonoBehaviour.
		/// </summary>
		public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtHUDFollowTarget");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            // Class table with a name field and LuaStatic.GameObjectGC as its __gc.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "HUDFollowTarget");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            // Stack here is methods, class table, new table, createcstable. Three pushvalue(-4)
            // calls copy those three tables in order, so createcstable receives (methods, class
            // table, new table) and its results are discarded.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The new table on top becomes the class table's metatable. The class table is then
            // published as the global HUDFollowTarget, and the method table is popped.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "HUDFollowTarget");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
