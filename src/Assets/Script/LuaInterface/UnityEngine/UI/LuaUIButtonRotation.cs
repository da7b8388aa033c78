/*
 * Makes the tweenTarget, hover, pressed and duration fields of a UIButtonRotation component
 * readable and writable from Lua, with each callback reading the component from stack slot 1.
 * Getters push one value and return 1, while setters consume slot 2 and return 0; a missing
 * component raises a Lua error after a traceback. Register publishes the callbacks as the method
 * table mtUIButtonRotation plus its wrapper mtpUIButtonRotation. SetMtLink, which depends on those
 * globals, chains the methods under mtpMonoBehaviour and creates the UIButtonRotation global
 * through createcstable.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaUIButtonRotation
    {
        public LuaUIButtonRotation()
        {
        }


        /// <summary>
        /// Points at the same dictionary object as LuaStatic.objs. get_isnil searches it using a
        /// userdata address cast to long.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_tweenTarget(IntPtr L)
        {
            // The as cast produces null for a component of the wrong type as well as for no
            // object, and both take the error path.
            UIButtonRotation obj = Funcs.GetObj(L, 1) as UIButtonRotation;  
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }


            // Both branches call addGameObject2Lua; only the type name differs, and it is empty
            // when tweenTarget is null.
            if ( obj.tweenTarget == null)
            {
                LuaStatic.addGameObject2Lua(L, null, "");
            }else
            {
                LuaStatic.addGameObject2Lua(L,  obj.tweenTarget, "Transform");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_tweenTarget(IntPtr L)
        {
            UIButtonRotation obj = Funcs.GetObj(L, 1) as UIButtonRotation;  
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Passing nil resets tweenTarget to null; any other value goes through a direct cast
            // to Transform, which throws for an unrelated type.
            if (!LuaDLL.lua_isnil(L, 2) )
            {
                 obj.tweenTarget = (UnityEngine.Transform)Funcs.GetObj(L, 2);  
            }else
            {
                 obj.tweenTarget = null;  
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_hover(IntPtr L)
        {
            UIButtonRotation obj = Funcs.GetObj(L, 1) as UIButtonRotation;  
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // o holds a copy of the hover struct, and WriteVector3ToLua pushes that as the single
            // result.
            UnityEngine.Vector3 o = obj.hover;
            LuaStatic.WriteVector3ToLua(L, o);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_hover(IntPtr L)
        {
            UIButtonRotation obj = Funcs.GetObj(L, 1) as UIButtonRotation;  
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
             // The default is replaced straight away by whatever ReadVector3FromLua returns for
             // slot 2.
             UnityEngine.Vector3 v = default(UnityEngine.Vector3);  
            v = LuaStatic.ReadVector3FromLua(L, 2);
             obj.hover = v;  
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_pressed(IntPtr L)
        {
            UIButtonRotation obj = Funcs.GetObj(L, 1) as UIButtonRotation;  
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            UnityEngine.Vector3 o = obj.pressed;
            LuaStatic.WriteVector3ToLua(L, o);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_pressed(IntPtr L)
        {
            UIButtonRotation obj = Funcs.GetObj(L, 1) as UIButtonRotation;  
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
             UnityEngine.Vector3 v = default(UnityEngine.Vector3);  
            v = LuaStatic.ReadVector3FromLua(L, 2);
             obj.pressed = v;  
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_duration(IntPtr L)
        {
            UIButtonRotation obj = Funcs.GetObj(L, 1) as UIButtonRotation;  
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }


            // The float duration is widened to double for Lua.
            LuaDLL.lua_pushnumber(L, (double)obj.duration  );
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_duration(IntPtr L)
        {
            UIButtonRotation obj = Funcs.GetObj(L, 1) as UIButtonRotation;  
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
             // Narrowing to float loses precision: a Lua value of 1/3 is stored as
             // 0.3333333432674408, and 0.5 is kept exactly.
             obj.duration = (float) LuaDLL.lua_tonumber(L, 2);  
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_isnil(IntPtr L)
        {

            // Treats slot 1 as raw userdata and uses its address to look up the component.
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UIButtonRotation lo = null;
            object o = null;

            if (objs.TryGetValue(ptr.ToInt64(), out o))
            {
                // The cast throws if objs maps this address to some other type.
                lo = (UIButtonRotation)o;

                LuaDLL.lua_pushboolean(L, lo == null);
            }
            else
            {
                // No entry for the address means Lua is told the object is nil.
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Builds the method table and registers both globals. SetMtLink needs mtUIButtonRotation,
        /// so Register has to run before it.
        /// </summary>
        static public void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstdcallcfunction(L, get_tweenTarget);
            LuaDLL.lua_setfield(L, -2, "get_tweenTarget");

            LuaDLL.lua_pushstdcallcfunction(L, set_tweenTarget);
            LuaDLL.lua_setfield(L, -2, "set_tweenTarget");

            LuaDLL.lua_pushstdcallcfunction(L, get_hover);
            LuaDLL.lua_setfield(L, -2, "get_hover");

            LuaDLL.lua_pushstdcallcfunction(L, set_hover);
            LuaDLL.lua_setfield(L, -2, "set_hover");

            LuaDLL.lua_pushstdcallcfunction(L, get_pressed);
            LuaDLL.lua_setfield(L, -2, "get_pressed");

            LuaDLL.lua_pushstdcallcfunction(L, set_pressed);
            LuaDLL.lua_setfield(L, -2, "set_pressed");

            LuaDLL.lua_pushstdcallcfunction(L, get_duration);
            LuaDLL.lua_setfield(L, -2, "get_duration");

            LuaDLL.lua_pushstdcallcfunction(L, set_duration);
            LuaDLL.lua_setfield(L, -2, "set_duration");

            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");

            // unbind reuses a LuaStatic callback rather than one defined for this type.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");


            // lua_setglobal pops what it stores, so the table is pushed twice to keep one copy for
            // the wrapper.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIButtonRotation");

            // The wrapper table's __index refers to the method table, letting it act as a
            // metatable for method lookup.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");

            LuaDLL.lua_setglobal(L, "mtpUIButtonRotation");
            // Pops the method table to restore the entry stack depth.
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Assumes Register and the MonoBehaviour binding have already created mtUIButtonRotation
        /// and mtpMonoBehaviour.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUIButtonRotation");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            // mtpMonoBehaviour is set as the method table's metatable, so names not found here
            // resolve through MonoBehaviour's methods.
            LuaDLL.lua_setmetatable(L, -2);

            // Stack is [method table, named table]; the named table gets the type name and
            // GameObjectGC under __gc.
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstring(L, "UIButtonRotation");
            LuaDLL.lua_setfield(L, -2, "name");

            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");

            // Because each push moves the offsets by one, the three pushvalue(-4) calls copy the
            // method, named and empty tables, in order.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Runs createcstable on those three tables with zero results requested.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The empty table becomes the metatable of the named table, which is then published as
            // UIButtonRotation; the last pop drops the method table.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIButtonRotation");
            LuaDLL.lua_pop(L, 1);
        }
    }

}
