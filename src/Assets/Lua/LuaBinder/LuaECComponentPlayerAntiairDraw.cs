/*
 * Lets Lua scripts read and write three fields of an ECComponentPlayerAntiairDraw and call five of
 * its methods. Each callback takes the component from Lua stack slot 1 through Funcs.GetObj,
 * raises a Lua error when that yields no component of this type, reads any arguments from slot 2
 * on, and returns how many values it pushed. Register publishes the callback table and a proxy
 * metatable as globals. SetMtLink must run after it, and after MonoBehaviour's Register, because
 * it looks both up by global name to chain them and to build the public
 * ECComponentPlayerAntiairDraw table.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaECComponentPlayerAntiairDraw
    {
        /// <summary>
        /// Holds the same dictionary instance as LuaStatic.objs, keyed by a Lua userdata address as
        /// a long; get_isnil reads it.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// The `as` cast turns both a missing object and one of another type into null, so either
        /// case ends in the traceback and lua_error below. The float field reaches Lua as a Lua
        /// number, and the 1 returned tells Lua one result was pushed.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_redius(IntPtr L)
        {
            ECComponentPlayerAntiairDraw obj = Funcs.GetObj(L, 1) as ECComponentPlayerAntiairDraw;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.redius);
            return 1;
        }

        /// <summary>
        /// lua_tonumber yields 0 for a missing or non-numeric second argument, so a bare
        /// set_redius(obj) stores 0; the double is narrowed to float. Returns 0 because nothing is
        /// pushed.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_redius(IntPtr L)
        {
            ECComponentPlayerAntiairDraw obj = Funcs.GetObj(L, 1) as ECComponentPlayerAntiairDraw;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.redius = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_cd(IntPtr L)
        {
            ECComponentPlayerAntiairDraw obj = Funcs.GetObj(L, 1) as ECComponentPlayerAntiairDraw;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.cd);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_cd(IntPtr L)
        {
            ECComponentPlayerAntiairDraw obj = Funcs.GetObj(L, 1) as ECComponentPlayerAntiairDraw;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.cd = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// When the field is null, addGameObject2Lua gets null and an empty type name instead of
        /// the object and "GameObject".
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_antiairPrefab(IntPtr L)
        {
            ECComponentPlayerAntiairDraw obj = Funcs.GetObj(L, 1) as ECComponentPlayerAntiairDraw;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (obj.antiairPrefab == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.antiairPrefab, "GameObject");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_antiairPrefab(IntPtr L)
        {
            ECComponentPlayerAntiairDraw obj = Funcs.GetObj(L, 1) as ECComponentPlayerAntiairDraw;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A nil second argument clears the prefab. Any other value goes through Funcs.GetObj
            // and an explicit cast, so an object of another type throws InvalidCastException
            // rather than raising a Lua error.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.antiairPrefab = (UnityEngine.GameObject)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.antiairPrefab = null;
            }
            return 0;
        }

        #region Methods

        /// <summary>
        /// Each wrapper in this region forwards the call to the component and returns 0, since it
        /// pushes nothing back.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int Start(IntPtr L)
        {
            ECComponentPlayerAntiairDraw obj = Funcs.GetObj(L, 1) as ECComponentPlayerAntiairDraw;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.Start();
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int SetLife(IntPtr L)
        {
            ECComponentPlayerAntiairDraw obj = Funcs.GetObj(L, 1) as ECComponentPlayerAntiairDraw;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }


            // A missing or non-numeric argument becomes 0: SetLife(obj, 2.5) passes 2.5f, and
            // SetLife(obj) passes 0f.
            float _lifeTime = 0;
            _lifeTime = (float)LuaDLL.lua_tonumber(L, 2);



            obj.SetLife((float)_lifeTime);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int Update(IntPtr L)
        {
            ECComponentPlayerAntiairDraw obj = Funcs.GetObj(L, 1) as ECComponentPlayerAntiairDraw;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.Update();
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int OnDestroy(IntPtr L)
        {
            ECComponentPlayerAntiairDraw obj = Funcs.GetObj(L, 1) as ECComponentPlayerAntiairDraw;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.OnDestroy();
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int Release(IntPtr L)
        {
            ECComponentPlayerAntiairDraw obj = Funcs.GetObj(L, 1) as ECComponentPlayerAntiairDraw;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.Release();
            return 0;
        }



        #endregion

        #region Create

        /// <summary>
        /// Pushes true when the userdata address in slot 1 has no entry in objs or its entry is
        /// null. A non-userdata argument makes lua_touserdata return NULL, so the lookup uses key
        /// 0.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr p = LuaDLL.lua_touserdata(L, 1);
            ECComponentPlayerAntiairDraw obj = null;
            object ostr = null;
            if (objs.TryGetValue(p.ToInt64(), out ostr))
            {
                obj = (ECComponentPlayerAntiairDraw)ostr;
                LuaDLL.lua_pushboolean(L, obj == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Fills a table with the callbacks under their Lua names, publishes it as
        /// mtECComponentPlayerAntiairDraw, then publishes as mtpECComponentPlayerAntiairDraw a
        /// second table whose __index is the first. A value with that second table as its metatable
        /// finds these callbacks by name.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_redius);
            LuaDLL.lua_setfield(L, -2, "get_redius");
            LuaDLL.lua_pushstdcallcfunction(L, set_redius);
            LuaDLL.lua_setfield(L, -2, "set_redius");
            LuaDLL.lua_pushstdcallcfunction(L, get_cd);
            LuaDLL.lua_setfield(L, -2, "get_cd");
            LuaDLL.lua_pushstdcallcfunction(L, set_cd);
            LuaDLL.lua_setfield(L, -2, "set_cd");
            LuaDLL.lua_pushstdcallcfunction(L, get_antiairPrefab);
            LuaDLL.lua_setfield(L, -2, "get_antiairPrefab");
            LuaDLL.lua_pushstdcallcfunction(L, set_antiairPrefab);
            LuaDLL.lua_setfield(L, -2, "set_antiairPrefab");
            LuaDLL.lua_pushstdcallcfunction(L, Start);
            LuaDLL.lua_setfield(L, -2, "Start");
            LuaDLL.lua_pushstdcallcfunction(L, SetLife);
            LuaDLL.lua_setfield(L, -2, "SetLife");
            LuaDLL.lua_pushstdcallcfunction(L, Update);
            LuaDLL.lua_setfield(L, -2, "Update");
            LuaDLL.lua_pushstdcallcfunction(L, OnDestroy);
            LuaDLL.lua_setfield(L, -2, "OnDestroy");
            LuaDLL.lua_pushstdcallcfunction(L, Release);
            LuaDLL.lua_setfield(L, -2, "Release");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");

            // setglobal pops this copy, which leaves the callback table on the stack for the
            // __index step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECComponentPlayerAntiairDraw");

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpECComponentPlayerAntiairDraw");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Sets mtpMonoBehaviour as the metatable of the callback table, so names missing here are
        /// looked up through MonoBehaviour's tables; if that global is still nil, lua_setmetatable
        /// clears the metatable instead.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtECComponentPlayerAntiairDraw");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ECComponentPlayerAntiairDraw");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each push shifts the stack by one, so the three pushvalue(-4) calls copy the
            // callback table, the name/__gc table and the empty table, in that order, as
            // createcstable's three arguments.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // lua_pcall pops the function and its three arguments and asks for no results.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The third table becomes the metatable of the name/__gc table. setglobal then
            // publishes that table as ECComponentPlayerAntiairDraw, and the final pop removes the
            // callback table.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "ECComponentPlayerAntiairDraw");
            LuaDLL.lua_pop(L, 1);
        }

        #endregion
    }
}
