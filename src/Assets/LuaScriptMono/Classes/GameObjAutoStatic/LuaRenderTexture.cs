/*
 * Exposes UnityEngine.RenderTexture to Lua as a set of static callbacks that read their arguments
 * from the Lua stack of L and push their results back onto it. Register builds one table of these
 * functions and publishes it as the global mtRenderTexture, plus a wrapper table mtpRenderTexture
 * whose __index points at it. SetMtLink must run afterwards: it chains mtRenderTexture to
 * mtpTexture and builds the global RenderTexture table through the Lua function createcstable.
 * Instance callbacks resolve the C# object behind argument 1 through Funcs.GetObj. Objects
 * returned to Lua go out through LuaStatic.addGameObject2Lua, tagged with a metatable name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using LuaInterface;
using AOT;

namespace LuaInterface {
    /// <summary>
    /// Holds only static members; the empty constructor does nothing, and Lua reaches every binding
    /// through the table that Register fills.
    /// </summary>
    public class LuaRenderTexture {
        public LuaRenderTexture() {

        }

        /// <summary>
        /// The same Dictionary instance as LuaStatic.objs, not a copy. Its keys are userdata
        /// addresses as long values, which get_isnil uses to look up the C# object behind a Lua
        /// value.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Each instance getter has the same shape: argument 1 is the receiver, the property value
        /// is pushed, and returning 1 tells Lua how many results were left on the stack.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_width(IntPtr L) {
            // The "as" cast yields null when argument 1 resolves to anything other than a
            // RenderTexture. The comparison below uses UnityEngine.Object's overloaded ==, so a
            // texture that has already been destroyed also takes the error path.
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                // On a missing or dead receiver, a traceback tagged "nullobj call" is produced and
                // a Lua error is raised, so the script sees an error and never receives a bogus
                // value.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushinteger(L, self.width);
            return 1;
        }
        /// <summary>
        /// Instance setters take the receiver at argument 1 and the new value at argument 2. They
        /// return 0 because nothing is pushed.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_width(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // lua_tointeger yields 0 for a non-number or absent argument, so calling set_width
            // with no value sets the width to 0.
            self.width = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_height(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushinteger(L, self.height);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_height(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            self.height = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_depth(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushinteger(L, self.depth);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_depth(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            self.depth = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isPowerOfTwo(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushboolean(L, self.isPowerOfTwo);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_isPowerOfTwo(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // lua_toboolean follows Lua truthiness: only nil and false give false, so 0 or an
            // empty string still sets the flag to true.
            self.isPowerOfTwo = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        /// <summary>
        /// Read-only from Lua: Register installs no matching set_sRGB.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_sRGB(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushboolean(L, self.sRGB);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_format(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // The enum crosses into Lua as its underlying integer, and set_format casts that
            // integer back.
            LuaDLL.lua_pushinteger(L, (int)self.format);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_format(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // No range check is made: any integer becomes a RenderTextureFormat value and is
            // handed straight to Unity.
            self.format = (RenderTextureFormat)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_useMipMap(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushboolean(L, self.useMipMap);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_useMipMap(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            self.useMipMap = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_generateMips(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushboolean(L, self.generateMips);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_generateMips(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            self.generateMips = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isCubemap(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushboolean(L, self.isCubemap);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_isCubemap(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            self.isCubemap = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isVolume(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushboolean(L, self.isVolume);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_isVolume(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            self.isVolume = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_volumeDepth(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushinteger(L, self.volumeDepth);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_volumeDepth(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            self.volumeDepth = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_antiAliasing(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushinteger(L, self.antiAliasing);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_antiAliasing(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            self.antiAliasing = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_enableRandomWrite(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushboolean(L, self.enableRandomWrite);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_enableRandomWrite(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            self.enableRandomWrite = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        /// <summary>
        /// Pushes the color buffer as a new Lua object tagged with the "RenderBuffer" metatable
        /// name. The depthBuffer getter below works the same way, and neither has a setter.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_colorBuffer(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaStatic.addGameObject2Lua(L, self.colorBuffer, "RenderBuffer");
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_depthBuffer(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaStatic.addGameObject2Lua(L, self.depthBuffer, "RenderBuffer");
            return 1;
        }
        /// <summary>
        /// A static property, so there is no receiver argument. A null or destroyed active texture
        /// is passed on as null with an empty metatable name, leaving the choice of Lua value to
        /// addGameObject2Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_active(IntPtr L) {
            if (UnityEngine.RenderTexture.active == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
                return 1;
            }

            LuaStatic.addGameObject2Lua(L, UnityEngine.RenderTexture.active, "RenderTexture");
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_active(IntPtr L) {
            // A nil argument 1 clears the active target. Any other value goes through a hard cast,
            // so an object of another type raises InvalidCastException instead of reaching Unity.
            if (!LuaDLL.lua_isnil(L, 1)) {
                UnityEngine.RenderTexture.active = (RenderTexture)Funcs.GetObj(L, 1);
            } else {
                UnityEngine.RenderTexture.active = null;
            }

            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_enabled(IntPtr L) {
            // A static flag: unlike the instance setters, set_enabled reads its value from
            // argument 1, not argument 2.
            LuaDLL.lua_pushboolean(L, UnityEngine.RenderTexture.enabled);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_enabled(IntPtr L) {
            UnityEngine.RenderTexture.enabled = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }
        /// <summary>
        /// The GetTemporary family maps Unity's overloads onto distinct Lua names, because a Lua
        /// table key can hold only one function. This full form takes width, height, depth buffer
        /// bits, format, read/write mode and anti-aliasing at positions 1–6. An optional metatable
        /// name follows at position 7.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetTemporary(IntPtr L) {
            // Absent positional arguments read as 0 through lua_tointeger, so a caller that omits
            // trailing values passes zeros to Unity.
            int width = System.Convert.ToInt32(LuaDLL.lua_tointeger(L, 1));
            int height = System.Convert.ToInt32(LuaDLL.lua_tointeger(L, 2));
            int depthBuffer = System.Convert.ToInt32(LuaDLL.lua_tointeger(L, 3));
            RenderTextureFormat format = (RenderTextureFormat)System.Convert.ToInt32(LuaDLL.lua_tointeger(L, 4));
            RenderTextureReadWrite readWrite = (RenderTextureReadWrite)System.Convert.ToInt32(LuaDLL.lua_tointeger(L, 5));
            int antiAliasing = System.Convert.ToInt32(LuaDLL.lua_tointeger(L, 6));
            RenderTexture varResult = UnityEngine.RenderTexture.GetTemporary(width, height, depthBuffer, format, readWrite, antiAliasing);
            // The default tag is the runtime type name, so a plain texture gets "RenderTexture"
            // and a subclass instance gets its own class name.
            string metatable = ((varResult != null) ? varResult.GetType().Name : string.Empty);

            // lua_isstring is also true for numbers, so a number at position 7 overrides the
            // metatable name with its string form.
            if (LuaDLL.lua_isstring(L, 7)) {
                metatable = LuaDLL.lua_tostring(L, 7);
            }

            // A null result is pushed with an empty metatable name, so no tag is attached to it.
            if (varResult == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, varResult, metatable);
            }

            return 1;
        }
        /// <summary>
        /// Same flow as GetTemporary without the anti-aliasing argument. Here the optional
        /// metatable name sits at position 6.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetTemporary_2(IntPtr L) {
            int width = System.Convert.ToInt32(LuaDLL.lua_tointeger(L, 1));
            int height = System.Convert.ToInt32(LuaDLL.lua_tointeger(L, 2));
            int depthBuffer = System.Convert.ToInt32(LuaDLL.lua_tointeger(L, 3));
            RenderTextureFormat format = (RenderTextureFormat)System.Convert.ToInt32(LuaDLL.lua_tointeger(L, 4));
            RenderTextureReadWrite readWrite = (RenderTextureReadWrite)System.Convert.ToInt32(LuaDLL.lua_tointeger(L, 5));
            RenderTexture varResult = UnityEngine.RenderTexture.GetTemporary(width, height, depthBuffer, format, readWrite);
            string metatable = ((varResult != null) ? varResult.GetType().Name : string.Empty);

            if (LuaDLL.lua_isstring(L, 6)) {
                metatable = LuaDLL.lua_tostring(L, 6);
            }

            if (varResult == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, varResult, metatable);
            }

            return 1;
        }
        /// <summary>
        /// Width, height, depth and format only; the optional metatable name moves to position 5.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetTemporary_3(IntPtr L) {
            int width = System.Convert.ToInt32(LuaDLL.lua_tointeger(L, 1));
            int height = System.Convert.ToInt32(LuaDLL.lua_tointeger(L, 2));
            int depthBuffer = System.Convert.ToInt32(LuaDLL.lua_tointeger(L, 3));
            RenderTextureFormat format = (RenderTextureFormat)System.Convert.ToInt32(LuaDLL.lua_tointeger(L, 4));
            RenderTexture varResult = UnityEngine.RenderTexture.GetTemporary(width, height, depthBuffer, format);
            string metatable = ((varResult != null) ? varResult.GetType().Name : string.Empty);

            if (LuaDLL.lua_isstring(L, 5)) {
                metatable = LuaDLL.lua_tostring(L, 5);
            }

            if (varResult == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, varResult, metatable);
            }

            return 1;
        }
        /// <summary>
        /// Width, height and depth only. Calling it with just 512 and 512 reads depth as 0 and
        /// requests a 512x512 texture with no depth buffer.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetTemporary_4(IntPtr L) {
            int width = System.Convert.ToInt32(LuaDLL.lua_tointeger(L, 1));
            int height = System.Convert.ToInt32(LuaDLL.lua_tointeger(L, 2));
            int depthBuffer = System.Convert.ToInt32(LuaDLL.lua_tointeger(L, 3));
            RenderTexture varResult = UnityEngine.RenderTexture.GetTemporary(width, height, depthBuffer);
            string metatable = ((varResult != null) ? varResult.GetType().Name : string.Empty);

            if (LuaDLL.lua_isstring(L, 4)) {
                metatable = LuaDLL.lua_tostring(L, 4);
            }

            if (varResult == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, varResult, metatable);
            }

            return 1;
        }
        /// <summary>
        /// The smallest form. GetTemporary_5(256, 128) requests a 256x128 texture tagged
        /// "RenderTexture". GetTemporary_5(256, 128, "X") tags the result "X" instead.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetTemporary_5(IntPtr L) {
            int width = System.Convert.ToInt32(LuaDLL.lua_tointeger(L, 1));
            int height = System.Convert.ToInt32(LuaDLL.lua_tointeger(L, 2));
            RenderTexture varResult = UnityEngine.RenderTexture.GetTemporary(width, height);
            string metatable = ((varResult != null) ? varResult.GetType().Name : string.Empty);

            if (LuaDLL.lua_isstring(L, 3)) {
                metatable = LuaDLL.lua_tostring(L, 3);
            }

            if (varResult == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, varResult, metatable);
            }

            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int ReleaseTemporary(IntPtr L) {
            RenderTexture temp = null;
            // The counterpart to the GetTemporary family. nil passes null to Unity; any other
            // value is hard-cast, as in set_active.
            if (!LuaDLL.lua_isnil(L, 1)) {
                temp = (RenderTexture)Funcs.GetObj(L, 1);
            } else {
                temp = null;
            }

            UnityEngine.RenderTexture.ReleaseTemporary(temp);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Create(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Pushes Unity's boolean result so the script can tell whether creation succeeded.
            bool varResult = self.Create();
            LuaDLL.lua_pushboolean(L, varResult);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Release(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            self.Release();
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int IsCreated(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            bool varResult = self.IsCreated();
            LuaDLL.lua_pushboolean(L, varResult);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int DiscardContents(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            self.DiscardContents();
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int DiscardContents_2(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Both flags default to false when absent, because lua_toboolean treats a missing
            // argument like nil.
            bool discardColor = false;
            discardColor = LuaDLL.lua_toboolean(L, 2);

            bool discardDepth = false;
            discardDepth = LuaDLL.lua_toboolean(L, 3);

            self.DiscardContents(discardColor, discardDepth);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int MarkRestoreExpected(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            self.MarkRestoreExpected();
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetGlobalShaderProperty(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            string propertyName = null;
            // The shader property name is read from argument 2 as a string and forwarded
            // unchanged.
            propertyName = LuaDLL.lua_tostring(L, 2);

            self.SetGlobalShaderProperty(propertyName);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetTexelOffset(IntPtr L) {
            RenderTexture self = Funcs.GetObj(L, 1) as RenderTexture;
            if (self == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            Vector2 varResult = self.GetTexelOffset();
            // The one-result return relies on WriteVector2ToLua leaving exactly one value on the
            // stack.
            LuaStatic.WriteVector2ToLua(L, varResult);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SupportsStencil(IntPtr L) {
            RenderTexture target = null;
            // A static call: the texture to test is argument 1, and nil asks Unity about null.
            if (!LuaDLL.lua_isnil(L, 1)) {
                target = (RenderTexture)Funcs.GetObj(L, 1);
            } else {
                target = null;
            }

            bool varResult = UnityEngine.RenderTexture.SupportsStencil(target);
            LuaDLL.lua_pushboolean(L, varResult);
            return 1;
        }
        /// <summary>
        /// Named after the type so that Lua sees a constructor-like entry. It takes width, height,
        /// depth and format at positions 1–4. It always tags the result "RenderTexture" and, unlike
        /// GetTemporary, accepts no metatable override.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int RenderTexture(IntPtr L) {
            int width = System.Convert.ToInt32(LuaDLL.lua_tointeger(L, 1));
            int height = System.Convert.ToInt32(LuaDLL.lua_tointeger(L, 2));
            int depth = System.Convert.ToInt32(LuaDLL.lua_tointeger(L, 3));
            RenderTextureFormat format = (RenderTextureFormat)System.Convert.ToInt32(LuaDLL.lua_tointeger(L, 4));
            RenderTexture varResult = new RenderTexture(width, height, depth, format);
            LuaStatic.addGameObject2Lua(L, varResult, "RenderTexture");
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L) {
            // Reads the raw userdata address at argument 1. Its integer value is the key under
            // which the wrapped object is stored in objs.
            IntPtr ud = LuaDLL.lua_touserdata(L, 1);
            RenderTexture self;
            object obj;
            if (objs.TryGetValue(ud.ToInt64(), out obj)) {
                self = (RenderTexture)obj;
                // Unity's overloaded == makes this true for a texture destroyed on the C# side
                // while its Lua handle still exists.
                LuaDLL.lua_pushboolean(L, self == null);
            } else {
                // A handle with no entry in objs is also reported as nil.
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Fills a table with every callback under its own name, then publishes it twice: directly
        /// as mtRenderTexture, and as the __index target of mtpRenderTexture. The Lua stack is back
        /// to its starting height when the method returns.
        /// </summary>
        public static void Register(IntPtr L) {
            // This table stays at stack index -1. Each push/setfield pair below leaves it there,
            // because lua_setfield pops only the value it stores.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_width);
            LuaDLL.lua_setfield(L, -2, "get_width");
            LuaDLL.lua_pushstdcallcfunction(L, set_width);
            LuaDLL.lua_setfield(L, -2, "set_width");
            LuaDLL.lua_pushstdcallcfunction(L, get_height);
            LuaDLL.lua_setfield(L, -2, "get_height");
            LuaDLL.lua_pushstdcallcfunction(L, set_height);
            LuaDLL.lua_setfield(L, -2, "set_height");
            LuaDLL.lua_pushstdcallcfunction(L, get_depth);
            LuaDLL.lua_setfield(L, -2, "get_depth");
            LuaDLL.lua_pushstdcallcfunction(L, set_depth);
            LuaDLL.lua_setfield(L, -2, "set_depth");
            LuaDLL.lua_pushstdcallcfunction(L, get_isPowerOfTwo);
            LuaDLL.lua_setfield(L, -2, "get_isPowerOfTwo");
            LuaDLL.lua_pushstdcallcfunction(L, set_isPowerOfTwo);
            LuaDLL.lua_setfield(L, -2, "set_isPowerOfTwo");
            LuaDLL.lua_pushstdcallcfunction(L, get_sRGB);
            LuaDLL.lua_setfield(L, -2, "get_sRGB");
            LuaDLL.lua_pushstdcallcfunction(L, get_format);
            LuaDLL.lua_setfield(L, -2, "get_format");
            LuaDLL.lua_pushstdcallcfunction(L, set_format);
            LuaDLL.lua_setfield(L, -2, "set_format");
            LuaDLL.lua_pushstdcallcfunction(L, get_useMipMap);
            LuaDLL.lua_setfield(L, -2, "get_useMipMap");
            LuaDLL.lua_pushstdcallcfunction(L, set_useMipMap);
            LuaDLL.lua_setfield(L, -2, "set_useMipMap");
            LuaDLL.lua_pushstdcallcfunction(L, get_generateMips);
            LuaDLL.lua_setfield(L, -2, "get_generateMips");
            LuaDLL.lua_pushstdcallcfunction(L, set_generateMips);
            LuaDLL.lua_setfield(L, -2, "set_generateMips");
            LuaDLL.lua_pushstdcallcfunction(L, get_isCubemap);
            LuaDLL.lua_setfield(L, -2, "get_isCubemap");
            LuaDLL.lua_pushstdcallcfunction(L, set_isCubemap);
            LuaDLL.lua_setfield(L, -2, "set_isCubemap");
            LuaDLL.lua_pushstdcallcfunction(L, get_isVolume);
            LuaDLL.lua_setfield(L, -2, "get_isVolume");
            LuaDLL.lua_pushstdcallcfunction(L, set_isVolume);
            LuaDLL.lua_setfield(L, -2, "set_isVolume");
            LuaDLL.lua_pushstdcallcfunction(L, get_volumeDepth);
            LuaDLL.lua_setfield(L, -2, "get_volumeDepth");
            LuaDLL.lua_pushstdcallcfunction(L, set_volumeDepth);
            LuaDLL.lua_setfield(L, -2, "set_volumeDepth");
            LuaDLL.lua_pushstdcallcfunction(L, get_antiAliasing);
            LuaDLL.lua_setfield(L, -2, "get_antiAliasing");
            LuaDLL.lua_pushstdcallcfunction(L, set_antiAliasing);
            LuaDLL.lua_setfield(L, -2, "set_antiAliasing");
            LuaDLL.lua_pushstdcallcfunction(L, get_enableRandomWrite);
            LuaDLL.lua_setfield(L, -2, "get_enableRandomWrite");
            LuaDLL.lua_pushstdcallcfunction(L, set_enableRandomWrite);
            LuaDLL.lua_setfield(L, -2, "set_enableRandomWrite");
            LuaDLL.lua_pushstdcallcfunction(L, get_colorBuffer);
            LuaDLL.lua_setfield(L, -2, "get_colorBuffer");
            LuaDLL.lua_pushstdcallcfunction(L, get_depthBuffer);
            LuaDLL.lua_setfield(L, -2, "get_depthBuffer");
            LuaDLL.lua_pushstdcallcfunction(L, get_active);
            LuaDLL.lua_setfield(L, -2, "get_active");
            LuaDLL.lua_pushstdcallcfunction(L, set_active);
            LuaDLL.lua_setfield(L, -2, "set_active");
            LuaDLL.lua_pushstdcallcfunction(L, get_enabled);
            LuaDLL.lua_setfield(L, -2, "get_enabled");
            LuaDLL.lua_pushstdcallcfunction(L, set_enabled);
            LuaDLL.lua_setfield(L, -2, "set_enabled");
            LuaDLL.lua_pushstdcallcfunction(L, GetTemporary);
            LuaDLL.lua_setfield(L, -2, "GetTemporary");
            LuaDLL.lua_pushstdcallcfunction(L, GetTemporary_2);
            LuaDLL.lua_setfield(L, -2, "GetTemporary_2");
            LuaDLL.lua_pushstdcallcfunction(L, GetTemporary_3);
            LuaDLL.lua_setfield(L, -2, "GetTemporary_3");
            LuaDLL.lua_pushstdcallcfunction(L, GetTemporary_4);
            LuaDLL.lua_setfield(L, -2, "GetTemporary_4");
            LuaDLL.lua_pushstdcallcfunction(L, GetTemporary_5);
            LuaDLL.lua_setfield(L, -2, "GetTemporary_5");
            LuaDLL.lua_pushstdcallcfunction(L, ReleaseTemporary);
            LuaDLL.lua_setfield(L, -2, "ReleaseTemporary");
            LuaDLL.lua_pushstdcallcfunction(L, Create);
            LuaDLL.lua_setfield(L, -2, "Create");
            LuaDLL.lua_pushstdcallcfunction(L, Release);
            LuaDLL.lua_setfield(L, -2, "Release");
            LuaDLL.lua_pushstdcallcfunction(L, IsCreated);
            LuaDLL.lua_setfield(L, -2, "IsCreated");
            LuaDLL.lua_pushstdcallcfunction(L, DiscardContents);
            LuaDLL.lua_setfield(L, -2, "DiscardContents");
            LuaDLL.lua_pushstdcallcfunction(L, DiscardContents_2);
            LuaDLL.lua_setfield(L, -2, "DiscardContents_2");
            LuaDLL.lua_pushstdcallcfunction(L, MarkRestoreExpected);
            LuaDLL.lua_setfield(L, -2, "MarkRestoreExpected");
            LuaDLL.lua_pushstdcallcfunction(L, SetGlobalShaderProperty);
            LuaDLL.lua_setfield(L, -2, "SetGlobalShaderProperty");
            LuaDLL.lua_pushstdcallcfunction(L, GetTexelOffset);
            LuaDLL.lua_setfield(L, -2, "GetTexelOffset");
            LuaDLL.lua_pushstdcallcfunction(L, SupportsStencil);
            LuaDLL.lua_setfield(L, -2, "SupportsStencil");
            LuaDLL.lua_pushstdcallcfunction(L, RenderTexture);
            LuaDLL.lua_setfield(L, -2, "RenderTexture");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // "unbind" is served by the shared LuaStatic.removeGameObjectFrameCache rather than by
            // a RenderTexture-specific callback.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The table is duplicated because lua_setglobal pops its value; the original copy is
            // still needed as __index below.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtRenderTexture");

            LuaDLL.lua_newtable(L);
            // Stack here is [functions table, new table]. Index -2 is the functions table, which
            // becomes the new table's __index. That way lookups on mtpRenderTexture resolve to
            // these callbacks.
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpRenderTexture");
            // Pops the functions table, the last value left by this method.
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Must run after this class's Register, and after whatever sets the mtpTexture global.
        /// Otherwise lua_getglobal pushes nil in their place.
        /// </summary>
        public static void SetMtLink(IntPtr L) {
            LuaDLL.lua_getglobal(L, "mtRenderTexture");
            LuaDLL.lua_getglobal(L, "mtpTexture");
            // Pops mtpTexture and makes it the metatable of mtRenderTexture. Names missing from
            // this table are then looked up through mtpTexture, which makes Texture members
            // reachable through RenderTexture.
            LuaDLL.lua_setmetatable(L, -2);

            // Stack is [mtRenderTexture, new table M]. M gets a "name" field and a __gc handler,
            // then becomes the global RenderTexture.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "RenderTexture");
            LuaDLL.lua_setfield(L, -2, "name");
            // LuaStatic.GameObjectGC runs when Lua collects a value whose metatable is M.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            // Stack is [mtRenderTexture, M, C], where C will become M's metatable once
            // createcstable has seen it.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // After lua_getglobal, the stack is [mtRenderTexture, M, C, createcstable]. Each push
            // of index -4 copies the next of the three tables, because the stack grows by one each
            // time. The call therefore receives (mtRenderTexture, M, C) in that order.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Three arguments and zero results are requested, so a successful call leaves the
            // stack as [mtRenderTexture, M, C].
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops C and attaches it as M's metatable.
            LuaDLL.lua_setmetatable(L, -2);
            // Pops M into the global RenderTexture, leaving only mtRenderTexture, which the final
            // pop removes.
            LuaDLL.lua_setglobal(L, "RenderTexture");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
