/*
 * Exposes SpringPanel to Lua: the static current slot, per-instance target and strength, a Begin
 * factory and a liveness check. Instance accessors take the panel as argument 1 and the value as
 * argument 2, and raise a Lua error with nullobj call when argument 1 is not a SpringPanel.
 * Register must run before SetMtLink, which in turn needs mtpMonoBehaviour published so lookups on
 * the method table fall through to MonoBehaviour members.
 */
using System;
using UnityEngine;
using LuaInterface;
using Object = UnityEngine.Object;

namespace LuaInterface
{
    public class LuaSpringPanel
    {
        /// <summary>
        /// Refers to the dictionary LuaStatic.objs held at type initialization; get_isnil maps
        /// userdata addresses to objects through it.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;
		
        /// <summary>
        /// No self argument because current is static; a null value is still wrapped with an empty
        /// type name, so exactly one result is returned.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_current(IntPtr L)
        {
            if (SpringPanel.current == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, SpringPanel.current, "SpringPanel");
			}


            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_current(IntPtr L)
        {
           
            // The value is argument 1 for this static setter; nil clears it, and a non-SpringPanel
            // object fails the hard cast with InvalidCastException.
            if(!LuaDLL.lua_isnil(L,1))
            {
                SpringPanel.current = (SpringPanel)Funcs.GetObj(L, 1);
            }
            else
            {
                SpringPanel.current = null;
            }


            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_target(IntPtr L)
        {
            
            SpringPanel obj = Funcs.GetObj(L, 1) as SpringPanel;
            // Covers both an unresolved handle and an object of another type, since as returns
            // null for either.
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            

            LuaStatic.WriteVector3ToLua(L, obj.target);
			


            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_target(IntPtr L)
        {
            
            SpringPanel obj = Funcs.GetObj(L, 1) as SpringPanel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            var target = new Vector3();

			
            // Argument 2 holds the vector, read through ReadVector3FromLua.
            target = LuaStatic.ReadVector3FromLua(L, 2);
			
            obj.target = target;


            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_strength(IntPtr L)
        {
            
            SpringPanel obj = Funcs.GetObj(L, 1) as SpringPanel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

 		        
            LuaDLL.lua_pushnumber(L, obj.strength);
			


            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_strength(IntPtr L)
        {
            
            SpringPanel obj = Funcs.GetObj(L, 1) as SpringPanel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }


                       
            // Narrowing double to float: 2.5 stays exact, while 0.1 becomes about 0.100000001.
            obj.strength = (float)LuaDLL.lua_tonumber(L, 2);
			


            return 0;
        }

        /// <summary>
        /// Called as Begin(go, pos, strength[, typeName]); go may be nil, in which case null
        /// reaches SpringPanel.Begin.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Begin(IntPtr L)
        {
            
			GameObject go = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                go = (GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                go = null;
            }

            var pos = new Vector3();
            pos = LuaStatic.ReadVector3FromLua(L, 2);
            float strength = 0.0F;
            strength = (float)LuaDLL.lua_tonumber(L, 3);
			
            var  ret = SpringPanel.Begin(go, pos, strength);
            // Without a fourth argument the wrapper carries the runtime class name of the returned
            // panel.
            string typeName = ret == null ? string.Empty : ret.GetType().Name;
			// A string at argument 4, or a number that lua_tostring converts, replaces that name.
			if(LuaDLL.lua_isstring(L,4))
			{
				typeName = LuaDLL.lua_tostring(L,4);
			}

            // Null results are still pushed, so Lua always receives one value.
            if (ret == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, ret, typeName);
			}

            return 1;
        }

        /// <summary>
        /// Reports true for addresses missing from objs. For a stored entry, it reports whether the
        /// cast reference equals null, and the cast throws if the entry is not a SpringPanel.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr iPtr = LuaDLL.lua_touserdata(L, 1);
            SpringPanel o = null;
            object obj = null;
            if (objs.TryGetValue(iPtr.ToInt64(), out obj))
            {
                o = (SpringPanel)obj;
                LuaDLL.lua_pushboolean(L, o == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }

            return 1;
        }

        /// <summary>
        /// The method table gets one field per callback plus unbind and is stored as mtSpringPanel.
        /// A proxy whose __index is that table is stored as mtpSpringPanel, and the final pop
        /// leaves the stack as it was found.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_current);
            LuaDLL.lua_setfield(L, -2, "get_current");

            LuaDLL.lua_pushstdcallcfunction(L, set_current);
            LuaDLL.lua_setfield(L, -2, "set_current");

            LuaDLL.lua_pushstdcallcfunction(L, get_target);
            LuaDLL.lua_setfield(L, -2, "get_target");

            LuaDLL.lua_pushstdcallcfunction(L, set_target);
            LuaDLL.lua_setfield(L, -2, "set_target");

            LuaDLL.lua_pushstdcallcfunction(L, get_strength);
            LuaDLL.lua_setfield(L, -2, "get_strength");

            LuaDLL.lua_pushstdcallcfunction(L, set_strength);
            LuaDLL.lua_setfield(L, -2, "set_strength");

			LuaDLL.lua_pushstdcallcfunction(L,Begin);
			LuaDLL.lua_setfield(L,-2,"Begin");

			
			LuaDLL.lua_pushstdcallcfunction(L,get_isnil);
			LuaDLL.lua_setfield(L,-2,"get_isnil");
			
			LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L,-2,"unbind");
			
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtSpringPanel");
			
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpSpringPanel");
			


            LuaDLL.lua_pop(L, 1);
        }
	

        public static void SetMtLink(IntPtr L)
		{
            LuaDLL.lua_getglobal(L, "mtSpringPanel");
            // Setting this proxy as the method table's metatable makes keys missing here resolve
            // through the MonoBehaviour method table.
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");

            LuaDLL.lua_setmetatable(L, -2);

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "SpringPanel");
            LuaDLL.lua_setfield(L, -2, "name");

            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            // Stack is methods, class table, new metatable; after pushing createcstable, each
            // pushvalue -4 reaches one slot further up, so the call receives methods, class table
            // and metatable in that order.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);

            LuaDLL.lua_pcall(L, 3, 0, 0);


            // The metatable is attached to the class table, which becomes the global SpringPanel;
            // the pop removes the methods table left at the bottom.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "SpringPanel");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
