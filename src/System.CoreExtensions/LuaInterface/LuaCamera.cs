/*
 * Exposes UnityEngine.Camera to a Lua state through static lua_CFunction callbacks. Each one reads
 * its arguments from the Lua stack, calls the matching Camera property or method, and pushes the
 * results back. Instance callbacks take the camera as Lua argument 1 and further values from
 * argument 2 on, resolve them through Funcs.GetObj, and raise a Lua error when argument 1 is not a
 * live Camera. Scalars and enums cross as Lua numbers, integers and booleans; arrays cross as Lua
 * tables; Rect and Vector values go through the LuaStatic helpers; everything else is wrapped by
 * addGameObject2Lua. Register must run first to build the function table and publish it as
 * mtCamera and mtpCamera, and SetMtLink then chains that table under mtpBehaviour and creates the
 * global Camera table through the Lua function createcstable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using LuaInterface;
namespace LuaInterface{
/// <summary>
/// Has only static members, so instances carry no state; the callbacks reach Lua by being pushed as
/// function pointers in Register.
/// </summary>
public class LuaCamera{
    public LuaCamera() {
    }
    /// <summary>
    /// Holds the same Dictionary reference as LuaStatic.objs, so both names see one shared map;
    /// get_isnil looks up Lua userdata addresses, converted to long, as its keys.
    /// </summary>
    public static readonly Dictionary<long, object> objs = LuaStatic.objs;
    /// <summary>
    /// MonoPInvokeCallback lets ahead-of-time compiled runtimes hand each static method to native
    /// Lua as a function pointer; every callback returns the number of values it left on the stack
    /// as results.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_allCameras(System.IntPtr L) {
        // Builds a 1-based Lua array: two cameras give the table {[1]=first, [2]=second}, and no
        // cameras give an empty table.
        int count = 0;
        LuaDLL.lua_newtable(L);
        foreach (Camera ret in Camera.allCameras) {
            // Both branches must push exactly one value, otherwise the insert and settable below
            // would pair the wrong stack slots; a null entry still takes an array index, so
            // positions match Camera.allCameras.
            if(ret == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, ret, "Camera");
            }
        // The stack is table, value; pushing the index and inserting it at -2 gives table, key,
        // value, and lua_settable(-3) sets table[count] = value and pops both, leaving the table
        // on top for the next pass.
        count++;
        LuaDLL.lua_pushnumber(L, count);
        LuaDLL.lua_insert(L, -2);
        LuaDLL.lua_settable(L, -3);
        }
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_current(System.IntPtr L) {
        // The comparison uses Unity's overloaded ==, so a destroyed camera also goes out through
        // the empty-type-name branch.
        if(Camera.current == null) {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        } else {
            LuaStatic.addGameObject2Lua(L, Camera.current, "Camera");
        }
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_main(System.IntPtr L) {
        // Same null handling as get_current, applied to the camera Unity reports as main.
        if(Camera.main == null) {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        } else {
            LuaStatic.addGameObject2Lua(L, Camera.main, "Camera");
        }
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_actualRenderingPath(System.IntPtr L) {
        // Argument 1 is the receiving camera; the as cast gives null for an object of another
        // type, and Unity's == treats a destroyed camera as null too, so all three cases take the
        // error path.
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            // traceback builds the message and lua_error raises it as a Lua error, which does not
            // return normally; the return 1 only keeps the C# method complete. Every other
            // instance callback repeats this guard.
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Enums cross as their underlying integer, so Lua code compares against the engine's
        // numeric enum values, not names.
        LuaDLL.lua_pushinteger(L, (int)self.actualRenderingPath);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_aspect(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The float widens to a Lua number; set_aspect narrows it back with a cast, dropping
        // precision beyond float.
        LuaDLL.lua_pushnumber(L, self.aspect);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_aspect(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Argument 2 is the new value; lua_tonumber gives 0 for a value that is neither a number
        // nor a numeric string, so a nil or missing argument sets aspect to 0.
        self.aspect = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_backgroundColor(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Color is a struct, so boxing it here wraps a copy; changing that value in Lua affects
        // the camera only when it is passed back through set_backgroundColor.
        LuaStatic.addGameObject2Lua(L, self.backgroundColor, "Color");
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_backgroundColor(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // nil stores new Color(), the default struct with all four components 0 (transparent
        // black), rather than leaving the color unchanged.
        if(!LuaDLL.lua_isnil(L, 2)) {
            // Unboxing requires the wrapped object to be exactly a Color; any other type throws
            // InvalidCastException.
            self.backgroundColor = (Color)Funcs.GetObj(L, 2);
        } else {
            self.backgroundColor = new Color();
        }
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_cameraToWorldMatrix(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Read-only from Lua, since Register adds no setter for this matrix; the boxed value is
        // tagged with the type name Matrix4x4.
        LuaStatic.addGameObject2Lua(L, self.cameraToWorldMatrix, "Matrix4x4");
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_clearFlags(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushinteger(L, (int)self.clearFlags);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_clearFlags(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Whatever integer arrives is cast directly, so Lua must pass one of the numeric
        // CameraClearFlags values.
        self.clearFlags = (CameraClearFlags)LuaDLL.lua_tointeger(L, 2);
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_cullingMask(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The mask has one bit per layer; layer 3 alone is 1 << 3 = 8, and layers 0 and 3 together
        // are 1 + 8 = 9.
        LuaDLL.lua_pushinteger(L, self.cullingMask);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_cullingMask(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // -1 sets all 32 bits, which includes every layer, and 0 includes none.
        self.cullingMask = LuaDLL.lua_tointeger(L, 2);
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_depth(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushnumber(L, self.depth);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_depth(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Cameras render in increasing depth order, so a camera at depth 1 draws after one at
        // depth 0.
        self.depth = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_depthTextureMode(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushinteger(L, (int)self.depthTextureMode);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_depthTextureMode(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // DepthTextureMode is a flags enum, so Lua can pass a bitwise OR of its values to request
        // several textures at once.
        self.depthTextureMode = (DepthTextureMode)LuaDLL.lua_tointeger(L, 2);
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_eventMask(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushinteger(L, self.eventMask);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_eventMask(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Same one-bit-per-layer integer form as cullingMask.
        self.eventMask = LuaDLL.lua_tointeger(L, 2);
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_farClipPlane(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushnumber(L, self.farClipPlane);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_farClipPlane(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        self.farClipPlane = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_fieldOfView(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushnumber(L, self.fieldOfView);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_fieldOfView(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        self.fieldOfView = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_hdr(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Lua receives a real boolean rather than 0 or 1.
        LuaDLL.lua_pushboolean(L, self.hdr);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_hdr(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // lua_toboolean follows Lua truth rules: only nil and false give false, so passing 0 turns
        // hdr on.
        self.hdr = LuaDLL.lua_toboolean(L,2);
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_layerCullDistances(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Uses the same 1-based table construction as get_allCameras, with one number per array
        // element; distances {0, 50} come out as {[1]=0, [2]=50}.
        int count = 0;
        LuaDLL.lua_newtable(L);
        float __temp4;
        foreach (float ret in self.layerCullDistances) {
            __temp4 = (float)ret;
            LuaDLL.lua_pushnumber(L,__temp4);
        count++;
        LuaDLL.lua_pushnumber(L, count);
        LuaDLL.lua_insert(L, -2);
        LuaDLL.lua_settable(L, -3);
        }
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_layerCullDistances(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Reads argument 2 as a Lua sequence: lua_objlen gives its length n, and indexes 1..n are
        // read in order, so {10, 20} becomes float[] {10, 20}.
        List<float> inputCol = new List<float>();
        int __inputCount = LuaDLL.lua_objlen(L,2);
        for(int i=0;i<__inputCount;i++) {
            float __temp3=0;
            LuaDLL.lua_pushinteger(L, i + 1);
            // -2 reaches the table only when the table was the top value before the index push, so
            // this needs the table to be the last argument; gettable replaces the key with the
            // element, and the pop below restores the stack for the next index.
            LuaDLL.lua_gettable(L, -2);
            // A hole or a non-number element becomes 0 through lua_tonumber, and the read
            // continues.
            __temp3 = (float)LuaDLL.lua_tonumber(L, -1);
            LuaDLL.lua_pop(L, 1);
        inputCol.Add(__temp3);
        }
        // The camera's array is replaced in one assignment; an empty table or a length of 0
        // assigns a zero-length array.
        self.layerCullDistances = inputCol.ToArray();
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_layerCullSpherical(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushboolean(L, self.layerCullSpherical);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_layerCullSpherical(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        self.layerCullSpherical = LuaDLL.lua_toboolean(L,2);
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_nearClipPlane(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushnumber(L, self.nearClipPlane);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_nearClipPlane(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        self.nearClipPlane = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_orthographic(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushboolean(L, self.orthographic);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_orthographic(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Truthy values switch to orthographic projection, where orthographicSize sets the view
        // size.
        self.orthographic = LuaDLL.lua_toboolean(L,2);
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_orthographicSize(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // orthographicSize is half the visible height in world units, so size 5 shows 10 units top
        // to bottom.
        LuaDLL.lua_pushnumber(L, self.orthographicSize);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_orthographicSize(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        self.orthographicSize = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_pixelHeight(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // pixelHeight is an int but goes out through lua_pushnumber, unlike the integer-pushed
        // enums; get_pixelWidth does the same, and neither has a setter.
        LuaDLL.lua_pushnumber(L, self.pixelHeight);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_pixelRect(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // WriteRectToLua must leave exactly one value, which is the single result this callback
        // reports.
        LuaStatic.WriteRectToLua(L, self.pixelRect);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_pixelRect(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        Rect __temp4;
        // Argument 2 must be in the form ReadRectFromLua accepts; pixelRect is measured in pixels,
        // while set_rect takes the same form in normalized viewport units.
        __temp4 = LuaStatic.ReadRectFromLua(L,2);
        self.pixelRect = __temp4;
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_pixelWidth(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushnumber(L, self.pixelWidth);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_projectionMatrix(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaStatic.addGameObject2Lua(L, self.projectionMatrix, "Matrix4x4");
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_projectionMatrix(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        if(!LuaDLL.lua_isnil(L, 2)) {
            // The wrapped object must unbox as a Matrix4x4, otherwise the cast throws.
            self.projectionMatrix = (Matrix4x4)Funcs.GetObj(L, 2);
        } else {
            // nil stores new Matrix4x4(), which is all zeros and not the identity;
            // ResetProjectionMatrix is the way back to the camera's computed projection.
            self.projectionMatrix = new Matrix4x4();
        }
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_rect(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaStatic.WriteRectToLua(L, self.rect);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_rect(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        Rect __temp4;
        __temp4 = LuaStatic.ReadRectFromLua(L,2);
        // The rect is normalized to the screen, so x = 0.5, y = 0, width = 0.5, height = 1 puts
        // the camera on the right half.
        self.rect = __temp4;
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_renderingPath(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // renderingPath is the requested path; get_actualRenderingPath reports the path actually
        // in use, which can differ from it.
        LuaDLL.lua_pushinteger(L, (int)self.renderingPath);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_renderingPath(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        self.renderingPath = (RenderingPath)LuaDLL.lua_tointeger(L, 2);
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_stereoConvergence(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushnumber(L, self.stereoConvergence);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_stereoConvergence(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        self.stereoConvergence = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_stereoEnabled(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Read-only: Register pairs no setter with this getter.
        LuaDLL.lua_pushboolean(L, self.stereoEnabled);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_stereoSeparation(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushnumber(L, self.stereoSeparation);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_stereoSeparation(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        self.stereoSeparation = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_targetTexture(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The target is checked first so that a missing texture goes out through the
        // empty-type-name branch instead of being tagged RenderTexture.
        if(self.targetTexture == null) {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        } else {
            LuaStatic.addGameObject2Lua(L, self.targetTexture, "RenderTexture");
        }
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_targetTexture(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // nil clears the target so the camera renders to the screen again; any other value must
        // unwrap to a RenderTexture, or the cast throws.
        if(!LuaDLL.lua_isnil(L, 2)) {
            self.targetTexture = (RenderTexture)Funcs.GetObj(L, 2);
        } else {
            self.targetTexture = null;
        }
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_transparencySortMode(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushinteger(L, (int)self.transparencySortMode);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_transparencySortMode(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        self.transparencySortMode = (TransparencySortMode)LuaDLL.lua_tointeger(L, 2);
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_useOcclusionCulling(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushboolean(L, self.useOcclusionCulling);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_useOcclusionCulling(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Same truth rules as set_hdr: only nil and false disable occlusion culling.
        self.useOcclusionCulling = LuaDLL.lua_toboolean(L,2);
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_velocity(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // velocity has no setter; WriteVector3ToLua must push the vector as one value to match the
        // single reported result.
        LuaStatic.WriteVector3ToLua(L, self.velocity);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_worldToCameraMatrix(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaStatic.addGameObject2Lua(L, self.worldToCameraMatrix, "Matrix4x4");
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int set_worldToCameraMatrix(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        if(!LuaDLL.lua_isnil(L, 2)) {
            self.worldToCameraMatrix = (Matrix4x4)Funcs.GetObj(L, 2);
        } else {
            // nil stores an all-zero matrix; ResetWorldToCameraMatrix makes the camera follow its
            // transform again.
            self.worldToCameraMatrix = new Matrix4x4();
        }
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int CalculateObliqueMatrix(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Argument 2 is the clip plane read by ReadVector4FromLua, and the new Vector4() is
        // overwritten at once; the resulting matrix is wrapped like any other object.
        Vector4 __cs_arg1;
        Matrix4x4 __cs_return_partial;
        string __cs_name;
        __cs_arg1 = new Vector4();
        __cs_arg1 = (Vector4)LuaStatic.ReadVector4FromLua(L,2);
        __cs_return_partial = self.CalculateObliqueMatrix(__cs_arg1);
        // The default tag is the runtime type name, Matrix4x4 here; argument 3 can replace it.
        __cs_name = __cs_return_partial.GetType().Name;
        // lua_isstring is also true for numbers, so a number at argument 3 is converted by
        // lua_tostring and used as the tag; nil, a table or a missing argument keeps the default.
        if(LuaDLL.lua_isstring(L, 3)) {
            __cs_name=LuaDLL.lua_tostring(L,3);
        }
        LuaStatic.addGameObject2Lua(L, __cs_return_partial, __cs_name);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int CopyFrom(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // nil passes null on to Camera.CopyFrom; otherwise argument 2 must unwrap to a Camera, or
        // the cast throws.
        Camera __cs_arg1 = null;
        if(!LuaDLL.lua_isnil(L, 2)) {
            __cs_arg1 = (Camera)Funcs.GetObj(L, 2);
        } else {
            __cs_arg1 = null;
        }
        self.CopyFrom(__cs_arg1);
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int Render(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Renders during this Lua call and returns no values to Lua.
        self.Render();
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int RenderToCubemap(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Argument 2 is the target cubemap or nil. Argument 3 is passed as the integer face mask,
        // with one bit per cube face, so 63 sets all six faces. A missing argument 3 gives 0
        // through lua_tointeger, which sets no face bits. The engine's boolean result is the
        // single value returned.
        Cubemap cubemap = null;
        if(!LuaDLL.lua_isnil(L, 2)) {
            cubemap = (Cubemap)Funcs.GetObj(L, 2);
        } else {
            cubemap = null;
        }
        int __cs_arg2;
        __cs_arg2 = new int();
        __cs_arg2 = LuaDLL.lua_tointeger(L,3);
        bool __cs_return_partial = self.RenderToCubemap(cubemap,__cs_arg2);
        LuaDLL.lua_pushboolean(L, __cs_return_partial);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int ResetAspect(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Reverts aspect to being derived from the screen or target after set_aspect fixed it.
        self.ResetAspect();
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int DoClear(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        self.DoClear();
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int ResetProjectionMatrix(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Undoes set_projectionMatrix so the projection again follows fieldOfView, clip planes and
        // the orthographic settings.
        self.ResetProjectionMatrix();
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int ResetReplacementShader(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        self.ResetReplacementShader();
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int ResetWorldToCameraMatrix(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Undoes set_worldToCameraMatrix so the view again follows the camera's transform.
        self.ResetWorldToCameraMatrix();
        return 0;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int ScreenPointToRay(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The Ray struct is boxed and wrapped as an object tagged Ray, with the same optional
        // argument-3 tag override as CalculateObliqueMatrix.
        Vector3 __cs_arg1;
        Ray __cs_return_partial;
        string __cs_name;
        __cs_arg1 = new Vector3();
        // Argument 2 is a point in screen pixels, with (0, 0) at the bottom-left corner.
        __cs_arg1 = LuaStatic.ReadVector3FromLua(L, 2);
        __cs_return_partial = self.ScreenPointToRay(__cs_arg1);
        __cs_name = __cs_return_partial.GetType().Name;
        if(LuaDLL.lua_isstring(L, 3)) {
            __cs_name=LuaDLL.lua_tostring(L,3);
        }
        LuaStatic.addGameObject2Lua(L, __cs_return_partial, __cs_name);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int ScreenToViewportPoint(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Shared by the five point conversions below: read one Vector3 from argument 2, convert it
        // with the camera, and push one Vector3 back; the new Vector3() is overwritten by the
        // read.
        Vector3 __cs_arg1, __cs_return_partial_1;
        __cs_arg1 = new Vector3();
        __cs_arg1 = LuaStatic.ReadVector3FromLua(L, 2);
        __cs_return_partial_1 = self.ScreenToViewportPoint(__cs_arg1);
        LuaStatic.WriteVector3ToLua(L, __cs_return_partial_1);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int ScreenToWorldPoint(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        Vector3 __cs_arg1, __cs_return_partial_1;
        __cs_arg1 = new Vector3();
        // z is the distance in front of the camera, so a perspective camera with z = 0 returns its
        // own position for every x and y; use z = nearClipPlane or more for points on screen.
        __cs_arg1 = LuaStatic.ReadVector3FromLua(L, 2);
        __cs_return_partial_1 = self.ScreenToWorldPoint(__cs_arg1);
        LuaStatic.WriteVector3ToLua(L, __cs_return_partial_1);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int ViewportPointToRay(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        Vector3 __cs_arg1;
        Ray __cs_return_partial;
        string __cs_name;
        __cs_arg1 = new Vector3();
        __cs_arg1 = LuaStatic.ReadVector3FromLua(L, 2);
        // Viewport x and y run from 0 to 1, so (0.5, 0.5, 0) gives the ray through the center of
        // the view.
        __cs_return_partial = self.ViewportPointToRay(__cs_arg1);
        __cs_name = __cs_return_partial.GetType().Name;
        if(LuaDLL.lua_isstring(L, 3)) {
            __cs_name=LuaDLL.lua_tostring(L,3);
        }
        LuaStatic.addGameObject2Lua(L, __cs_return_partial, __cs_name);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int ViewportToScreenPoint(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        Vector3 __cs_arg1, __cs_return_partial_1;
        __cs_arg1 = new Vector3();
        __cs_arg1 = LuaStatic.ReadVector3FromLua(L, 2);
        // A viewport point (0.5, 0.5) on a 1920 by 1080 pixel view becomes (960, 540), with z
        // passed through unchanged.
        __cs_return_partial_1 = self.ViewportToScreenPoint(__cs_arg1);
        LuaStatic.WriteVector3ToLua(L, __cs_return_partial_1);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int ViewportToWorldPoint(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        Vector3 __cs_arg1, __cs_return_partial_1;
        __cs_arg1 = new Vector3();
        // (0.5, 0.5, 10) gives the world point 10 units ahead through the center of the view.
        __cs_arg1 = LuaStatic.ReadVector3FromLua(L, 2);
        __cs_return_partial_1 = self.ViewportToWorldPoint(__cs_arg1);
        LuaStatic.WriteVector3ToLua(L, __cs_return_partial_1);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int WorldToScreenPoint(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        Vector3 __cs_arg1, __cs_return_partial_1;
        __cs_arg1 = new Vector3();
        __cs_arg1 = LuaStatic.ReadVector3FromLua(L, 2);
        // The result's z is the world-space distance in front of the camera; a negative z means
        // the point is behind it, and its x and y then do not lie on screen.
        __cs_return_partial_1 = self.WorldToScreenPoint(__cs_arg1);
        LuaStatic.WriteVector3ToLua(L, __cs_return_partial_1);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int WorldToViewportPoint(System.IntPtr L) {
        Camera self=Funcs.GetObj(L, 1) as Camera;
        if(self==null) {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        Vector3 __cs_arg1, __cs_return_partial_1;
        __cs_arg1 = new Vector3();
        __cs_arg1 = LuaStatic.ReadVector3FromLua(L, 2);
        // A point inside the view has x and y between 0 and 1 and z greater than 0.
        __cs_return_partial_1 = self.WorldToViewportPoint(__cs_arg1);
        LuaStatic.WriteVector3ToLua(L, __cs_return_partial_1);
        return 1;
    }
    [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
    public static int get_isnil(System.IntPtr L) {
        // Reports whether a Lua handle still refers to a live camera; the address of the userdata
        // at argument 1 is the key into objs.
        IntPtr off = LuaDLL.lua_touserdata(L, 1);
        Camera obj = null;
        object o = null;
        if (objs.TryGetValue(off.ToInt64(), out o)) {
            // The cast throws if the entry holds a non-Camera object; obj == null uses Unity's
            // overload, so a destroyed camera still stored in objs reports true.
            obj = (Camera)o;
            LuaDLL.lua_pushboolean(L, obj == null);
        } else {
            // An address that is not in objs also reports true.
            LuaDLL.lua_pushboolean(L, true);
        }
        return 1;
    }

    /// <summary>
    /// Builds one table with a field for each callback, named after the callback. The stack depth
    /// is the same on return as on entry.
    /// </summary>
    public static void Register(System.IntPtr L){
        LuaDLL.lua_newtable(L);
        // Each pair pushes a callback, and lua_setfield(-2) stores it in the table under the given
        // key and pops it, so the table is back at -1 after every pair.
        LuaDLL.lua_pushstdcallcfunction(L, get_allCameras);
        LuaDLL.lua_setfield(L, -2, "get_allCameras");
        LuaDLL.lua_pushstdcallcfunction(L, get_current);
        LuaDLL.lua_setfield(L, -2, "get_current");
        LuaDLL.lua_pushstdcallcfunction(L, get_main);
        LuaDLL.lua_setfield(L, -2, "get_main");
        LuaDLL.lua_pushstdcallcfunction(L, get_actualRenderingPath);
        LuaDLL.lua_setfield(L, -2, "get_actualRenderingPath");
        LuaDLL.lua_pushstdcallcfunction(L, get_aspect);
        LuaDLL.lua_setfield(L, -2, "get_aspect");
        LuaDLL.lua_pushstdcallcfunction(L, set_aspect);
        LuaDLL.lua_setfield(L, -2, "set_aspect");
        LuaDLL.lua_pushstdcallcfunction(L, get_backgroundColor);
        LuaDLL.lua_setfield(L, -2, "get_backgroundColor");
        LuaDLL.lua_pushstdcallcfunction(L, set_backgroundColor);
        LuaDLL.lua_setfield(L, -2, "set_backgroundColor");
        LuaDLL.lua_pushstdcallcfunction(L, get_cameraToWorldMatrix);
        LuaDLL.lua_setfield(L, -2, "get_cameraToWorldMatrix");
        LuaDLL.lua_pushstdcallcfunction(L, get_clearFlags);
        LuaDLL.lua_setfield(L, -2, "get_clearFlags");
        LuaDLL.lua_pushstdcallcfunction(L, set_clearFlags);
        LuaDLL.lua_setfield(L, -2, "set_clearFlags");
        LuaDLL.lua_pushstdcallcfunction(L, get_cullingMask);
        LuaDLL.lua_setfield(L, -2, "get_cullingMask");
        LuaDLL.lua_pushstdcallcfunction(L, set_cullingMask);
        LuaDLL.lua_setfield(L, -2, "set_cullingMask");
        LuaDLL.lua_pushstdcallcfunction(L, get_depth);
        LuaDLL.lua_setfield(L, -2, "get_depth");
        LuaDLL.lua_pushstdcallcfunction(L, set_depth);
        LuaDLL.lua_setfield(L, -2, "set_depth");
        LuaDLL.lua_pushstdcallcfunction(L, get_depthTextureMode);
        LuaDLL.lua_setfield(L, -2, "get_depthTextureMode");
        LuaDLL.lua_pushstdcallcfunction(L, set_depthTextureMode);
        LuaDLL.lua_setfield(L, -2, "set_depthTextureMode");
        LuaDLL.lua_pushstdcallcfunction(L, get_eventMask);
        LuaDLL.lua_setfield(L, -2, "get_eventMask");
        LuaDLL.lua_pushstdcallcfunction(L, set_eventMask);
        LuaDLL.lua_setfield(L, -2, "set_eventMask");
        LuaDLL.lua_pushstdcallcfunction(L, get_farClipPlane);
        LuaDLL.lua_setfield(L, -2, "get_farClipPlane");
        LuaDLL.lua_pushstdcallcfunction(L, set_farClipPlane);
        LuaDLL.lua_setfield(L, -2, "set_farClipPlane");
        LuaDLL.lua_pushstdcallcfunction(L, get_fieldOfView);
        LuaDLL.lua_setfield(L, -2, "get_fieldOfView");
        LuaDLL.lua_pushstdcallcfunction(L, set_fieldOfView);
        LuaDLL.lua_setfield(L, -2, "set_fieldOfView");
        LuaDLL.lua_pushstdcallcfunction(L, get_hdr);
        LuaDLL.lua_setfield(L, -2, "get_hdr");
        LuaDLL.lua_pushstdcallcfunction(L, set_hdr);
        LuaDLL.lua_setfield(L, -2, "set_hdr");
        LuaDLL.lua_pushstdcallcfunction(L, get_layerCullDistances);
        LuaDLL.lua_setfield(L, -2, "get_layerCullDistances");
        LuaDLL.lua_pushstdcallcfunction(L, set_layerCullDistances);
        LuaDLL.lua_setfield(L, -2, "set_layerCullDistances");
        LuaDLL.lua_pushstdcallcfunction(L, get_layerCullSpherical);
        LuaDLL.lua_setfield(L, -2, "get_layerCullSpherical");
        LuaDLL.lua_pushstdcallcfunction(L, set_layerCullSpherical);
        LuaDLL.lua_setfield(L, -2, "set_layerCullSpherical");
        LuaDLL.lua_pushstdcallcfunction(L, get_nearClipPlane);
        LuaDLL.lua_setfield(L, -2, "get_nearClipPlane");
        LuaDLL.lua_pushstdcallcfunction(L, set_nearClipPlane);
        LuaDLL.lua_setfield(L, -2, "set_nearClipPlane");
        LuaDLL.lua_pushstdcallcfunction(L, get_orthographic);
        LuaDLL.lua_setfield(L, -2, "get_orthographic");
        LuaDLL.lua_pushstdcallcfunction(L, set_orthographic);
        LuaDLL.lua_setfield(L, -2, "set_orthographic");
        LuaDLL.lua_pushstdcallcfunction(L, get_orthographicSize);
        LuaDLL.lua_setfield(L, -2, "get_orthographicSize");
        LuaDLL.lua_pushstdcallcfunction(L, set_orthographicSize);
        LuaDLL.lua_setfield(L, -2, "set_orthographicSize");
        LuaDLL.lua_pushstdcallcfunction(L, get_pixelHeight);
        LuaDLL.lua_setfield(L, -2, "get_pixelHeight");
        LuaDLL.lua_pushstdcallcfunction(L, get_pixelRect);
        LuaDLL.lua_setfield(L, -2, "get_pixelRect");
        LuaDLL.lua_pushstdcallcfunction(L, set_pixelRect);
        LuaDLL.lua_setfield(L, -2, "set_pixelRect");
        LuaDLL.lua_pushstdcallcfunction(L, get_pixelWidth);
        LuaDLL.lua_setfield(L, -2, "get_pixelWidth");
        LuaDLL.lua_pushstdcallcfunction(L, get_projectionMatrix);
        LuaDLL.lua_setfield(L, -2, "get_projectionMatrix");
        LuaDLL.lua_pushstdcallcfunction(L, set_projectionMatrix);
        LuaDLL.lua_setfield(L, -2, "set_projectionMatrix");
        LuaDLL.lua_pushstdcallcfunction(L, get_rect);
        LuaDLL.lua_setfield(L, -2, "get_rect");
        LuaDLL.lua_pushstdcallcfunction(L, set_rect);
        LuaDLL.lua_setfield(L, -2, "set_rect");
        LuaDLL.lua_pushstdcallcfunction(L, get_renderingPath);
        LuaDLL.lua_setfield(L, -2, "get_renderingPath");
        LuaDLL.lua_pushstdcallcfunction(L, set_renderingPath);
        LuaDLL.lua_setfield(L, -2, "set_renderingPath");
        LuaDLL.lua_pushstdcallcfunction(L, get_stereoConvergence);
        LuaDLL.lua_setfield(L, -2, "get_stereoConvergence");
        LuaDLL.lua_pushstdcallcfunction(L, set_stereoConvergence);
        LuaDLL.lua_setfield(L, -2, "set_stereoConvergence");
        // Read-only properties such as stereoEnabled, pixelWidth and velocity register only a
        // getter, so Lua finds no set_ entry for them.
        LuaDLL.lua_pushstdcallcfunction(L, get_stereoEnabled);
        LuaDLL.lua_setfield(L, -2, "get_stereoEnabled");
        LuaDLL.lua_pushstdcallcfunction(L, get_stereoSeparation);
        LuaDLL.lua_setfield(L, -2, "get_stereoSeparation");
        LuaDLL.lua_pushstdcallcfunction(L, set_stereoSeparation);
        LuaDLL.lua_setfield(L, -2, "set_stereoSeparation");
        LuaDLL.lua_pushstdcallcfunction(L, get_targetTexture);
        LuaDLL.lua_setfield(L, -2, "get_targetTexture");
        LuaDLL.lua_pushstdcallcfunction(L, set_targetTexture);
        LuaDLL.lua_setfield(L, -2, "set_targetTexture");
        LuaDLL.lua_pushstdcallcfunction(L, get_transparencySortMode);
        LuaDLL.lua_setfield(L, -2, "get_transparencySortMode");
        LuaDLL.lua_pushstdcallcfunction(L, set_transparencySortMode);
        LuaDLL.lua_setfield(L, -2, "set_transparencySortMode");
        LuaDLL.lua_pushstdcallcfunction(L, get_useOcclusionCulling);
        LuaDLL.lua_setfield(L, -2, "get_useOcclusionCulling");
        LuaDLL.lua_pushstdcallcfunction(L, set_useOcclusionCulling);
        LuaDLL.lua_setfield(L, -2, "set_useOcclusionCulling");
        LuaDLL.lua_pushstdcallcfunction(L, get_velocity);
        LuaDLL.lua_setfield(L, -2, "get_velocity");
        LuaDLL.lua_pushstdcallcfunction(L, get_worldToCameraMatrix);
        LuaDLL.lua_setfield(L, -2, "get_worldToCameraMatrix");
        LuaDLL.lua_pushstdcallcfunction(L, set_worldToCameraMatrix);
        LuaDLL.lua_setfield(L, -2, "set_worldToCameraMatrix");
        LuaDLL.lua_pushstdcallcfunction(L, CalculateObliqueMatrix);
        LuaDLL.lua_setfield(L, -2, "CalculateObliqueMatrix");
        LuaDLL.lua_pushstdcallcfunction(L, CopyFrom);
        LuaDLL.lua_setfield(L, -2, "CopyFrom");
        LuaDLL.lua_pushstdcallcfunction(L, Render);
        LuaDLL.lua_setfield(L, -2, "Render");
        LuaDLL.lua_pushstdcallcfunction(L, RenderToCubemap);
        LuaDLL.lua_setfield(L, -2, "RenderToCubemap");
        LuaDLL.lua_pushstdcallcfunction(L, ResetAspect);
        LuaDLL.lua_setfield(L, -2, "ResetAspect");
        LuaDLL.lua_pushstdcallcfunction(L, DoClear);
        LuaDLL.lua_setfield(L, -2, "DoClear");
        LuaDLL.lua_pushstdcallcfunction(L, ResetProjectionMatrix);
        LuaDLL.lua_setfield(L, -2, "ResetProjectionMatrix");
        LuaDLL.lua_pushstdcallcfunction(L, ResetReplacementShader);
        LuaDLL.lua_setfield(L, -2, "ResetReplacementShader");
        LuaDLL.lua_pushstdcallcfunction(L, ResetWorldToCameraMatrix);
        LuaDLL.lua_setfield(L, -2, "ResetWorldToCameraMatrix");
        LuaDLL.lua_pushstdcallcfunction(L, ScreenPointToRay);
        LuaDLL.lua_setfield(L, -2, "ScreenPointToRay");
        LuaDLL.lua_pushstdcallcfunction(L, ScreenToViewportPoint);
        LuaDLL.lua_setfield(L, -2, "ScreenToViewportPoint");
        LuaDLL.lua_pushstdcallcfunction(L, ScreenToWorldPoint);
        LuaDLL.lua_setfield(L, -2, "ScreenToWorldPoint");
        LuaDLL.lua_pushstdcallcfunction(L, ViewportPointToRay);
        LuaDLL.lua_setfield(L, -2, "ViewportPointToRay");
        LuaDLL.lua_pushstdcallcfunction(L, ViewportToScreenPoint);
        LuaDLL.lua_setfield(L, -2, "ViewportToScreenPoint");
        LuaDLL.lua_pushstdcallcfunction(L, ViewportToWorldPoint);
        LuaDLL.lua_setfield(L, -2, "ViewportToWorldPoint");
        LuaDLL.lua_pushstdcallcfunction(L, WorldToScreenPoint);
        LuaDLL.lua_setfield(L, -2, "WorldToScreenPoint");
        LuaDLL.lua_pushstdcallcfunction(L, WorldToViewportPoint);
        LuaDLL.lua_setfield(L, -2, "WorldToViewportPoint");

        // get_isnil and unbind follow the generated entries; unbind is bound to
        // LuaStatic.removeGameObjectFrameCache, not to a function of this class.
        LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
        LuaDLL.lua_setfield(L, -2, "get_isnil");
        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
        LuaDLL.lua_setfield(L, -2, "unbind");

        // setglobal consumes the copy, so mtCamera names this table while the original stays on
        // the stack for the next step.
        LuaDLL.lua_pushvalue(L, -1);
        LuaDLL.lua_setglobal(L, "mtCamera");

        // mtpCamera is a new table whose __index is mtCamera, so any value that has mtpCamera as
        // its metatable looks up missing keys in the Camera function table.
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushvalue(L, -2);
        LuaDLL.lua_setfield(L, -2, "__index");
        LuaDLL.lua_setglobal(L, "mtpCamera");
        // Pops the function table.
        LuaDLL.lua_pop(L, 1);
    }
    /// <summary>
    /// Must run after Register has set mtCamera and after mtpBehaviour exists; lua_getglobal pushes
    /// nil for a missing global, and lua_setmetatable with nil would clear the metatable instead of
    /// linking it.
    /// </summary>
    public static void SetMtLink(System.IntPtr L) {
        LuaDLL.lua_getglobal(L, "mtCamera");
        LuaDLL.lua_getglobal(L, "mtpBehaviour");
        // mtpBehaviour becomes the metatable of mtCamera, so names not found among the Camera
        // callbacks continue into the Behaviour tables.
        LuaDLL.lua_setmetatable(L, -2);
        // After the next four calls the stack holds mtCamera, a table with name = "Camera" and
        // __gc = LuaStatic.GameObjectGC, and then a second, empty table.
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushstring(L, "Camera");
        LuaDLL.lua_setfield(L, -2, "name");
        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
        LuaDLL.lua_setfield(L, -2, "__gc");
        LuaDLL.lua_newtable(L);
        // The stack grows by one with each push, so each pushvalue(-4) copies the next of the
        // three tables in turn; the call is createcstable(mtCamera, named table, empty table) with
        // no results, and lua_pcall pops the function and its arguments.
        LuaDLL.lua_getglobal(L, "createcstable");
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pcall(L, 3, 0, 0);
        // lua_setmetatable pops the empty table and makes it the metatable of the named table.
        // setglobal then pops the named table into the global Camera, and the final pop removes
        // mtCamera, restoring the stack.
        LuaDLL.lua_setmetatable(L, -2);
        LuaDLL.lua_setglobal(L, "Camera");
        LuaDLL.lua_pop(L, 1);
    }
}
}
