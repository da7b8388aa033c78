/*
 * Exposes the target, functionName, trigger and includeChildren fields of a UIButtonMessage
 * component to Lua as static methods marshalled as lua_CFunction callbacks. Each callback fetches
 * the component from stack slot 1 and raises a Lua error with a traceback when that fails. Getters
 * push one result and return 1; setters read the new value from slot 2 and return 0. Register must
 * run first: it gathers the callbacks into a method table, publishes it as the global
 * mtUIButtonMessage and wraps it as the __index of mtpUIButtonMessage. SetMtLink then chains that
 * table under mtpMonoBehaviour and builds the global UIButtonMessage table through createcstable.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaUIButtonMessage
    {
        public LuaUIButtonMessage()
        {
        }


        /// <summary>
        /// This is the same dictionary instance as LuaStatic.objs, not a copy, so changes made
        /// there are seen here; get_isnil looks entries up by a userdata address converted to long.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_target(IntPtr L)
        {
            // Either a null result or an object of another type, which the as cast turns into
            // null, leads to the nullobj Lua error below.
            UIButtonMessage obj = Funcs.GetObj(L, 1) as UIButtonMessage;  
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }


            // Both branches go through the same push helper, so the getter returns 1 whether or
            // not a target is set; only the type name passed along differs.
            if ( obj.target == null)
            {
                LuaStatic.addGameObject2Lua(L, null, "");
            }else
            {
                LuaStatic.addGameObject2Lua(L,  obj.target, "GameObject");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_target(IntPtr L)
        {
            UIButtonMessage obj = Funcs.GetObj(L, 1) as UIButtonMessage;  
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A nil argument clears the target; anything else goes through a direct cast, which
            // throws if slot 2 holds a non-null object that is not a GameObject.
            if (!LuaDLL.lua_isnil(L, 2) )
            {
                 obj.target = (UnityEngine.GameObject)Funcs.GetObj(L, 2);  
            }else
            {
                 obj.target = null;  
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_functionName(IntPtr L)
        {
            UIButtonMessage obj = Funcs.GetObj(L, 1) as UIButtonMessage;  
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }


            LuaDLL.lua_pushstring(L, obj.functionName);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_functionName(IntPtr L)
        {
            UIButtonMessage obj = Funcs.GetObj(L, 1) as UIButtonMessage;  
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
             obj.functionName = LuaDLL.lua_tostring(L, 2);  
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_trigger(IntPtr L)
        {
            UIButtonMessage obj = Funcs.GetObj(L, 1) as UIButtonMessage;  
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }


            // The Trigger enum crosses into Lua as its underlying integer, and set_trigger casts
            // it back.
            LuaDLL.lua_pushinteger(L, (int)obj.trigger );
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_trigger(IntPtr L)
        {
            UIButtonMessage obj = Funcs.GetObj(L, 1) as UIButtonMessage;  
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
             // C# enum casts do not check the range, so an integer that matches no Trigger member
             // is stored unchanged.
             obj.trigger = (UIButtonMessage.Trigger) LuaDLL.lua_tointeger(L, 2) ;  
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_includeChildren(IntPtr L)
        {
            UIButtonMessage obj = Funcs.GetObj(L, 1) as UIButtonMessage;  
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }


            LuaDLL.lua_pushboolean(L, (bool)obj.includeChildren  );
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_includeChildren(IntPtr L)
        {
            UIButtonMessage obj = Funcs.GetObj(L, 1) as UIButtonMessage;  
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
             // lua_toboolean converts rather than type-checks, so slot 2 may hold any Lua value,
             // not just a boolean.
             obj.includeChildren = (bool) LuaDLL.lua_toboolean(L, 2);  
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_isnil(IntPtr L)
        {

            // Slot 1 is read as raw userdata, and its address is the key into the shared objs
            // dictionary.
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UIButtonMessage lo = null;
            object o = null;

            if (objs.TryGetValue(ptr.ToInt64(), out o))
            {
                // The cast is direct, so an entry of another type throws InvalidCastException
                // instead of reporting nil.
                lo = (UIButtonMessage)o;

                LuaDLL.lua_pushboolean(L, lo == null);
            }
            else
            {
                // An address with no entry in objs is reported to Lua as nil (true).
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Fills a new method table with the callbacks under their Lua names and publishes it.
        /// SetMtLink reads the global this creates, so Register must be called before it.
        /// </summary>
        static public void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstdcallcfunction(L, get_target);
            LuaDLL.lua_setfield(L, -2, "get_target");

            LuaDLL.lua_pushstdcallcfunction(L, set_target);
            LuaDLL.lua_setfield(L, -2, "set_target");

            LuaDLL.lua_pushstdcallcfunction(L, get_functionName);
            LuaDLL.lua_setfield(L, -2, "get_functionName");

            LuaDLL.lua_pushstdcallcfunction(L, set_functionName);
            LuaDLL.lua_setfield(L, -2, "set_functionName");

            LuaDLL.lua_pushstdcallcfunction(L, get_trigger);
            LuaDLL.lua_setfield(L, -2, "get_trigger");

            LuaDLL.lua_pushstdcallcfunction(L, set_trigger);
            LuaDLL.lua_setfield(L, -2, "set_trigger");

            LuaDLL.lua_pushstdcallcfunction(L, get_includeChildren);
            LuaDLL.lua_setfield(L, -2, "get_includeChildren");

            LuaDLL.lua_pushstdcallcfunction(L, set_includeChildren);
            LuaDLL.lua_setfield(L, -2, "set_includeChildren");

            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");

            // unbind is backed by a shared LuaStatic helper, not by a UIButtonMessage-specific
            // callback.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");


            // lua_setglobal pops its value, so the table is duplicated first; the original stays
            // on the stack for the __index step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIButtonMessage");

            // Stack is now [method table, new table]; the new table's __index points back at the
            // method table so it can serve as a metatable.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");

            LuaDLL.lua_setglobal(L, "mtpUIButtonMessage");
            // Pops the remaining method table, so Register leaves the stack as it found it.
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Needs mtUIButtonMessage from Register and mtpMonoBehaviour from the MonoBehaviour
        /// binding to exist already.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUIButtonMessage");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            // Makes mtpMonoBehaviour the metatable of the method table, so names missing here are
            // resolved through the MonoBehaviour table's __index.
            LuaDLL.lua_setmetatable(L, -2);

            // Stack is [method table, named table]; the named table gets the type name and
            // GameObjectGC as its __gc handler.
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstring(L, "UIButtonMessage");
            LuaDLL.lua_setfield(L, -2, "name");

            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");

            // With the stack [method, named, empty, createcstable], each pushvalue(-4) copies the
            // next table in turn, because every push shifts the offsets by one.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Calls createcstable(method table, named table, empty table) and keeps no results,
            // leaving the three tables on the stack.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops the empty table and installs it as the named table's metatable. setglobal then
            // publishes the named table as UIButtonMessage, and the final pop removes the method
            // table.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIButtonMessage");
            LuaDLL.lua_pop(L, 1);
        }
    }

}
