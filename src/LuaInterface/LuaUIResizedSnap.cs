/*
 * Lets Lua scripts read and set a UIResizedSnap's container and runOnlyOnce fields and call its
 * Reposition. Each callback takes the target object from Lua stack slot 1 and returns how many
 * values it pushed. Register builds the method table, stores it as the global mtUIResizedSnap and
 * wraps it in mtpUIResizedSnap through __index. SetMtLink reads mtUIResizedSnap and
 * mtpMonoBehaviour back from globals, so both must already be set when it runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace LuaInterface
{
    public class LuaUIResizedSnap
    {
        public LuaUIResizedSnap()
        {
        }
        /// <summary>
        /// This is the same dictionary instance as LuaStatic.objs, not a copy. get_isnil looks it
        /// up by userdata address converted to long.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Both branches hand the value to addGameObject2Lua. A missing container is passed as null
        /// with an empty type name instead of "GameObject".
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_container(IntPtr L)
        {
            UIResizedSnap mtw = Funcs.GetObj(L, 1) as UIResizedSnap;

            // The as cast yields null when slot 1 is not a UIResizedSnap. The callback then
            // reports "nullobj call" through traceback and raises lua_error rather than pushing a
            // value.
            if (mtw == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if(mtw.container==null){
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
            }else{ LuaStatic.addGameObject2Lua(L,mtw.container,"GameObject");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_container(IntPtr L)
        {
            UIResizedSnap mtw = Funcs.GetObj(L, 1) as UIResizedSnap;

            if (mtw == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // A Lua nil in slot 2 clears the field. Any other value is hard cast, so a
            // non-GameObject throws InvalidCastException.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                mtw.container = (UnityEngine.GameObject)Funcs.GetObj(L, 2);
            }
            else {
                mtw.container=null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_runOnlyOnce(IntPtr L)
        {
            UIResizedSnap mtw = Funcs.GetObj(L, 1) as UIResizedSnap;

            if (mtw == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L,mtw.runOnlyOnce);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_runOnlyOnce(IntPtr L)
        {
            UIResizedSnap mtw = Funcs.GetObj(L, 1) as UIResizedSnap;

            if (mtw == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Lua truthiness applies: only nil and false give false, so passing 0 sets runOnlyOnce
            // to true.
            mtw.runOnlyOnce = LuaDLL.lua_toboolean(L, 2);

            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Reposition(IntPtr L)
        {

            UIResizedSnap mtw = Funcs.GetObj(L, 1) as UIResizedSnap;

            if (mtw == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            mtw.Reposition();
            return 0;
        }

        /// <summary>
        /// Pushes true both when the userdata address in slot 1 has no entry in objs and when the
        /// stored entry compares equal to null.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UIResizedSnap mtw = null;
			object tem = null;
			if (objs.TryGetValue(ptr.ToInt64(),out tem))
			{
				mtw  = (UIResizedSnap)tem;
				LuaDLL.lua_pushboolean(L, mtw == null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
            return 1;
        }

        /// <summary>
        /// Besides the callbacks above, the key unbind is mapped to
        /// LuaStatic.removeGameObjectFrameCache. The method leaves the Lua stack as it found it.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_container));
            LuaDLL.lua_setfield(L, -2, "get_container");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_container));
            LuaDLL.lua_setfield(L, -2, "set_container");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_runOnlyOnce));
            LuaDLL.lua_setfield(L, -2, "get_runOnlyOnce");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_runOnlyOnce));
            LuaDLL.lua_setfield(L, -2, "set_runOnlyOnce");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Reposition));
            LuaDLL.lua_setfield(L, -2, "Reposition");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIResizedSnap");

            // The wrapper's __index is the method table. lua_setglobal pops the wrapper and the
            // final pop drops the method table.
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIResizedSnap");

            LuaDLL.lua_pop(L, 1);
        }
        /// <summary>
        /// mtpMonoBehaviour becomes the metatable of mtUIResizedSnap, so names missing there are
        /// looked up through the MonoBehaviour table.
        /// </summary>
        public static void SetMtLink(IntPtr L) {
            LuaDLL.lua_getglobal(L, "mtUIResizedSnap");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);

            LuaDLL.lua_newtable(L);//create link mt for UIResizedSnap

            LuaDLL.lua_pushstring(L, "UIResizedSnap");

            LuaDLL.lua_setfield(L, -2, "name");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");


            // The stack here is mt, link, class, createcstable. Each pushvalue(-4) copies the next
            // of mt, link and class, so pcall runs createcstable(mt, link, class) with no results
            // kept.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The class table is popped and becomes the link table's metatable. The link table is
            // then stored as global UIResizedSnap, and the last pop removes mt.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIResizedSnap");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
