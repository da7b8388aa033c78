/*
 * Binds ECComponentHostPlayer to Lua member by member. Each callback takes the component from
 * index 1, raises a Lua error if it is absent, then reads or writes one field or forwards to one
 * method, with further arguments read from index 2 onward. The static instance accessors take no
 * component and work on index 1 directly. gunlist crosses to Lua as nested 1-based tables built
 * from a list of lists and read back into a fresh one. Register publishes the callback table as
 * mtECComponentHostPlayer with the __index proxy mtpECComponentHostPlayer. SetMtLink chains
 * lookups to the mtpECComponentPlayer binding and creates the global ECComponentHostPlayer table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable SA1312, SA1313, SA1600

namespace LuaInterface
{
    public class LuaECComponentHostPlayer
    {
        /// <summary>
        /// reference to full object table
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_lockGunRotate(IntPtr L)
        {
            // A missing object and one of another type both become null here and take the Lua
            // error path.
            ECComponentHostPlayer obj = Funcs.GetObj(L, 1) as ECComponentHostPlayer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushboolean(L, obj.lockGunRotate);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_lockGunRotate(IntPtr L)
        {
            ECComponentHostPlayer obj = Funcs.GetObj(L, 1) as ECComponentHostPlayer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // lua_toboolean follows Lua truthiness: only nil and false give false, so passing 0 or
            // an empty string still sets lockGunRotate to true.
            obj.lockGunRotate = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_camEulerAngleY(IntPtr L)
        {
            ECComponentHostPlayer obj = Funcs.GetObj(L, 1) as ECComponentHostPlayer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushnumber(L, obj.camEulerAngleY);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_camEulerAngleY(IntPtr L)
        {
            ECComponentHostPlayer obj = Funcs.GetObj(L, 1) as ECComponentHostPlayer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // A non-number becomes 0, and the Lua double is narrowed to float.
            obj.camEulerAngleY = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_mainCameraTrans(IntPtr L)
        {
            ECComponentHostPlayer obj = Funcs.GetObj(L, 1) as ECComponentHostPlayer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // A null transform is still pushed through addGameObject2Lua with an empty type name;
            // otherwise it is tagged "Transform".
            if (obj.mainCameraTrans == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.mainCameraTrans, "Transform");
            }

            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_mainCameraTrans(IntPtr L)
        {
            ECComponentHostPlayer obj = Funcs.GetObj(L, 1) as ECComponentHostPlayer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Nil clears mainCameraTrans. Any other value is cast straight to Transform, which
            // throws for an object of another type.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.mainCameraTrans = (Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.mainCameraTrans = null;
            }

            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_instance(IntPtr L)
        {
            // instance is static, so no component is taken from the stack and no null-object error
            // is raised; a null instance is pushed like a null field.
            if (ECComponentHostPlayer.instance == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, ECComponentHostPlayer.instance, "ECComponentHostPlayer");
            }

            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_instance(IntPtr L)
        {
            // With no component argument, the new value sits at index 1 rather than 2; nil clears
            // the static reference.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                ECComponentHostPlayer.instance = (ECComponentHostPlayer)Funcs.GetObj(L, 1);
            }
            else
            {
                ECComponentHostPlayer.instance = null;
            }

            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_gunlist(IntPtr L)
        {
            ECComponentHostPlayer obj = Funcs.GetObj(L, 1) as ECComponentHostPlayer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Outer key counter. It is incremented before each use so that the Lua keys start at
            // 1.
            int _tb2 = 0;
            LuaDLL.lua_newtable(L);
            // Each inner list becomes its own table, which is filled while it sits above the outer
            // table.
            foreach (var _it1 in obj.gunlist)
            {
                int _tb3 = 0;
                LuaDLL.lua_newtable(L);
                foreach (var _it2 in _it1)
                {
                    // The stack is [outer, inner, item]; the key is pushed and lua_insert moves it
                    // under the item, giving [outer, inner, key, item], so settable at -3 stores
                    // inner[key] = item and pops both. The first item of each list lands at
                    // inner[1].
                    LuaStatic.addGameObject2Lua(L, _it2, "TurrentLaserInfo");
                    _tb3++;
                    LuaDLL.lua_pushnumber(L, _tb3);
                    LuaDLL.lua_insert(L, -2);
                    LuaDLL.lua_settable(L, -3);
                }

                _tb2++;
                // The same key-then-insert step one level up: [outer, key, inner] lets settable at
                // -3 store outer[n] = inner, leaving only the outer table as the result.
                LuaDLL.lua_pushnumber(L, _tb2);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }

            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_gunlist(IntPtr L)
        {
            ECComponentHostPlayer obj = Funcs.GetObj(L, 1) as ECComponentHostPlayer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // The field gets a new list instead of clearing the old one, so C# code still holding
            // the previous list keeps its old contents.
            obj.gunlist = new List<List<ECComponentHostPlayer.TurrentLaserInfo>>();
            // The outer table is measured at index 2 but read with gettable at -2 below. The two
            // agree only when the stack holds exactly the component and the table, which is the
            // layout this loop expects.
            int _tb1 = LuaDLL.lua_objlen(L, 2);
            for (int _i1 = 0; _i1 < _tb1; _i1++)
            {
                List<ECComponentHostPlayer.TurrentLaserInfo> _e1 = null;
                // Pushes key i+1, which gettable replaces with t[i+1]; from [self, t] the first
                // pass gives [self, t, t[1]].
                LuaDLL.lua_pushinteger(L, _i1 + 1);
                LuaDLL.lua_gettable(L, -2);
                _e1 = new List<ECComponentHostPlayer.TurrentLaserInfo>();
                int _tb2 = LuaDLL.lua_objlen(L, -1);
                for (int _i2 = 0; _i2 < _tb2; _i2++)
                {
                    ECComponentHostPlayer.TurrentLaserInfo _e2 = default(ECComponentHostPlayer.TurrentLaserInfo);
                    LuaDLL.lua_pushinteger(L, _i2 + 1);
                    // The stack is now [self, t, inner, item]; the pop below puts the inner table
                    // back on top for the next key.
                    LuaDLL.lua_gettable(L, -2);
                    // A nil element is stored as default(TurrentLaserInfo) instead of being
                    // skipped, so the C# list keeps the Lua length.
                    if (!LuaDLL.lua_isnil(L, -1))
                    {
                        _e2 = (ECComponentHostPlayer.TurrentLaserInfo)Funcs.GetObj(L, -1);
                    }
                    else
                    {
                        ECComponentHostPlayer.TurrentLaserInfo var_e2 = default(ECComponentHostPlayer.TurrentLaserInfo);
                        _e2 = var_e2;
                    }

                    LuaDLL.lua_pop(L, 1);
                    _e1.Add(_e2);
                }

                // Pops the inner table, so t is back at -2 for the next outer index.
                LuaDLL.lua_pop(L, 1);
                obj.gunlist.Add(_e1);
            }

            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int AutoMove(IntPtr L)
        {
            ECComponentHostPlayer obj = Funcs.GetObj(L, 1) as ECComponentHostPlayer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            float _1tx = 0;
            // The coordinates come from indices 2 and 3, and a missing or non-number argument
            // becomes 0.
            _1tx = (float)LuaDLL.lua_tonumber(L, 2);
            float _1ty = 0;
            _1ty = (float)LuaDLL.lua_tonumber(L, 3);
            obj.AutoMove(_1tx, _1ty);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int PitchTorpedo(IntPtr L)
        {
            ECComponentHostPlayer obj = Funcs.GetObj(L, 1) as ECComponentHostPlayer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            float _1my = 0;
            // The single argument is at index 2, and a non-number passes 0.
            _1my = (float)LuaDLL.lua_tonumber(L, 2);
            obj.PitchTorpedo(_1my);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int ResetPitchTorpedo(IntPtr L)
        {
            ECComponentHostPlayer obj = Funcs.GetObj(L, 1) as ECComponentHostPlayer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.ResetPitchTorpedo();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Destroylr(IntPtr L)
        {
            ECComponentHostPlayer obj = Funcs.GetObj(L, 1) as ECComponentHostPlayer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.Destroylr();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int ResetPitchTorpedoToCamera(IntPtr L)
        {
            ECComponentHostPlayer obj = Funcs.GetObj(L, 1) as ECComponentHostPlayer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.ResetPitchTorpedoToCamera();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int TestCollisionWarning(IntPtr L)
        {
            ECComponentHostPlayer obj = Funcs.GetObj(L, 1) as ECComponentHostPlayer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            Vector3 _2fromPos = default(Vector3);
            Vector3 var__2fromPos = default(Vector3);
            // The start position, direction and probe distance are read from indices 2, 3 and 4;
            // the int from TestCollisionWarning is pushed back as the only result.
            var__2fromPos = LuaStatic.ReadVector3FromLua(L, 2);
            _2fromPos = var__2fromPos;
            Vector3 _2dir = default(Vector3);
            Vector3 var__2dir = default(Vector3);
            var__2dir = LuaStatic.ReadVector3FromLua(L, 3);
            _2dir = var__2dir;
            float _2maxDisProbe = 0;
            _2maxDisProbe = (float)LuaDLL.lua_tonumber(L, 4);
            int _rt1 = obj.TestCollisionWarning(_2fromPos, _2dir, (float)_2maxDisProbe);

            LuaDLL.lua_pushinteger(L, _rt1);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int AlarmLevel(IntPtr L)
        {
            ECComponentHostPlayer obj = Funcs.GetObj(L, 1) as ECComponentHostPlayer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            Vector3 _3fromPos = default(Vector3);
            Vector3 var__3fromPos = default(Vector3);
            // Like TestCollisionWarning, with the two distances taken from indices 4 and 5 and
            // passed in that order; the returned int is pushed as the result.
            var__3fromPos = LuaStatic.ReadVector3FromLua(L, 2);
            _3fromPos = var__3fromPos;
            Vector3 _3dir = default(Vector3);
            Vector3 var__3dir = default(Vector3);
            var__3dir = LuaStatic.ReadVector3FromLua(L, 3);
            _3dir = var__3dir;
            float _3maxDisProbeWarning = 0;
            _3maxDisProbeWarning = (float)LuaDLL.lua_tonumber(L, 4);
            float _3maxDisProbeAlarm = 0;
            _3maxDisProbeAlarm = (float)LuaDLL.lua_tonumber(L, 5);
            int _rt2 = obj.AlarmLevel(_3fromPos, _3dir, (float)_3maxDisProbeWarning, (float)_3maxDisProbeAlarm);

            LuaDLL.lua_pushinteger(L, _rt2);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetLineRenderWidth(IntPtr L)
        {
            ECComponentHostPlayer obj = Funcs.GetObj(L, 1) as ECComponentHostPlayer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            float _4showTime = 0;
            // The number at index 2 is the only argument forwarded to SetLineRenderWidth.
            _4showTime = (float)LuaDLL.lua_tonumber(L, 2);
            obj.SetLineRenderWidth(_4showTime);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr luapointer = LuaDLL.lua_touserdata(L, 1);
            ECComponentHostPlayer obj = null;
            object monoPointer = null;

            // An unknown address reports true; a known one reports whether the stored reference
            // compares equal to null.
            if (objs.TryGetValue(luapointer.ToInt64(), out monoPointer))
            {
                obj = (ECComponentHostPlayer)(monoPointer);
                LuaDLL.lua_pushboolean(L, obj == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }

            return 1;
        }

        public static void Register(System.IntPtr L)
        {
            // Method table for this type. get_instance and set_instance sit beside the per-object
            // accessors even though they take no component argument.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_lockGunRotate);
            LuaDLL.lua_setfield(L, -2, "get_lockGunRotate");

            LuaDLL.lua_pushstdcallcfunction(L, set_lockGunRotate);
            LuaDLL.lua_setfield(L, -2, "set_lockGunRotate");

            LuaDLL.lua_pushstdcallcfunction(L, get_camEulerAngleY);
            LuaDLL.lua_setfield(L, -2, "get_camEulerAngleY");

            LuaDLL.lua_pushstdcallcfunction(L, set_camEulerAngleY);
            LuaDLL.lua_setfield(L, -2, "set_camEulerAngleY");

            LuaDLL.lua_pushstdcallcfunction(L, get_mainCameraTrans);
            LuaDLL.lua_setfield(L, -2, "get_mainCameraTrans");

            LuaDLL.lua_pushstdcallcfunction(L, set_mainCameraTrans);
            LuaDLL.lua_setfield(L, -2, "set_mainCameraTrans");

            LuaDLL.lua_pushstdcallcfunction(L, get_instance);
            LuaDLL.lua_setfield(L, -2, "get_instance");

            LuaDLL.lua_pushstdcallcfunction(L, set_instance);
            LuaDLL.lua_setfield(L, -2, "set_instance");

            LuaDLL.lua_pushstdcallcfunction(L, get_gunlist);
            LuaDLL.lua_setfield(L, -2, "get_gunlist");

            LuaDLL.lua_pushstdcallcfunction(L, set_gunlist);
            LuaDLL.lua_setfield(L, -2, "set_gunlist");

            LuaDLL.lua_pushstdcallcfunction(L, AutoMove);
            LuaDLL.lua_setfield(L, -2, "AutoMove");

            LuaDLL.lua_pushstdcallcfunction(L, PitchTorpedo);
            LuaDLL.lua_setfield(L, -2, "PitchTorpedo");

            LuaDLL.lua_pushstdcallcfunction(L, ResetPitchTorpedo);
            LuaDLL.lua_setfield(L, -2, "ResetPitchTorpedo");

            LuaDLL.lua_pushstdcallcfunction(L, Destroylr);
            LuaDLL.lua_setfield(L, -2, "Destroylr");

            LuaDLL.lua_pushstdcallcfunction(L, ResetPitchTorpedoToCamera);
            LuaDLL.lua_setfield(L, -2, "ResetPitchTorpedoToCamera");

            LuaDLL.lua_pushstdcallcfunction(L, TestCollisionWarning);
            LuaDLL.lua_setfield(L, -2, "TestCollisionWarning");

            LuaDLL.lua_pushstdcallcfunction(L, AlarmLevel);
            LuaDLL.lua_setfield(L, -2, "AlarmLevel");

            LuaDLL.lua_pushstdcallcfunction(L, SetLineRenderWidth);
            LuaDLL.lua_setfield(L, -2, "SetLineRenderWidth");

            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");

            // unbind maps to the shared LuaStatic.removeGameObjectFrameCache.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");

            // The copy is consumed by setglobal, and the original stays for the proxy built next.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECComponentHostPlayer");

            // [methods, proxy, methods]: proxy.__index = methods, proxy becomes
            // mtpECComponentHostPlayer, and the pop restores the entry stack.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpECComponentHostPlayer");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(System.IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtECComponentHostPlayer");

            // Keys not bound here are looked up through mtpECComponentPlayer's __index. That
            // global must already exist, so ECComponentPlayer's Register has to run first.
            LuaDLL.lua_getglobal(L, "mtpECComponentPlayer");
            LuaDLL.lua_setmetatable(L, -2);

            // Table T receives the type name and the __gc hook; the stack is [methods, T].
            LuaDLL.lua_newtable(L);

            // name
            LuaDLL.lua_pushstring(L, "ECComponentHostPlayer");
            LuaDLL.lua_setfield(L, -2, "name");

            // __gc
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");

            // tip
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // After createcstable is pushed the stack is [methods, T, U, f]; each push shifts it,
            // so -4 names methods, then T, then U.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // createcstable(methods, T, U) runs in protected mode with no results kept, then T is
            // popped into U's metatable.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);

            // U becomes the global ECComponentHostPlayer, and the pop removes the method table,
            // leaving the stack balanced.
            LuaDLL.lua_setglobal(L, "ECComponentHostPlayer");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
