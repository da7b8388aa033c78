/*
 * Binds the UnityEngine.Color struct to Lua: static getters push preset colors, instance getters
 * read components or derived values, and a constructor callback builds new colors. Because Color
 * is a value type, the object stored in the shared objs dictionary under a userdata address is a
 * boxed copy. Each component setter edits an unboxed copy and then writes it back under the same
 * address, otherwise the change would be lost. Register and SetMtLink build the same table layout
 * as the other generated bindings, but chain to mtpValueType. The Color callback is listed in the
 * method table as "Color".
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaColor
    {

        /// <summary>
        /// The same dictionary instance as LuaStatic.objs. The set_ callbacks replace the entry for
        /// a userdata in place, so every Lua reference to that userdata sees the new value.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// These preset getters read no stack slots. Each call boxes a fresh Color and pushes it,
        /// so editing it from Lua changes neither the UnityEngine preset nor earlier results.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_black(IntPtr L)
        {

            Color o = UnityEngine.Color.black;
            LuaStatic.addGameObject2Lua(L, o, "Color");

            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_blue(IntPtr L)
        {

            Color o = UnityEngine.Color.blue;
            LuaStatic.addGameObject2Lua(L, o, "Color");

            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_clear(IntPtr L)
        {

            Color o = UnityEngine.Color.clear;
            LuaStatic.addGameObject2Lua(L, o, "Color");

            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_cyan(IntPtr L)
        {

            Color o = UnityEngine.Color.cyan;
            LuaStatic.addGameObject2Lua(L, o, "Color");

            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_gray(IntPtr L)
        {

            Color o = UnityEngine.Color.gray;
            LuaStatic.addGameObject2Lua(L, o, "Color");

            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_green(IntPtr L)
        {

            Color o = UnityEngine.Color.green;
            LuaStatic.addGameObject2Lua(L, o, "Color");

            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_grey(IntPtr L)
        {

            Color o = UnityEngine.Color.grey;
            LuaStatic.addGameObject2Lua(L, o, "Color");

            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_magenta(IntPtr L)
        {

            Color o = UnityEngine.Color.magenta;
            LuaStatic.addGameObject2Lua(L, o, "Color");

            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_red(IntPtr L)
        {

            Color o = UnityEngine.Color.red;
            LuaStatic.addGameObject2Lua(L, o, "Color");

            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_white(IntPtr L)
        {

            Color o = UnityEngine.Color.white;
            LuaStatic.addGameObject2Lua(L, o, "Color");

            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_yellow(IntPtr L)
        {

            Color o = UnityEngine.Color.yellow;
            LuaStatic.addGameObject2Lua(L, o, "Color");

            return 1;
        }

        /// <summary>
        /// Unlike the Collider callbacks, there is no null check here. Unboxing with (Color) throws
        /// NullReferenceException when GetObj returns null and InvalidCastException for another
        /// type.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_a(IntPtr L)
        {

            Color obj = (Color)Funcs.GetObj(L, 1);
            float o = obj.a;
            LuaDLL.lua_pushnumber(L, o);
            return 1;
        }

        /// <summary>
        /// obj is an unboxed copy, so assigning a is not visible to Lua until the copy is stored
        /// back into objs. Example: with (1, 0, 0, 1) stored and 0.5 in slot 2, the entry becomes
        /// (1, 0, 0, 0.5).
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_a(IntPtr L)
        {

            Color obj = (Color)Funcs.GetObj(L, 1);

            // lua_tonumber returns a double, which is narrowed to float; a value Lua cannot
            // convert to a number reads as 0.
            obj.a = (float)LuaDLL.lua_tonumber(L, 2);
            IntPtr id = LuaDLL.lua_touserdata(L, 1);
            // The write-back is keyed by the same userdata address that GetObj resolved from slot
            // 1.
            objs[id.ToInt64()] = obj;
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_r(IntPtr L)
        {

            Color obj = (Color)Funcs.GetObj(L, 1);
            float o = obj.r;
            LuaDLL.lua_pushnumber(L, o);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_r(IntPtr L)
        {

            Color obj = (Color)Funcs.GetObj(L, 1);

            obj.r = (float)LuaDLL.lua_tonumber(L, 2);
            IntPtr id = LuaDLL.lua_touserdata(L, 1);
            objs[id.ToInt64()] = obj;
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_g(IntPtr L)
        {

            Color obj = (Color)Funcs.GetObj(L, 1);
            float o = obj.g;
            LuaDLL.lua_pushnumber(L, o);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_g(IntPtr L)
        {

            Color obj = (Color)Funcs.GetObj(L, 1);

            obj.g = (float)LuaDLL.lua_tonumber(L, 2);
            IntPtr id = LuaDLL.lua_touserdata(L, 1);
            objs[id.ToInt64()] = obj;
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_b(IntPtr L)
        {

            Color obj = (Color)Funcs.GetObj(L, 1);
            float o = obj.b;
            LuaDLL.lua_pushnumber(L, o);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_b(IntPtr L)
        {

            Color obj = (Color)Funcs.GetObj(L, 1);

            obj.b = (float)LuaDLL.lua_tonumber(L, 2);
            IntPtr id = LuaDLL.lua_touserdata(L, 1);
            objs[id.ToInt64()] = obj;
            return 0;
        }

        /// <summary>
        /// Only reads obj, so nothing is written back; the gamma-space result is pushed as a
        /// separate new Color userdata.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_gamma(IntPtr L)
        {

            Color obj = (Color)Funcs.GetObj(L, 1);
            Color o = obj.gamma;
            LuaStatic.addGameObject2Lua(L, o, "Color");
            return 1;
        }

        /// <summary>
        /// Pushes a plain Lua number rather than a userdata.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_grayscale(IntPtr L)
        {

            Color obj = (Color)Funcs.GetObj(L, 1);
            float o = obj.grayscale;
            LuaDLL.lua_pushnumber(L, o);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_linear(IntPtr L)
        {

            Color obj = (Color)Funcs.GetObj(L, 1);
            Color o = obj.linear;
            LuaStatic.addGameObject2Lua(L, o, "Color");
            return 1;
        }

        /// <summary>
        /// Pushes the string form of the color. The following write-back stores the same unchanged
        /// value again.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int ToString(IntPtr L)
        {

            Color obj = (Color)Funcs.GetObj(L, 1);
            string ret = obj.ToString();
            LuaDLL.lua_pushstring(L, ret);
            IntPtr id = LuaDLL.lua_touserdata(L, 1);
            objs[id.ToInt64()] = obj;
            return 1;
        }

        /// <summary>
        /// Same table construction as in the other generated bindings. ToString is stored as an
        /// ordinary field named "ToString", not as __tostring.
        /// </summary>
        public static void Register(System.IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_black));
            LuaDLL.lua_setfield(L, -2, "get_black");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_blue));
            LuaDLL.lua_setfield(L, -2, "get_blue");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_clear));
            LuaDLL.lua_setfield(L, -2, "get_clear");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_cyan));
            LuaDLL.lua_setfield(L, -2, "get_cyan");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_gray));
            LuaDLL.lua_setfield(L, -2, "get_gray");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_green));
            LuaDLL.lua_setfield(L, -2, "get_green");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_grey));
            LuaDLL.lua_setfield(L, -2, "get_grey");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_magenta));
            LuaDLL.lua_setfield(L, -2, "get_magenta");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_red));
            LuaDLL.lua_setfield(L, -2, "get_red");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_white));
            LuaDLL.lua_setfield(L, -2, "get_white");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_yellow));
            LuaDLL.lua_setfield(L, -2, "get_yellow");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_a));
            LuaDLL.lua_setfield(L, -2, "get_a");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_a));
            LuaDLL.lua_setfield(L, -2, "set_a");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_r));
            LuaDLL.lua_setfield(L, -2, "get_r");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_r));
            LuaDLL.lua_setfield(L, -2, "set_r");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_g));
            LuaDLL.lua_setfield(L, -2, "get_g");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_g));
            LuaDLL.lua_setfield(L, -2, "set_g");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_b));
            LuaDLL.lua_setfield(L, -2, "get_b");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_b));
            LuaDLL.lua_setfield(L, -2, "set_b");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_gamma));
            LuaDLL.lua_setfield(L, -2, "get_gamma");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_grayscale));
            LuaDLL.lua_setfield(L, -2, "get_grayscale");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_linear));
            LuaDLL.lua_setfield(L, -2, "get_linear");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(ToString));
            LuaDLL.lua_setfield(L, -2, "ToString");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Stores the constructor callback in the method table under "Color", beside the
            // accessors.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Color));
            LuaDLL.lua_setfield(L, -2, "Color");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtColor");

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpColor");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Matches the Collider binding's SetMtLink step for step, except that the method table is
        /// chained to mtpValueType instead of mtpComponent.
        /// </summary>
        public static void SetMtLink(System.IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtColor");
            LuaDLL.lua_getglobal(L, "mtpValueType");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "Color");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "Color");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Builds a Color either as a copy of an existing Color userdata or from up to four
        /// numbers, and pushes it as a new userdata. Any exception is turned into a traceback
        /// followed by a Lua error.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int Color(IntPtr L)
        {
            try
            {
                Color o;
                // Copy branch: slot 1 is a userdata, so its stored value is looked up in objs and
                // its four components are copied into a new Color.
                if (LuaDLL.lua_isuserdata(L, 1))
                {
                    IntPtr arg0ptr = LuaDLL.lua_touserdata(L, 1);
                    Color arg0 = new Color();
                    object arg0obj = null;
                    // A userdata with no objs entry is reported with a traceback and raised as a
                    // Lua error before any cast is attempted.
                    if (!objs.TryGetValue(arg0ptr.ToInt64(), out arg0obj))
                    {
                        LuaStatic.traceback(L, "Lua traceback:");
                        LuaDLL.lua_error(L);
                        return 1;
                    }
                    arg0 = (Color)arg0obj;
                    o = new Color(arg0.r, arg0.g, arg0.b, arg0.a);
                }
                else
                {
                    // The stack size n decides how slots fill. A slot past the last argument
                    // repeats the previous value. Examples: n=1 with 0.5 gives (0.5, 0.5, 0.5,
                    // 0.5); n=2 with (0.2, 0.4) gives (0.2, 0.4, 0.4, 0.4); with n above 4, only
                    // the first four are used.
                    int gettop = LuaDLL.lua_gettop(L);
                    float[] para = new float[4];
                    for (int i = 0; i < 4; i++)
                    {
                        // With no arguments the loop stops at once, leaving all four components 0.
                        if (gettop <= 0)
                            break;
                        if (i < gettop)
                            para[i] = LuaDLL.lua_tofloat(L, i + 1);
                        else
                            para[i] = para[i - 1];
                    }
                    // Exactly three arguments mean an opaque color: (1, 0, 0) becomes (1, 0, 0, 1)
                    // instead of copying 0 into alpha.
                    if (gettop == 3)
                        para[3] = 1;
                    o = new Color(para[0], para[1], para[2], para[3]);
                }
                LuaStatic.addGameObject2Lua(L, o, "Color");
                return 1;
            }
            catch (Exception e)
            {
                // A caught exception only records its text through traceback; the lua_error after
                // the catch block raises it. The successful path has already returned inside try.
                LuaStatic.traceback(L, e.ToString());
            }
            LuaDLL.lua_error(L);
            return 1;
        }
    }

}
