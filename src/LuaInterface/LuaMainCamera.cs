/*
 * Exposes MainCamera's static settings and four of its instance methods to Lua as native
 * callbacks. Each property accessor works on a static field: a getter pushes one value and returns
 * 1, and a setter reads its value from stack slot 1 and returns 0, so no self argument is passed.
 * The instance wrappers instead expect a MainCamera in slot 1 and read their arguments from slot 2
 * on. Register must run first: it builds the function table and stores it in the globals
 * mtMainCamera and mtpMainCamera. SetMtLink later reads mtMainCamera back, passes it to the Lua
 * function createcstable together with two new tables, and publishes one of them as the global
 * MainCamera.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Holds only static members. The callbacks act either on MainCamera's static fields or on a
    /// MainCamera instance that Lua passes in slot 1.
    /// </summary>
    public class LuaMainCamera
    {
        /// <summary>
        /// Copies the reference held in LuaStatic.objs when this class initializes, so both names
        /// share one dictionary unless LuaStatic.objs is later reassigned.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// MonoPInvokeCallback marks a static method as a target for native calls, so ahead-of-time
        /// builds can produce a native entry point for it. Every lua_CFunction defined in this
        /// class carries the attribute, because Lua reaches each one only through a function
        /// pointer.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_shipID(IntPtr L)
        {
            // shipID is an integer and is pushed as a Lua integer. The returned 1 tells Lua how
            // many results this call left on the stack.
            LuaDLL.lua_pushinteger(L, MainCamera.shipID);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_shipID(IntPtr L)
        {
            // Reads slot 1 rather than 2 because property setters receive only the new value.
            // Under the Lua C API a non-numeric argument converts to 0, so such a call sets shipID
            // to 0.
            MainCamera.shipID = LuaDLL.lua_tointeger(L, 1);
            // A setter leaves no results, so it returns 0.
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_offsetMin(IntPtr L)
        {
            // The float field is widened to double for lua_pushnumber. Widening is exact, so Lua
            // sees precisely the stored value.
            LuaDLL.lua_pushnumber(L, (double) MainCamera.offsetMin);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_offsetMin(IntPtr L)
        {
            // Narrowing to float rounds the value. For example, setting 0.1 from Lua stores 0.1f,
            // and get_offsetMin then returns about 0.100000001490116 rather than 0.1.
            MainCamera.offsetMin = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_offsetMax(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, (double) MainCamera.offsetMax);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_offsetMax(IntPtr L)
        {
            // offsetMin, offsetMax and offsetDefault are written independently. No order among the
            // three is enforced here, so each setter stores whatever it receives.
            MainCamera.offsetMax = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_offsetDefault(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, (double) MainCamera.offsetDefault);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_offsetDefault(IntPtr L)
        {
            // A double beyond float range becomes infinity on the cast. For example, 1e40 from Lua
            // stores +Infinity.
            MainCamera.offsetDefault = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_DeltaCoefficient(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, (double) MainCamera.DeltaCoefficient);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_DeltaCoefficient(IntPtr L)
        {
            // NaN from Lua, such as the result of 0/0, passes through the cast unchanged and is
            // stored as float NaN.
            MainCamera.DeltaCoefficient = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_degOffset(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, (double) MainCamera.degOffset);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_degOffset(IntPtr L)
        {
            // No wrapping or clamping is applied. An angle such as 720 is stored as 720.
            MainCamera.degOffset = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_distBias(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, (double) MainCamera.distBias);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_distBias(IntPtr L)
        {
            // Like the other scalar setters, this assigns the converted number directly, with no
            // validation of the value.
            MainCamera.distBias = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_controledCamera(IntPtr L)
        {
            // Camera is a UnityEngine.Object, whose overloaded == also treats a destroyed camera
            // as null. A destroyed camera therefore takes this branch and is pushed with an empty
            // type name.
            if (MainCamera.controledCamera == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                // The object is pushed with the type name "Camera". The GameObject fields further
                // down pass "GameObject" instead.
                LuaStatic.addGameObject2Lua(L, MainCamera.controledCamera, "Camera");
            }
            // Both branches push one value through addGameObject2Lua, so the count of results is 1
            // either way.
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_controledCamera(IntPtr L)
        {
            // A nil argument clears the field. Any other value is fetched with Funcs.GetObj and
            // direct-cast, so a value that resolves to a non-Camera object throws
            // InvalidCastException instead of being stored.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                MainCamera.controledCamera = (Camera) Funcs.GetObj(L, 1);
            }
            else
            {
                // Assigns null explicitly, so passing nil from Lua detaches a camera that was set
                // earlier.
                MainCamera.controledCamera = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_aimingCamera(IntPtr L)
        {
            // Uses the same null-or-typed branching as get_controledCamera, applied to the aiming
            // camera field.
            if (MainCamera.aimingCamera == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, MainCamera.aimingCamera, "Camera");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_aimingCamera(IntPtr L)
        {
            // The object setters test for nil first, so nil maps to null. The scalar setters have
            // no such test and would turn nil into 0.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                MainCamera.aimingCamera = (Camera) Funcs.GetObj(L, 1);
            }
            else
            {
                MainCamera.aimingCamera = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_gameCamMode(IntPtr L)
        {
            // gameCamMode is a plain integer field.
            LuaDLL.lua_pushinteger(L, MainCamera.gameCamMode);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_gameCamMode(IntPtr L)
        {
            // No range check is made, so any integer from Lua becomes the mode. Writing this field
            // changes only the field, whereas ChangeMode further down forwards a mode and a
            // parameter to a MainCamera instance.
            MainCamera.gameCamMode = LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_visitPlayer(IntPtr L)
        {
            // visitPlayer is a GameObject, so Unity's null semantics apply: a destroyed object
            // reads as null here.
            if (MainCamera.visitPlayer == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, MainCamera.visitPlayer, "GameObject");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_visitPlayer(IntPtr L)
        {
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // The cast is to GameObject. Passing a Camera or any other component throws,
                // because a component is not a GameObject.
                MainCamera.visitPlayer = (GameObject) Funcs.GetObj(L, 1);
            }
            else
            {
                MainCamera.visitPlayer = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_targetPlayer(IntPtr L)
        {
            // Same pattern as get_visitPlayer, with the type name "GameObject", applied to the
            // targetPlayer field.
            if (MainCamera.targetPlayer == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, MainCamera.targetPlayer, "GameObject");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_targetPlayer(IntPtr L)
        {
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // Nil clears targetPlayer. Any other value must resolve to a GameObject or the
                // cast throws.
                MainCamera.targetPlayer = (GameObject) Funcs.GetObj(L, 1);
            }
            else
            {
                MainCamera.targetPlayer = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_targetTrace(IntPtr L)
        {
            // Same null branching as the other GameObject getters, applied to targetTrace.
            if (MainCamera.targetTrace == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, MainCamera.targetTrace, "GameObject");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_targetTrace(IntPtr L)
        {
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // Nil clears targetTrace. A non-GameObject value throws on the cast.
                MainCamera.targetTrace = (GameObject) Funcs.GetObj(L, 1);
            }
            else
            {
                MainCamera.targetTrace = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_targetPlane(IntPtr L)
        {
            // Same null branching as the other GameObject getters, applied to targetPlane.
            if (MainCamera.targetPlane == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, MainCamera.targetPlane, "GameObject");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_targetPlane(IntPtr L)
        {
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // Nil clears targetPlane. A non-GameObject value throws on the cast.
                MainCamera.targetPlane = (GameObject) Funcs.GetObj(L, 1);
            }
            else
            {
                MainCamera.targetPlane = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_loginShipType(IntPtr L)
        {
            // This is the only string property, so it goes through lua_pushstring and lua_tostring
            // rather than the number calls.
            LuaDLL.lua_pushstring(L, MainCamera.loginShipType);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_loginShipType(IntPtr L)
        {
            // Under the Lua C API a number argument is converted to its string form, so passing 5
            // stores "5".
            MainCamera.loginShipType = LuaDLL.lua_tostring(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_loginShipRank(IntPtr L)
        {
            // loginShipRank is an integer, read and written like shipID.
            LuaDLL.lua_pushinteger(L, MainCamera.loginShipRank);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_loginShipRank(IntPtr L)
        {
            // Under the Lua C API a non-numeric value converts to 0 here as well.
            MainCamera.loginShipRank = LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_aimingCameraDistScale(IntPtr L)
        {
            // Widened to double exactly, like the other float getters.
            LuaDLL.lua_pushnumber(L, (double) MainCamera.aimingCameraDistScale);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_aimingCameraDistScale(IntPtr L)
        {
            // Narrowed to float, with the same rounding shown for set_offsetMin.
            MainCamera.aimingCameraDistScale = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_aimingCameraMoveCoeffX(IntPtr L)
        {
            // X and Z coefficients are separate fields with separate accessors. There is no Y
            // counterpart in this table.
            LuaDLL.lua_pushnumber(L, (double) MainCamera.aimingCameraMoveCoeffX);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_aimingCameraMoveCoeffX(IntPtr L)
        {
            MainCamera.aimingCameraMoveCoeffX = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_aimingCameraMoveCoeffZ(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, (double) MainCamera.aimingCameraMoveCoeffZ);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_aimingCameraMoveCoeffZ(IntPtr L)
        {
            // Writes only the Z coefficient. The X coefficient keeps its value.
            MainCamera.aimingCameraMoveCoeffZ = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_aimingPos(IntPtr L)
        {
            // The Vector3 is pushed through LuaStatic.WriteVector3ToLua, and the method reports it
            // as a single result.
            LuaStatic.WriteVector3ToLua(L, MainCamera.aimingPos);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_aimingPos(IntPtr L)
        {
            // The default Vector3 is overwritten on the next line. Only the value read from slot 1
            // is stored.
            Vector3 v = new Vector3();
            v = LuaStatic.ReadVector3FromLua(L, 1);
            MainCamera.aimingPos = v;
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_degCamView(IntPtr L)
        {
            // Pushed as a double like the other float fields.
            LuaDLL.lua_pushnumber(L, (double) MainCamera.degCamView);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_degCamView(IntPtr L)
        {
            // Narrowed to float before it is stored.
            MainCamera.degCamView = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_nearClipPlaneDefault(IntPtr L)
        {
            // Widened exactly for Lua.
            LuaDLL.lua_pushnumber(L, (double) MainCamera.nearClipPlaneDefault);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_nearClipPlaneDefault(IntPtr L)
        {
            // Only the stored default changes here. Nothing in this method touches a Camera's clip
            // plane.
            MainCamera.nearClipPlaneDefault = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_previewTarget(IntPtr L)
        {
            // The preview target is a GameObject and follows the same null-or-typed branching as
            // the other GameObject getters.
            if (MainCamera.previewTarget == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, MainCamera.previewTarget, "GameObject");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_previewTarget(IntPtr L)
        {
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // A non-GameObject value throws on the cast. Nil clears the field.
                MainCamera.previewTarget = (GameObject) Funcs.GetObj(L, 1);
            }
            else
            {
                MainCamera.previewTarget = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_prviewOffsetMin(IntPtr L)
        {
            // The preview offsets are distinct fields from offsetMin, offsetMax and offsetDefault,
            // so changing one set leaves the other untouched.
            LuaDLL.lua_pushnumber(L, (double) MainCamera.prviewOffsetMin);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_prviewOffsetMin(IntPtr L)
        {
            MainCamera.prviewOffsetMin = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_prviewOffsetMax(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, (double) MainCamera.prviewOffsetMax);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_prviewOffsetMax(IntPtr L)
        {
            // No order relative to prviewOffsetMin or prviewOffsetDefault is enforced.
            MainCamera.prviewOffsetMax = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_prviewOffsetDefault(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, (double) MainCamera.prviewOffsetDefault);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_prviewOffsetDefault(IntPtr L)
        {
            // Stored as given after narrowing to float.
            MainCamera.prviewOffsetDefault = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_previewDegOffset(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, (double) MainCamera.previewDegOffset);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_previewDegOffset(IntPtr L)
        {
            // Assigned directly with no wrapping or clamping.
            MainCamera.previewDegOffset = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_previewdegCamView(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, (double) MainCamera.previewdegCamView);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_previewdegCamView(IntPtr L)
        {
            // Independent of degCamView, which has its own accessors above.
            MainCamera.previewdegCamView = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_previewYawAngleSkipStart(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, (double) MainCamera.previewYawAngleSkipStart);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_previewYawAngleSkipStart(IntPtr L)
        {
            // The skip start and end are stored independently. Nothing here requires start to be
            // no greater than end.
            MainCamera.previewYawAngleSkipStart = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_previewYawAngleSkipEnd(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, (double) MainCamera.previewYawAngleSkipEnd);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_previewYawAngleSkipEnd(IntPtr L)
        {
            // Written without reference to previewYawAngleSkipStart.
            MainCamera.previewYawAngleSkipEnd = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_previewPitchAngleMin(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, (double) MainCamera.previewPitchAngleMin);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_previewPitchAngleMin(IntPtr L)
        {
            // The pitch minimum and maximum are separate fields, and no order between them is
            // checked.
            MainCamera.previewPitchAngleMin = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_previewPitchAngleMax(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, (double) MainCamera.previewPitchAngleMax);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_previewPitchAngleMax(IntPtr L)
        {
            // Narrowed to float and stored with no comparison to previewPitchAngleMin.
            MainCamera.previewPitchAngleMax = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int ChangeMode(IntPtr L)
        {
            // Instance wrappers take the MainCamera as slot 1, which is the object of a Lua colon
            // call, so their real arguments start at slot 2.
            object obj2 = Funcs.GetObj(L, 1);
            // The as operator yields null both when slot 1 holds something other than a MainCamera
            // and when GetObj returns null, so both cases take the error path.
            MainCamera obj = obj2 as MainCamera;
            if (obj == null)
            {
                // Reports "nullobj call" with a traceback and raises a Lua error, so
                // MainCamera.ChangeMode is not reached.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // mode and param are read as integers. Under the C API a missing argument reads as 0,
            // so cam:ChangeMode(2) calls ChangeMode(2, 0).
            int mode = LuaDLL.lua_tointeger(L, 2);
            int param = LuaDLL.lua_tointeger(L, 3);
            obj.ChangeMode(mode, param);
            // No value is pushed back to Lua.
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int ChangePos(IntPtr L)
        {
            // Uses the same self check as ChangeMode: a non-MainCamera in slot 1 raises an error
            // before any coordinate is read.
            object obj2 = Funcs.GetObj(L, 1);
            MainCamera obj = obj2 as MainCamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The coordinates come from slots 2 to 4 as separate numbers, not as a vector table,
            // and each is narrowed to float. cam:ChangePos(1, 2) passes z = 0.
            float x = (float) LuaDLL.lua_tonumber(L, 2);
            float y = (float) LuaDLL.lua_tonumber(L, 3);
            float z = (float) LuaDLL.lua_tonumber(L, 4);
            obj.ChangePos(x, y, z);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetCameraPos(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            MainCamera obj = obj2 as MainCamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Uses the same argument layout as ChangePos but forwards to MainCamera.SetCameraPos.
            // The two wrappers differ only in which instance method they reach.
            float x = (float) LuaDLL.lua_tonumber(L, 2);
            float y = (float) LuaDLL.lua_tonumber(L, 3);
            float z = (float) LuaDLL.lua_tonumber(L, 4);
            obj.SetCameraPos(x, y, z);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int ManualAdjustCamera(IntPtr L)
        {
            object obj2 = Funcs.GetObj(L, 1);
            MainCamera obj = obj2 as MainCamera;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // type is passed through unchanged, and its meaning is decided by
            // MainCamera.ManualAdjustCamera. delta is narrowed to float.
            string type = LuaDLL.lua_tostring(L, 2);
            float delta = (float) LuaDLL.lua_tonumber(L, 3);
            // Both points default to Vector2.zero when they are not supplied.
            Vector2 p1 = Vector2.zero;
            Vector2 p2 = Vector2.zero;
            // The points are read only when at least five stack slots are filled.
            // cam:ManualAdjustCamera(t, d) fills three, and a call with just one point fills four,
            // so in both cases p1 and p2 stay zero.
            if (LuaDLL.lua_gettop(L) >= 5)
            {
                p1 = LuaStatic.ReadVector2FromLua(L, 4);
                p2 = LuaStatic.ReadVector2FromLua(L, 5);
            }
            // Forwards all four values, including zero points when too few arguments were given.
            obj.ManualAdjustCamera(type, delta, p1, p2);
            return 0;
        }

        public static void Register(IntPtr L)
        {
            // Creates the method table, which stays directly under each function pushed after it
            // until every callback has been added.
            LuaDLL.lua_newtable(L);
            // Each pair pushes a callback, then setfield(-2) stores it in the table just below
            // under the given name. The function is popped and the table is left on top again.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_shipID));
            LuaDLL.lua_setfield(L, -2, "get_shipID");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_shipID));
            LuaDLL.lua_setfield(L, -2, "set_shipID");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_offsetMin));
            LuaDLL.lua_setfield(L, -2, "get_offsetMin");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_offsetMin));
            LuaDLL.lua_setfield(L, -2, "set_offsetMin");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_offsetMax));
            LuaDLL.lua_setfield(L, -2, "get_offsetMax");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_offsetMax));
            LuaDLL.lua_setfield(L, -2, "set_offsetMax");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_offsetDefault));
            LuaDLL.lua_setfield(L, -2, "get_offsetDefault");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_offsetDefault));
            LuaDLL.lua_setfield(L, -2, "set_offsetDefault");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_DeltaCoefficient));
            LuaDLL.lua_setfield(L, -2, "get_DeltaCoefficient");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_DeltaCoefficient));
            LuaDLL.lua_setfield(L, -2, "set_DeltaCoefficient");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_degOffset));
            LuaDLL.lua_setfield(L, -2, "get_degOffset");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_degOffset));
            LuaDLL.lua_setfield(L, -2, "set_degOffset");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_distBias));
            LuaDLL.lua_setfield(L, -2, "get_distBias");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_distBias));
            LuaDLL.lua_setfield(L, -2, "set_distBias");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_controledCamera));
            LuaDLL.lua_setfield(L, -2, "get_controledCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_controledCamera));
            LuaDLL.lua_setfield(L, -2, "set_controledCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_aimingCamera));
            LuaDLL.lua_setfield(L, -2, "get_aimingCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_aimingCamera));
            LuaDLL.lua_setfield(L, -2, "set_aimingCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_gameCamMode));
            LuaDLL.lua_setfield(L, -2, "get_gameCamMode");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_gameCamMode));
            LuaDLL.lua_setfield(L, -2, "set_gameCamMode");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_visitPlayer));
            LuaDLL.lua_setfield(L, -2, "get_visitPlayer");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_visitPlayer));
            LuaDLL.lua_setfield(L, -2, "set_visitPlayer");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_targetPlayer));
            LuaDLL.lua_setfield(L, -2, "get_targetPlayer");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_targetPlayer));
            LuaDLL.lua_setfield(L, -2, "set_targetPlayer");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_targetTrace));
            LuaDLL.lua_setfield(L, -2, "get_targetTrace");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_targetTrace));
            LuaDLL.lua_setfield(L, -2, "set_targetTrace");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_targetPlane));
            LuaDLL.lua_setfield(L, -2, "get_targetPlane");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_targetPlane));
            LuaDLL.lua_setfield(L, -2, "set_targetPlane");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_loginShipType));
            LuaDLL.lua_setfield(L, -2, "get_loginShipType");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_loginShipType));
            LuaDLL.lua_setfield(L, -2, "set_loginShipType");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_loginShipRank));
            LuaDLL.lua_setfield(L, -2, "get_loginShipRank");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_loginShipRank));
            LuaDLL.lua_setfield(L, -2, "set_loginShipRank");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_aimingCameraDistScale));
            LuaDLL.lua_setfield(L, -2, "get_aimingCameraDistScale");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_aimingCameraDistScale));
            LuaDLL.lua_setfield(L, -2, "set_aimingCameraDistScale");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_aimingCameraMoveCoeffX));
            LuaDLL.lua_setfield(L, -2, "get_aimingCameraMoveCoeffX");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_aimingCameraMoveCoeffX));
            LuaDLL.lua_setfield(L, -2, "set_aimingCameraMoveCoeffX");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_aimingCameraMoveCoeffZ));
            LuaDLL.lua_setfield(L, -2, "get_aimingCameraMoveCoeffZ");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_aimingCameraMoveCoeffZ));
            LuaDLL.lua_setfield(L, -2, "set_aimingCameraMoveCoeffZ");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_aimingPos));
            LuaDLL.lua_setfield(L, -2, "get_aimingPos");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_aimingPos));
            LuaDLL.lua_setfield(L, -2, "set_aimingPos");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_degCamView));
            LuaDLL.lua_setfield(L, -2, "get_degCamView");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_degCamView));
            LuaDLL.lua_setfield(L, -2, "set_degCamView");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_nearClipPlaneDefault));
            LuaDLL.lua_setfield(L, -2, "get_nearClipPlaneDefault");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_nearClipPlaneDefault));
            LuaDLL.lua_setfield(L, -2, "set_nearClipPlaneDefault");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_previewTarget));
            LuaDLL.lua_setfield(L, -2, "get_previewTarget");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_previewTarget));
            LuaDLL.lua_setfield(L, -2, "set_previewTarget");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_prviewOffsetMin));
            // The Lua keys use the names exactly as spelled, including "prview", so scripts must
            // call get_prviewOffsetMin with that spelling.
            LuaDLL.lua_setfield(L, -2, "get_prviewOffsetMin");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_prviewOffsetMin));
            LuaDLL.lua_setfield(L, -2, "set_prviewOffsetMin");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_prviewOffsetMax));
            LuaDLL.lua_setfield(L, -2, "get_prviewOffsetMax");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_prviewOffsetMax));
            LuaDLL.lua_setfield(L, -2, "set_prviewOffsetMax");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_prviewOffsetDefault));
            LuaDLL.lua_setfield(L, -2, "get_prviewOffsetDefault");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_prviewOffsetDefault));
            LuaDLL.lua_setfield(L, -2, "set_prviewOffsetDefault");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_previewDegOffset));
            LuaDLL.lua_setfield(L, -2, "get_previewDegOffset");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_previewDegOffset));
            LuaDLL.lua_setfield(L, -2, "set_previewDegOffset");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_previewdegCamView));
            LuaDLL.lua_setfield(L, -2, "get_previewdegCamView");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_previewdegCamView));
            LuaDLL.lua_setfield(L, -2, "set_previewdegCamView");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_previewYawAngleSkipStart));
            LuaDLL.lua_setfield(L, -2, "get_previewYawAngleSkipStart");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_previewYawAngleSkipStart));
            LuaDLL.lua_setfield(L, -2, "set_previewYawAngleSkipStart");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_previewYawAngleSkipEnd));
            LuaDLL.lua_setfield(L, -2, "get_previewYawAngleSkipEnd");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_previewYawAngleSkipEnd));
            LuaDLL.lua_setfield(L, -2, "set_previewYawAngleSkipEnd");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_previewPitchAngleMin));
            LuaDLL.lua_setfield(L, -2, "get_previewPitchAngleMin");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_previewPitchAngleMin));
            LuaDLL.lua_setfield(L, -2, "set_previewPitchAngleMin");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.get_previewPitchAngleMax));
            LuaDLL.lua_setfield(L, -2, "get_previewPitchAngleMax");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.set_previewPitchAngleMax));
            LuaDLL.lua_setfield(L, -2, "set_previewPitchAngleMax");
            // The instance wrappers share the table with the static accessors. They differ only in
            // reading self from slot 1.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.ChangeMode));
            LuaDLL.lua_setfield(L, -2, "ChangeMode");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.ChangePos));
            LuaDLL.lua_setfield(L, -2, "ChangePos");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.SetCameraPos));
            LuaDLL.lua_setfield(L, -2, "SetCameraPos");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaMainCamera.ManualAdjustCamera));
            LuaDLL.lua_setfield(L, -2, "ManualAdjustCamera");
            // "unbind" maps to LuaStatic.removeGameObjectFrameCache. It is the one entry whose
            // callback is defined outside this class.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Duplicates the table so that setglobal can pop the copy into mtMainCamera while the
            // original stays on the stack for the next step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtMainCamera");
            // Creates a second table. Its __index is set to the method table, so a value whose
            // metatable is mtpMainCamera finds every callback by key lookup.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            // setfield pops the pushed method table into __index, leaving the new table on top for
            // setglobal.
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpMainCamera");
            // Pops the original method table, which returns the stack to the height it had on
            // entry.
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            // Reads the global that Register stored. If Register has not run, this pushes nil
            // instead of the method table.
            LuaDLL.lua_getglobal(L, "mtMainCamera");
            // This new table gets a "name" field of "MainCamera" and a __gc entry before it is
            // published.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "MainCamera");
            LuaDLL.lua_setfield(L, -2, "name");
            // LuaStatic.GameObjectGC is stored under __gc in the named table.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            // A third table is created here and later becomes the metatable of the named table.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each pushvalue(-4) reaches the same distance down a stack that grows by one each
            // time. The three pushes therefore copy mtMainCamera, then the named table, then the
            // metatable, in that order.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Calls createcstable with those three tables and asks for no results. On success this
            // leaves the method table, the named table and the metatable on the stack.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops the metatable and attaches it to the named table just below it.
            LuaDLL.lua_setmetatable(L, -2);
            // Pops the named table into the global MainCamera.
            LuaDLL.lua_setglobal(L, "MainCamera");
            // Removes the mtMainCamera copy that was fetched at the start of this method.
            LuaDLL.lua_pop(L, 1);
        }
    }
}
