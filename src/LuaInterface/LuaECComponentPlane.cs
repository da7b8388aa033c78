/*
 * Exposes the members and a few methods of an ECComponentPlane component to Lua as static C
 * functions that read their arguments off the Lua stack. Each wrapper except get_isnil first
 * resolves stack slot 1 to the component and raises a Lua error if that fails or the Unity object
 * is destroyed. Getters then push one value and return 1, and setters read slot 2, assign it and
 * return 0. Register builds a function table published as the global mtECComponentPlane, plus
 * mtpECComponentPlane, whose __index points at that table. SetMtLink reads those globals, so it
 * must run after Register; it chains the function table to mtpMonoBehaviour and creates the
 * ECComponentPlane global.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;
using Object = UnityEngine.Object;

namespace LuaInterface
{
    /// <summary>
    /// Holds only static members: one C function for each exposed member or method of
    /// ECComponentPlane, plus the two registration routines. Nothing shown here creates an instance
    /// of this class.
    /// </summary>
    public class LuaECComponentPlane
    {
        /// <summary>
        /// Refers to the same dictionary instance as LuaStatic.objs. get_isnil looks up Lua
        /// userdata handles in it by their address.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        /// <summary>
        /// Returns Player to Lua. MonoPInvokeCallback marks the static method as callable from
        /// native code, which ahead-of-time Unity builds need for a delegate handed to the Lua
        /// library, and each wrapper in this class carries it. The receiver is expected in slot 1,
        /// which is where a Lua colon call such as plane:get_Player() puts it.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_Player(IntPtr L)
        {
            // Funcs.GetObj resolves slot 1, and the as-cast turns a result of any other type into
            // null, so the guard below catches it instead of an InvalidCastException.
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            // Casting to UnityEngine.Object makes the comparison use Unity's overloaded equality,
            // which also treats a destroyed component as null. A Lua handle to a plane that has
            // since been destroyed is therefore rejected here as well.
            if ((UnityEngine.Object)self == null)
            {
                // lua_error raises whatever value is on top of the stack, so this call is relied
                // on to leave the error value there. The same text is used in every guarded
                // wrapper of this class.
                LuaStatic.traceback(L, "nullobj call");
                // In the Lua C API, lua_error does not return normally; control leaves the wrapper
                // through the Lua error mechanism.
                LuaDLL.lua_error(L);
                // Only gives the C# compiler a return value on this path.
                return 1;
            }
            // A null member still pushes a value, through addGameObject2Lua with a null object and
            // an empty type name, so the getter yields one result either way. A set member is
            // pushed under the name ECComponentPlayer.
            if (((ECComponentPlane)self).Player == null) LuaStatic.addGameObject2Lua(L, null, "");
            else { LuaStatic.addGameObject2Lua(L, ((ECComponentPlane)self).Player, "ECComponentPlayer"); }

            // One result is now on the stack for Lua.
            return 1;
        }

        /// <summary>
        /// Assigns slot 2 to Player. Lua nil clears it; any other value is resolved with
        /// Funcs.GetObj and cast explicitly, so a resolved object of another type throws
        /// InvalidCastException. Returns 0 because a setter pushes nothing.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_Player(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_isnil is tested first so that nil clears the member without Funcs.GetObj being
            // called on it.
            if (!LuaDLL.lua_isnil(L, 2)) ((ECComponentPlane)self).Player = (ECComponentPlayer)Funcs.GetObj(L, 2);
            else { ((ECComponentPlane)self).Player = null; }

            return 0;
        }

        /// <summary>
        /// Same shape as get_Player but reads Enemy. The type name passed is again
        /// ECComponentPlayer, matching the cast in set_Enemy.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_Enemy(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (((ECComponentPlane)self).Enemy == null) LuaStatic.addGameObject2Lua(L, null, "");
            else { LuaStatic.addGameObject2Lua(L, ((ECComponentPlane)self).Enemy, "ECComponentPlayer"); }

            return 1;
        }

        /// <summary>
        /// Writes Enemy from slot 2. Passing nil, as in plane:set_Enemy(nil), sets it to null.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_Enemy(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2)) ((ECComponentPlane)self).Enemy = (ECComponentPlayer)Funcs.GetObj(L, 2);
            else { ((ECComponentPlane)self).Enemy = null; }

            return 0;
        }

        /// <summary>
        /// Escort_ship holds an ECComponentPlayer, as the cast in set_Escort_ship shows, so it is
        /// pushed under the ECComponentPlayer name rather than ECComponentPlane.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_Escort_ship(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (((ECComponentPlane)self).Escort_ship == null) LuaStatic.addGameObject2Lua(L, null, "");
            else { LuaStatic.addGameObject2Lua(L, ((ECComponentPlane)self).Escort_ship, "ECComponentPlayer"); }

            return 1;
        }

        /// <summary>
        /// Slot 2 must be nil or resolve to an ECComponentPlayer. A plane component passed here
        /// would fail the explicit cast.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_Escort_ship(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2)) ((ECComponentPlane)self).Escort_ship = (ECComponentPlayer)Funcs.GetObj(L, 2);
            else { ((ECComponentPlane)self).Escort_ship = null; }

            return 0;
        }

        /// <summary>
        /// AirTarget is typed as another ECComponentPlane, so unlike the three references above it
        /// is pushed under the name ECComponentPlane.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_AirTarget(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (((ECComponentPlane)self).AirTarget == null) LuaStatic.addGameObject2Lua(L, null, "");
            else { LuaStatic.addGameObject2Lua(L, ((ECComponentPlane)self).AirTarget, "ECComponentPlane"); }

            return 1;
        }

        /// <summary>
        /// Nothing in this wrapper stops slot 2 from being the same component as slot 1, so
        /// plane:set_AirTarget(plane) assigns the plane to itself.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_AirTarget(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2)) ((ECComponentPlane)self).AirTarget = (ECComponentPlane)Funcs.GetObj(L, 2);
            else { ((ECComponentPlane)self).AirTarget = null; }

            return 0;
        }

        /// <summary>
        /// Escort_plane, like AirTarget, holds an ECComponentPlane. It is pushed under that name,
        /// or as the null value when unset.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_Escort_plane(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (((ECComponentPlane)self).Escort_plane == null) LuaStatic.addGameObject2Lua(L, null, "");
            else { LuaStatic.addGameObject2Lua(L, ((ECComponentPlane)self).Escort_plane, "ECComponentPlane"); }

            return 1;
        }

        /// <summary>
        /// Setter for Escort_plane with the same rule as the other reference setters: nil clears
        /// it, and a non-plane object fails the cast. No results are returned.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_Escort_plane(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2)) ((ECComponentPlane)self).Escort_plane = (ECComponentPlane)Funcs.GetObj(L, 2);
            else { ((ECComponentPlane)self).Escort_plane = null; }

            return 0;
        }

        /// <summary>
        /// Pushes attackZone through LuaStatic.WriteVector3ToLua. Returning 1 relies on that helper
        /// pushing exactly one value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_attackZone(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.WriteVector3ToLua(L, ((ECComponentPlane)self).attackZone);
            return 1;
        }


        /// <summary>
        /// Overwrites attackZone with the vector that LuaStatic.ReadVector3FromLua reads from slot
        /// 2. Vector3 is a struct, so all three components are replaced in one assignment.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_attackZone(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Vector3 v1;
            v1 = LuaStatic.ReadVector3FromLua(L, 2);
            ((ECComponentPlane)self).attackZone = v1;
            return 0;
        }

        /// <summary>
        /// Returns Destination as one Lua value, converted the same way as attackZone.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_Destination(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.WriteVector3ToLua(L, ((ECComponentPlane)self).Destination);
            return 1;
        }


        /// <summary>
        /// Replaces Destination from slot 2. The local v1 only carries the converted vector from
        /// the reader to the member.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_Destination(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Vector3 v1;
            v1 = LuaStatic.ReadVector3FromLua(L, 2);
            ((ECComponentPlane)self).Destination = v1;
            return 0;
        }

        /// <summary>
        /// Reads adjustAttackZone. These wrappers handle it apart from attackZone: each has its own
        /// getter and setter.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_adjustAttackZone(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.WriteVector3ToLua(L, ((ECComponentPlane)self).adjustAttackZone);
            return 1;
        }


        /// <summary>
        /// Writes adjustAttackZone from slot 2. This wrapper does not touch attackZone.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_adjustAttackZone(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Vector3 v1;
            v1 = LuaStatic.ReadVector3FromLua(L, 2);
            ((ECComponentPlane)self).adjustAttackZone = v1;
            return 0;
        }

        /// <summary>
        /// Pushes EscortPos as a single vector value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_EscortPos(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.WriteVector3ToLua(L, ((ECComponentPlane)self).EscortPos);
            return 1;
        }


        /// <summary>
        /// Sets EscortPos from slot 2. The reader is given absolute index 2, so any extra arguments
        /// after it are not read.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_EscortPos(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Vector3 v1;
            v1 = LuaStatic.ReadVector3FromLua(L, 2);
            ((ECComponentPlane)self).EscortPos = v1;
            return 0;
        }

        /// <summary>
        /// Returns AttackPoint through the shared vector writer, giving Lua one result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_AttackPoint(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.WriteVector3ToLua(L, ((ECComponentPlane)self).AttackPoint);
            return 1;
        }


        /// <summary>
        /// Assigns AttackPoint from slot 2, with the same conversion as the other vector setters.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_AttackPoint(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Vector3 v1;
            v1 = LuaStatic.ReadVector3FromLua(L, 2);
            ((ECComponentPlane)self).AttackPoint = v1;
            return 0;
        }

        /// <summary>
        /// Pushes EnemyDir. The wrapper passes the member to the writer as it is, with no
        /// normalizing of its own.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_EnemyDir(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.WriteVector3ToLua(L, ((ECComponentPlane)self).EnemyDir);
            return 1;
        }


        /// <summary>
        /// Assigns EnemyDir from slot 2. The wrapper itself does no scaling, so it passes a vector
        /// such as (3, 0, 4), with length 5, on unchanged.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_EnemyDir(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Vector3 v1;
            v1 = LuaStatic.ReadVector3FromLua(L, 2);
            ((ECComponentPlane)self).EnemyDir = v1;
            return 0;
        }

        /// <summary>
        /// Copies mRoadPoints into a new Lua array table with keys starting at 1. A list of two
        /// points becomes {p1, p2}, and an empty list becomes an empty table. A fresh table is
        /// built on every call.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_mRoadPoints(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Running key for the Lua array. It starts at 0 and is incremented before each use, so
            // the first key is 1, not 0.
            int i = 0;
            // The new table is on top and is again the top value after each pass, because each
            // pass pushes two values and lua_settable pops both.
            LuaDLL.lua_newtable(L);
            foreach (Vector3 val in ((ECComponentPlane)self).mRoadPoints)
            {
                // The stack is now table, vector. The steps below assume the writer pushed exactly
                // one value.
                LuaStatic.WriteVector3ToLua(L, val);
                ++i;
                // The stack is now table, vector, key.
                LuaDLL.lua_pushnumber(L, i);
                // lua_insert moves the key below the vector, giving table, key, vector, the order
                // lua_settable expects.
                LuaDLL.lua_insert(L, -2);
                // Sets table[key] = vector and pops key and vector. Index -3 is the table in that
                // three-value layout, and afterward the table is back on top.
                LuaDLL.lua_settable(L, -3);
            }
            // Only the filled table remains above the arguments, and it is the one result.
            return 1;
        }


        /// <summary>
        /// Replaces mRoadPoints with the points of the Lua array in slot 2, read in key order from
        /// 1 to n.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_mRoadPoints(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A new list is assigned instead of the earlier list object being cleared. This
            // wrapper leaves that earlier object's contents as they were.
            self.mRoadPoints = new List<Vector3>();
            // lua_objlen gives the array length of the table, for example 3 for {a, b, c}. With
            // nil it gives 0, and the new list stays empty.
            int i = LuaDLL.lua_objlen(L, 2);
            for (int i_ = 0; i_ < i; i_++)
            {
                Vector3 val; Vector3 v1;
                // Lua arrays are 1-based, so loop index 0 reads key 1 and index 2 reads key 3.
                LuaDLL.lua_pushinteger(L, i_ + 1);
                // After the key push, -2 is the value just below the key. That is the table only
                // while the table is the top argument, so the wrapper depends on being called with
                // exactly two arguments.
                LuaDLL.lua_gettable(L, -2);
                // The element for this key is now on top and is read from -1.
                v1 = LuaStatic.ReadVector3FromLua(L, -1);
                val = v1;
                // Popping the element returns the stack to its state before the pass, which keeps
                // -2 pointing at the table on the next pass.
                LuaDLL.lua_pop(L, 1);
                self.mRoadPoints.Add(val);
            }

            return 0;
        }

        /// <summary>
        /// Same conversion as get_mRoadPoints, but for modelPos. A list of three vectors comes back
        /// as a table with keys 1, 2 and 3.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_modelPos(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int i = 0;
            LuaDLL.lua_newtable(L);
            foreach (Vector3 val in ((ECComponentPlane)self).modelPos)
            {
                LuaStatic.WriteVector3ToLua(L, val);
                ++i;
                LuaDLL.lua_pushnumber(L, i);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }


        /// <summary>
        /// Rebuilds modelPos from the Lua array in slot 2, using the same stack steps as
        /// set_mRoadPoints. It also relies on the table being the last argument.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_modelPos(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // modelPos is given a fresh list before any reading. A table of length 0, or nil,
            // therefore leaves it empty rather than unchanged.
            self.modelPos = new List<Vector3>();
            int i = LuaDLL.lua_objlen(L, 2);
            for (int i_ = 0; i_ < i; i_++)
            {
                Vector3 val; Vector3 v1;
                LuaDLL.lua_pushinteger(L, i_ + 1);
                LuaDLL.lua_gettable(L, -2);
                v1 = LuaStatic.ReadVector3FromLua(L, -1);
                val = v1;
                LuaDLL.lua_pop(L, 1);
                self.modelPos.Add(val);
            }

            return 0;
        }

        /// <summary>
        /// state is handled as an integer and pushed with lua_pushinteger.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_state(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, ((ECComponentPlane)self).state);
            return 1;
        }

        /// <summary>
        /// Assigns state from slot 2 rather than calling ChangeState. A non-number argument
        /// converts to 0 under lua_tointeger.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_state(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).state = (int)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Pushes mTrans under the type name Transform, or as the null value when unset.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_mTrans(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (((ECComponentPlane)self).mTrans == null) LuaStatic.addGameObject2Lua(L, null, "");
            else { LuaStatic.addGameObject2Lua(L, ((ECComponentPlane)self).mTrans, "Transform"); }

            return 1;
        }

        /// <summary>
        /// Sets mTrans from slot 2. Nil clears it, and a resolved object must be a Transform for
        /// the explicit cast to succeed.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_mTrans(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2)) ((ECComponentPlane)self).mTrans = (Transform)Funcs.GetObj(L, 2);
            else { ((ECComponentPlane)self).mTrans = null; }

            return 0;
        }

        /// <summary>
        /// Type is an integer member. This getter and set_Type only move the number and do not
        /// interpret it.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_Type(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, ((ECComponentPlane)self).Type);
            return 1;
        }

        /// <summary>
        /// lua_tointeger converts slot 2. A Lua number with a fraction is not kept as given, and a
        /// non-number becomes 0.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_Type(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).Type = (int)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// SpeedMax is a float widened to a Lua number. For example, 0.1f reads back as about
        /// 0.100000001490116 rather than 0.1.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_SpeedMax(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, ((ECComponentPlane)self).SpeedMax);
            return 1;
        }

        /// <summary>
        /// lua_tonumber gives a double that is narrowed to float. It returns 0 for an argument that
        /// is neither a number nor a numeric string, and that 0 is what gets assigned.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_SpeedMax(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).SpeedMax = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// id is pushed as an integer.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_id(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, ((ECComponentPlane)self).id);
            return 1;
        }

        /// <summary>
        /// Writes id from slot 2 with the same integer conversion as set_Type. A missing argument
        /// yields 0.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_id(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).id = (int)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Radius getter. Widening the float to a Lua number loses nothing.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_Radius(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, ((ECComponentPlane)self).Radius);
            return 1;
        }

        /// <summary>
        /// Radius setter. The double from Lua is narrowed to float, which keeps only about seven
        /// significant digits.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_Radius(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).Radius = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// TurnRadius has its own accessor pair, apart from Radius.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_TurnRadius(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, ((ECComponentPlane)self).TurnRadius);
            return 1;
        }

        /// <summary>
        /// Writes only TurnRadius from slot 2, as a float.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_TurnRadius(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).TurnRadius = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// Returns Height as a Lua number, one result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_Height(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, ((ECComponentPlane)self).Height);
            return 1;
        }

        /// <summary>
        /// Sets Height from slot 2, with the double narrowed to float.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_Height(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).Height = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// Returns Speed. It is read by its own accessor, apart from SpeedMax.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_Speed(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, ((ECComponentPlane)self).Speed);
            return 1;
        }

        /// <summary>
        /// Assigns Speed from slot 2. The wrapper itself does not compare the value with SpeedMax
        /// or call changespeed.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_Speed(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).Speed = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// Returns aroundshipRadius as a Lua number.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_aroundshipRadius(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, ((ECComponentPlane)self).aroundshipRadius);
            return 1;
        }

        /// <summary>
        /// Sets aroundshipRadius from slot 2. A non-number argument gives 0.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_aroundshipRadius(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).aroundshipRadius = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// AttackRange is an integer, unlike the float distances around it, so it is pushed with
        /// lua_pushinteger.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_AttackRange(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, ((ECComponentPlane)self).AttackRange);
            return 1;
        }

        /// <summary>
        /// Because AttackRange is an integer, this setter uses lua_tointeger, and a value such as
        /// 12.5 is not kept as given.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_AttackRange(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).AttackRange = (int)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// mAutoRange is a float and is pushed as a Lua number.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_mAutoRange(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, ((ECComponentPlane)self).mAutoRange);
            return 1;
        }

        /// <summary>
        /// Sets mAutoRange, narrowing the Lua number to float.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_mAutoRange(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).mAutoRange = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// Returns mAttackPreDist as one Lua number.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_mAttackPreDist(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, ((ECComponentPlane)self).mAttackPreDist);
            return 1;
        }

        /// <summary>
        /// Sets mAttackPreDist. An argument that is not a number or a numeric string assigns 0.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_mAttackPreDist(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).mAttackPreDist = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// Returns AlarmDist as a Lua number.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_AlarmDist(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, ((ECComponentPlane)self).AlarmDist);
            return 1;
        }

        /// <summary>
        /// Sets AlarmDist from slot 2 with float narrowing.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_AlarmDist(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).AlarmDist = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// Returns Rotate, a float widened to a Lua number.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_Rotate(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, ((ECComponentPlane)self).Rotate);
            return 1;
        }

        /// <summary>
        /// Sets Rotate. The wrapper does no wrapping or clamping into a range of its own.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_Rotate(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).Rotate = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// mUnderHit is a bool pushed as a Lua boolean.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_mUnderHit(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, ((ECComponentPlane)self).mUnderHit);
            return 1;
        }

        /// <summary>
        /// Uses Lua truthiness: only nil and false give false, so set_mUnderHit(0) assigns true.
        /// This assigns the member rather than calling SetUnderAttack.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_mUnderHit(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).mUnderHit = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        /// <summary>
        /// isSelected is pushed as a Lua boolean.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isSelected(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, ((ECComponentPlane)self).isSelected);
            return 1;
        }

        /// <summary>
        /// Sets isSelected by Lua truthiness. An omitted argument reads as false.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_isSelected(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).isSelected = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        /// <summary>
        /// mPlaneNum is an integer and is pushed with lua_pushinteger.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_mPlaneNum(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, ((ECComponentPlane)self).mPlaneNum);
            return 1;
        }

        /// <summary>
        /// Sets mPlaneNum by integer conversion of slot 2, so a non-number gives 0.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_mPlaneNum(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).mPlaneNum = (int)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// mPlaneInterval has its own accessor pair. aPlaneInterval, further down, is a different
        /// member.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_mPlaneInterval(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, ((ECComponentPlane)self).mPlaneInterval);
            return 1;
        }

        /// <summary>
        /// Writes mPlaneInterval only, as a float from slot 2.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_mPlaneInterval(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).mPlaneInterval = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// Returns mTorpedoAngle. aTorpedoAngle has a separate pair of its own.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_mTorpedoAngle(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, ((ECComponentPlane)self).mTorpedoAngle);
            return 1;
        }

        /// <summary>
        /// Sets mTorpedoAngle from slot 2 as a float.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_mTorpedoAngle(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).mTorpedoAngle = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// Returns aTorpedoAngle as a Lua number.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_aTorpedoAngle(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, ((ECComponentPlane)self).aTorpedoAngle);
            return 1;
        }

        /// <summary>
        /// Writes aTorpedoAngle. This wrapper does not touch mTorpedoAngle.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_aTorpedoAngle(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).aTorpedoAngle = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// Returns aPlaneInterval, which is handled apart from mPlaneInterval.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_aPlaneInterval(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, ((ECComponentPlane)self).aPlaneInterval);
            return 1;
        }

        /// <summary>
        /// Sets aPlaneInterval from slot 2 with float narrowing.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_aPlaneInterval(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).aPlaneInterval = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// Returns debuffAngle as a Lua number.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_debuffAngle(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, ((ECComponentPlane)self).debuffAngle);
            return 1;
        }

        /// <summary>
        /// Sets debuffAngle with the same float conversion as the other angle setters.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_debuffAngle(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).debuffAngle = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// Returns mTorpedoDist as one Lua number.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_mTorpedoDist(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, ((ECComponentPlane)self).mTorpedoDist);
            return 1;
        }

        /// <summary>
        /// Sets mTorpedoDist. lua_tonumber also accepts a numeric string, so "40" assigns 40.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_mTorpedoDist(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).mTorpedoDist = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// Returns mTorpedoSpeed as a Lua number.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_mTorpedoSpeed(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, ((ECComponentPlane)self).mTorpedoSpeed);
            return 1;
        }

        /// <summary>
        /// Sets mTorpedoSpeed from slot 2 as a float.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_mTorpedoSpeed(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).mTorpedoSpeed = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// UpTorpedoAngle is a bool, not a float like the angle members around it, so it is pushed
        /// with lua_pushboolean.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_UpTorpedoAngle(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, ((ECComponentPlane)self).UpTorpedoAngle);
            return 1;
        }

        /// <summary>
        /// Sets UpTorpedoAngle by Lua truthiness, so a numeric argument such as 30 assigns true.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_UpTorpedoAngle(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).UpTorpedoAngle = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        /// <summary>
        /// Returns the bool mAutoFireTorpedo as a Lua boolean.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_mAutoFireTorpedo(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, ((ECComponentPlane)self).mAutoFireTorpedo);
            return 1;
        }

        /// <summary>
        /// Sets mAutoFireTorpedo. Any value other than nil or false assigns true.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_mAutoFireTorpedo(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).mAutoFireTorpedo = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        /// <summary>
        /// Returns AttackAng as a Lua number.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_AttackAng(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, ((ECComponentPlane)self).AttackAng);
            return 1;
        }

        /// <summary>
        /// Sets AttackAng from slot 2 as a float.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_AttackAng(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).AttackAng = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// Returns LandPos as one vector value through the shared writer.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_LandPos(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.WriteVector3ToLua(L, ((ECComponentPlane)self).LandPos);
            return 1;
        }


        /// <summary>
        /// Sets LandPos from the vector read at slot 2.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_LandPos(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Vector3 v1;
            v1 = LuaStatic.ReadVector3FromLua(L, 2);
            ((ECComponentPlane)self).LandPos = v1;
            return 0;
        }

        /// <summary>
        /// Returns visible as a Lua boolean.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_visible(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, ((ECComponentPlane)self).visible);
            return 1;
        }

        /// <summary>
        /// Assigns visible by Lua truthiness, so the empty string assigns true, because in Lua only
        /// nil and false count as false.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_visible(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).visible = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        /// <summary>
        /// Returns m_bSituka as a Lua boolean.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_m_bSituka(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, ((ECComponentPlane)self).m_bSituka);
            return 1;
        }

        /// <summary>
        /// Sets m_bSituka by Lua truthiness, so 0 assigns true.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_m_bSituka(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).m_bSituka = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        /// <summary>
        /// Calls changespeed on the component, with no arguments beyond the receiver, and returns
        /// no results to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int changespeed(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ((ECComponentPlane)self).changespeed();
            return 0;
        }

        /// <summary>
        /// Passes slot 2 to ChangeState as an integer; with no argument it passes 0. Unlike
        /// set_state, this goes through the component's method.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int ChangeState(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Initialized to 0 and then overwritten. The conversion itself already yields 0 for a
            // non-number.
            int v1 = 0;
            v1 = (int)LuaDLL.lua_tointeger(L, 2);
            ((ECComponentPlane)self).ChangeState(v1);
            return 0;
        }

        /// <summary>
        /// Calls IsShowMap and pushes its bool result, so Lua receives true or false, never nil.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int IsShowMap(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            bool o = ((ECComponentPlane)self).IsShowMap();
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }

        /// <summary>
        /// Unpacks twelve arguments from slots 2 to 13, in fixed positional order, and forwards
        /// them to SetAirInfo. They are three numbers, an integer, a boolean, three more numbers, a
        /// player reference, two plane references and a vector. Reordering parameters on the C#
        /// side means changing these slot numbers to match.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int SetAirInfo(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Slots 2 to 4 are floats. An omitted one becomes 0 through lua_tonumber.
            float v1 = 0f;
            v1 = (float)LuaDLL.lua_tonumber(L, 2);
            float v2 = 0f;
            v2 = (float)LuaDLL.lua_tonumber(L, 3);
            float v3 = 0f;
            v3 = (float)LuaDLL.lua_tonumber(L, 4);
            // Slot 5 is converted as an integer, so a fraction is not kept as given.
            int v4 = 0;
            v4 = (int)LuaDLL.lua_tointeger(L, 5);
            // Slot 6 follows Lua truthiness, so passing 0 here gives true.
            bool v5 = false;
            v5 = LuaDLL.lua_toboolean(L, 6);
            // Slots 7 to 9 are floats, converted like slots 2 to 4.
            float v6 = 0f;
            v6 = (float)LuaDLL.lua_tonumber(L, 7);
            float v7 = 0f;
            v7 = (float)LuaDLL.lua_tonumber(L, 8);
            float v8 = 0f;
            v8 = (float)LuaDLL.lua_tonumber(L, 9);
            ECComponentPlayer v9;
            // Slot 10 must be nil or resolve to an ECComponentPlayer. Nil is passed on as null.
            if ( !LuaDLL.lua_isnil(L, 10) ) v9 = (ECComponentPlayer)Funcs.GetObj(L, 10);
            else { v9 = null; }
            ECComponentPlane v10;
            // Slot 11 takes a plane reference, with the same nil rule.
            if ( !LuaDLL.lua_isnil(L, 11) ) v10 = (ECComponentPlane)Funcs.GetObj(L, 11);
            else { v10 = null; }
            ECComponentPlane v11;
            // Slot 12 is a second plane reference, read independently of slot 11, so both may name
            // the same plane.
            if ( !LuaDLL.lua_isnil(L, 12) ) v11 = (ECComponentPlane)Funcs.GetObj(L, 12);
            else { v11 = null; }
            // The last argument, slot 13, is the vector. v13 receives the converted value and is
            // copied into v12, which is what gets passed.
            Vector3 v12;
            Vector3 v13;
            v13 = LuaStatic.ReadVector3FromLua(L, 13);
            v12 = v13;
            ((ECComponentPlane)self).SetAirInfo(v1, v2, v3, v4, v5, v6, v7, v8, v9, v10, v11, v12);
            return 0;
        }

        /// <summary>
        /// Passes slot 2 to SetUnderAttack as a bool, by Lua truthiness. Compare set_mUnderHit,
        /// which assigns the member instead of calling the method.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int SetUnderAttack(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            bool v1;
            v1 = LuaDLL.lua_toboolean(L, 2);
            ((ECComponentPlane)self).SetUnderAttack(v1);
            return 0;
        }

        /// <summary>
        /// Reads one vector from slot 2 and hands it to the component's addRoadPoint. A Lua table
        /// fetched earlier from get_mRoadPoints was built separately and is not changed by this
        /// call.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int addRoadPoint(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Vector3 v1;
            Vector3 v2;
            v2 = LuaStatic.ReadVector3FromLua(L, 2);
            v1 = v2;
            ((ECComponentPlane)self).addRoadPoint(v1);
            return 0;
        }

        /// <summary>
        /// Forwards slot 2 to clearRoad as a bool. An omitted argument passes false.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int clearRoad(IntPtr L)
        {
            ECComponentPlane self = Funcs.GetObj(L, 1) as ECComponentPlane;
            if ((UnityEngine.Object)self == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            bool v1;
            v1 = LuaDLL.lua_toboolean(L, 2);
            ((ECComponentPlane)self).clearRoad(v1);
            return 0;
        }

        /// <summary>
        /// Reports whether the Lua handle in slot 1 no longer names a live plane. It has no nullobj
        /// guard: a dead handle is answered with true rather than raising an error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isnil(System.IntPtr L)
        {
            // Reads the raw userdata address in slot 1. Its integer value is the key into the
            // shared objs dictionary.
            IntPtr p = LuaDLL.lua_touserdata(L, 1);

            ECComponentPlane v;
            object o = null;
            // A handle whose key is missing from objs pushes true.
            if (objs.TryGetValue(p.ToInt64(), out o))
            {
                // The stored object is cast explicitly, which throws if the entry holds a
                // different type.
                v = (ECComponentPlane)o;
                // v == null uses the Unity equality operator that ECComponentPlane inherits, so a
                // destroyed component also reports true.
                LuaDLL.lua_pushboolean(L, v == null);
            }
            else
            {
                // A handle not found in objs counts as nil.
                LuaDLL.lua_pushboolean(L, true);
            }

            // Exactly one boolean is pushed on either path.
            return 1;
        }

        /// <summary>
        /// Builds the function table for this type and publishes it twice. mtECComponentPlane is
        /// the table of functions, and mtpECComponentPlane is a table whose __index is that
        /// function table. The stack height is the same on exit as on entry.
        /// </summary>
        public static void Register(IntPtr L)
        {
            // Function table. It is at index -2 whenever a function has just been pushed, so each
            // lua_setfield(-2) stores into it and pops the function.
            LuaDLL.lua_newtable(L);
            // Each wrapper is registered under its own method name, so Lua sees get_X and set_X
            // functions. A new wrapper above needs a matching pair of lines here.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_Player));
            LuaDLL.lua_setfield(L, -2, "get_Player");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_Player));
            LuaDLL.lua_setfield(L, -2, "set_Player");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_Enemy));
            LuaDLL.lua_setfield(L, -2, "get_Enemy");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_Enemy));
            LuaDLL.lua_setfield(L, -2, "set_Enemy");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_Escort_ship));
            LuaDLL.lua_setfield(L, -2, "get_Escort_ship");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_Escort_ship));
            LuaDLL.lua_setfield(L, -2, "set_Escort_ship");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_AirTarget));
            LuaDLL.lua_setfield(L, -2, "get_AirTarget");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_AirTarget));
            LuaDLL.lua_setfield(L, -2, "set_AirTarget");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_Escort_plane));
            LuaDLL.lua_setfield(L, -2, "get_Escort_plane");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_Escort_plane));
            LuaDLL.lua_setfield(L, -2, "set_Escort_plane");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_attackZone));
            LuaDLL.lua_setfield(L, -2, "get_attackZone");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_attackZone));
            LuaDLL.lua_setfield(L, -2, "set_attackZone");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_Destination));
            LuaDLL.lua_setfield(L, -2, "get_Destination");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_Destination));
            LuaDLL.lua_setfield(L, -2, "set_Destination");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_adjustAttackZone));
            LuaDLL.lua_setfield(L, -2, "get_adjustAttackZone");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_adjustAttackZone));
            LuaDLL.lua_setfield(L, -2, "set_adjustAttackZone");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_EscortPos));
            LuaDLL.lua_setfield(L, -2, "get_EscortPos");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_EscortPos));
            LuaDLL.lua_setfield(L, -2, "set_EscortPos");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_AttackPoint));
            LuaDLL.lua_setfield(L, -2, "get_AttackPoint");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_AttackPoint));
            LuaDLL.lua_setfield(L, -2, "set_AttackPoint");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_EnemyDir));
            LuaDLL.lua_setfield(L, -2, "get_EnemyDir");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_EnemyDir));
            LuaDLL.lua_setfield(L, -2, "set_EnemyDir");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_mRoadPoints));
            LuaDLL.lua_setfield(L, -2, "get_mRoadPoints");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_mRoadPoints));
            LuaDLL.lua_setfield(L, -2, "set_mRoadPoints");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_modelPos));
            LuaDLL.lua_setfield(L, -2, "get_modelPos");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_modelPos));
            LuaDLL.lua_setfield(L, -2, "set_modelPos");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_state));
            LuaDLL.lua_setfield(L, -2, "get_state");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_state));
            LuaDLL.lua_setfield(L, -2, "set_state");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_mTrans));
            LuaDLL.lua_setfield(L, -2, "get_mTrans");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_mTrans));
            LuaDLL.lua_setfield(L, -2, "set_mTrans");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_Type));
            LuaDLL.lua_setfield(L, -2, "get_Type");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_Type));
            LuaDLL.lua_setfield(L, -2, "set_Type");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_SpeedMax));
            LuaDLL.lua_setfield(L, -2, "get_SpeedMax");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_SpeedMax));
            LuaDLL.lua_setfield(L, -2, "set_SpeedMax");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_id));
            LuaDLL.lua_setfield(L, -2, "get_id");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_id));
            LuaDLL.lua_setfield(L, -2, "set_id");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_Radius));
            LuaDLL.lua_setfield(L, -2, "get_Radius");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_Radius));
            LuaDLL.lua_setfield(L, -2, "set_Radius");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_TurnRadius));
            LuaDLL.lua_setfield(L, -2, "get_TurnRadius");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_TurnRadius));
            LuaDLL.lua_setfield(L, -2, "set_TurnRadius");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_Height));
            LuaDLL.lua_setfield(L, -2, "get_Height");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_Height));
            LuaDLL.lua_setfield(L, -2, "set_Height");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_Speed));
            LuaDLL.lua_setfield(L, -2, "get_Speed");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_Speed));
            LuaDLL.lua_setfield(L, -2, "set_Speed");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_aroundshipRadius));
            LuaDLL.lua_setfield(L, -2, "get_aroundshipRadius");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_aroundshipRadius));
            LuaDLL.lua_setfield(L, -2, "set_aroundshipRadius");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_AttackRange));
            LuaDLL.lua_setfield(L, -2, "get_AttackRange");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_AttackRange));
            LuaDLL.lua_setfield(L, -2, "set_AttackRange");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_mAutoRange));
            LuaDLL.lua_setfield(L, -2, "get_mAutoRange");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_mAutoRange));
            LuaDLL.lua_setfield(L, -2, "set_mAutoRange");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_mAttackPreDist));
            LuaDLL.lua_setfield(L, -2, "get_mAttackPreDist");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_mAttackPreDist));
            LuaDLL.lua_setfield(L, -2, "set_mAttackPreDist");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_AlarmDist));
            LuaDLL.lua_setfield(L, -2, "get_AlarmDist");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_AlarmDist));
            LuaDLL.lua_setfield(L, -2, "set_AlarmDist");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_Rotate));
            LuaDLL.lua_setfield(L, -2, "get_Rotate");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_Rotate));
            LuaDLL.lua_setfield(L, -2, "set_Rotate");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_mUnderHit));
            LuaDLL.lua_setfield(L, -2, "get_mUnderHit");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_mUnderHit));
            LuaDLL.lua_setfield(L, -2, "set_mUnderHit");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isSelected));
            LuaDLL.lua_setfield(L, -2, "get_isSelected");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_isSelected));
            LuaDLL.lua_setfield(L, -2, "set_isSelected");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_mPlaneNum));
            LuaDLL.lua_setfield(L, -2, "get_mPlaneNum");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_mPlaneNum));
            LuaDLL.lua_setfield(L, -2, "set_mPlaneNum");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_mPlaneInterval));
            LuaDLL.lua_setfield(L, -2, "get_mPlaneInterval");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_mPlaneInterval));
            LuaDLL.lua_setfield(L, -2, "set_mPlaneInterval");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_mTorpedoAngle));
            LuaDLL.lua_setfield(L, -2, "get_mTorpedoAngle");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_mTorpedoAngle));
            LuaDLL.lua_setfield(L, -2, "set_mTorpedoAngle");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_aTorpedoAngle));
            LuaDLL.lua_setfield(L, -2, "get_aTorpedoAngle");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_aTorpedoAngle));
            LuaDLL.lua_setfield(L, -2, "set_aTorpedoAngle");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_aPlaneInterval));
            LuaDLL.lua_setfield(L, -2, "get_aPlaneInterval");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_aPlaneInterval));
            LuaDLL.lua_setfield(L, -2, "set_aPlaneInterval");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_debuffAngle));
            LuaDLL.lua_setfield(L, -2, "get_debuffAngle");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_debuffAngle));
            LuaDLL.lua_setfield(L, -2, "set_debuffAngle");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_mTorpedoDist));
            LuaDLL.lua_setfield(L, -2, "get_mTorpedoDist");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_mTorpedoDist));
            LuaDLL.lua_setfield(L, -2, "set_mTorpedoDist");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_mTorpedoSpeed));
            LuaDLL.lua_setfield(L, -2, "get_mTorpedoSpeed");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_mTorpedoSpeed));
            LuaDLL.lua_setfield(L, -2, "set_mTorpedoSpeed");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_UpTorpedoAngle));
            LuaDLL.lua_setfield(L, -2, "get_UpTorpedoAngle");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_UpTorpedoAngle));
            LuaDLL.lua_setfield(L, -2, "set_UpTorpedoAngle");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_mAutoFireTorpedo));
            LuaDLL.lua_setfield(L, -2, "get_mAutoFireTorpedo");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_mAutoFireTorpedo));
            LuaDLL.lua_setfield(L, -2, "set_mAutoFireTorpedo");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_AttackAng));
            LuaDLL.lua_setfield(L, -2, "get_AttackAng");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_AttackAng));
            LuaDLL.lua_setfield(L, -2, "set_AttackAng");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_LandPos));
            LuaDLL.lua_setfield(L, -2, "get_LandPos");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_LandPos));
            LuaDLL.lua_setfield(L, -2, "set_LandPos");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_visible));
            LuaDLL.lua_setfield(L, -2, "get_visible");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_visible));
            LuaDLL.lua_setfield(L, -2, "set_visible");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_m_bSituka));
            LuaDLL.lua_setfield(L, -2, "get_m_bSituka");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_m_bSituka));
            LuaDLL.lua_setfield(L, -2, "set_m_bSituka");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(changespeed));
            LuaDLL.lua_setfield(L, -2, "changespeed");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(ChangeState));
            LuaDLL.lua_setfield(L, -2, "ChangeState");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(IsShowMap));
            LuaDLL.lua_setfield(L, -2, "IsShowMap");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetAirInfo));
            LuaDLL.lua_setfield(L, -2, "SetAirInfo");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetUnderAttack));
            LuaDLL.lua_setfield(L, -2, "SetUnderAttack");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(addRoadPoint));
            LuaDLL.lua_setfield(L, -2, "addRoadPoint");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(clearRoad));
            LuaDLL.lua_setfield(L, -2, "clearRoad");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind is bound to LuaStatic.removeGameObjectFrameCache rather than to a wrapper in
            // this class.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // lua_setglobal pops its value, so the table is duplicated first to keep a copy on the
            // stack for the __index step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECComponentPlane");
            // Second table, which becomes mtpECComponentPlane.
            LuaDLL.lua_newtable(L);

            // With the new table on top, -2 is the function table, and its copy becomes the new
            // table's __index.
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");

            // Pops the __index table into the global, leaving only the function table.
            LuaDLL.lua_setglobal(L, "mtpECComponentPlane");

            // Removes the function table so the stack is balanced.
            LuaDLL.lua_pop(L, 1);
        }
        /// <summary>
        /// Links the ECComponentPlane function table into a metatable chain and creates the
        /// ECComponentPlane global. It reads mtECComponentPlane, so Register must run first. It
        /// also reads mtpMonoBehaviour, which must already exist for the link to take effect.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            // Stack: the function table built by Register.
            LuaDLL.lua_getglobal(L, "mtECComponentPlane");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            // Pops mtpMonoBehaviour and makes it the metatable of the function table. Names
            // missing from the function table are then looked up through that metatable's __index,
            // if it has one.
            LuaDLL.lua_setmetatable(L, -2);

            // New table that will become the ECComponentPlane global. The stack is now function
            // table, new table.
            LuaDLL.lua_newtable(L);

            // The new table gets a name field holding the type name.
            LuaDLL.lua_pushstring(L, "ECComponentPlane");
            LuaDLL.lua_setfield(L, -2, "name");
            // __gc on the new table is set to LuaStatic.GameObjectGC.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");

            // A third table. The stack is now function table, named table, third table.
            LuaDLL.lua_newtable(L);
            // createcstable is a Lua global looked up by name. Pushing it gives four values on the
            // stack.
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each pushvalue(-4) copies the value four below the top. Since the top grows by one
            // with each call, the three calls copy the function table, the named table and the
            // third table in turn, so createcstable receives them in that order.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Calls createcstable with three arguments and no results. On success, lua_pcall pops
            // the function and its arguments, leaving function table, named table, third table.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops the third table and makes it the metatable of the named table at -2.
            LuaDLL.lua_setmetatable(L, -2);

            // Publishes the named table as the ECComponentPlane global, popping it.
            LuaDLL.lua_setglobal(L, "ECComponentPlane");
            // Removes the function table, leaving the stack as it was on entry.
            LuaDLL.lua_pop(L, 1);
        }        
    }
}
