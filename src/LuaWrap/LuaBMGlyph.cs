using System;
using UnityEngine;
using LuaInterface;

namespace LuaInterface
{
    public class LuaBMGlyph
    {
        public LuaBMGlyph() { }

        public static readonly System.Collections.Generic.Dictionary<long, System.Object> objs = LuaInterface.LuaStatic.objs;



#if THREAD_SAFE
        static object thread_get_index__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int get_index(IntPtr L)
        {
            BMGlyph obj = LuaInterface.Funcs.GetObj(L, 1) as BMGlyph;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.index);
            return 1;
        }



#if THREAD_SAFE
        static object thread_set_index__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int set_index(IntPtr L)
        {
            BMGlyph obj = LuaInterface.Funcs.GetObj(L, 1) as BMGlyph;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.index = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }



#if THREAD_SAFE
        static object thread_get_x__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int get_x(IntPtr L)
        {
            BMGlyph obj = LuaInterface.Funcs.GetObj(L, 1) as BMGlyph;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.x);
            return 1;
        }



#if THREAD_SAFE
        static object thread_set_x__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int set_x(IntPtr L)
        {
            BMGlyph obj = LuaInterface.Funcs.GetObj(L, 1) as BMGlyph;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.x = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }



#if THREAD_SAFE
        static object thread_get_y__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int get_y(IntPtr L)
        {
            BMGlyph obj = LuaInterface.Funcs.GetObj(L, 1) as BMGlyph;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.y);
            return 1;
        }



#if THREAD_SAFE
        static object thread_set_y__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int set_y(IntPtr L)
        {
            BMGlyph obj = LuaInterface.Funcs.GetObj(L, 1) as BMGlyph;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.y = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }



#if THREAD_SAFE
        static object thread_get_width__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int get_width(IntPtr L)
        {
            BMGlyph obj = LuaInterface.Funcs.GetObj(L, 1) as BMGlyph;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.width);
            return 1;
        }



#if THREAD_SAFE
        static object thread_set_width__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int set_width(IntPtr L)
        {
            BMGlyph obj = LuaInterface.Funcs.GetObj(L, 1) as BMGlyph;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.width = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }



#if THREAD_SAFE
        static object thread_get_height__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int get_height(IntPtr L)
        {
            BMGlyph obj = LuaInterface.Funcs.GetObj(L, 1) as BMGlyph;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.height);
            return 1;
        }



#if THREAD_SAFE
        static object thread_set_height__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int set_height(IntPtr L)
        {
            BMGlyph obj = LuaInterface.Funcs.GetObj(L, 1) as BMGlyph;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.height = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }



#if THREAD_SAFE
        static object thread_get_offsetX__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int get_offsetX(IntPtr L)
        {
            BMGlyph obj = LuaInterface.Funcs.GetObj(L, 1) as BMGlyph;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.offsetX);
            return 1;
        }



#if THREAD_SAFE
        static object thread_set_offsetX__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int set_offsetX(IntPtr L)
        {
            BMGlyph obj = LuaInterface.Funcs.GetObj(L, 1) as BMGlyph;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.offsetX = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }



#if THREAD_SAFE
        static object thread_get_offsetY__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int get_offsetY(IntPtr L)
        {
            BMGlyph obj = LuaInterface.Funcs.GetObj(L, 1) as BMGlyph;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.offsetY);
            return 1;
        }



#if THREAD_SAFE
        static object thread_set_offsetY__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int set_offsetY(IntPtr L)
        {
            BMGlyph obj = LuaInterface.Funcs.GetObj(L, 1) as BMGlyph;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.offsetY = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }



#if THREAD_SAFE
        static object thread_get_advance__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int get_advance(IntPtr L)
        {
            BMGlyph obj = LuaInterface.Funcs.GetObj(L, 1) as BMGlyph;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.advance);
            return 1;
        }



#if THREAD_SAFE
        static object thread_set_advance__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int set_advance(IntPtr L)
        {
            BMGlyph obj = LuaInterface.Funcs.GetObj(L, 1) as BMGlyph;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.advance = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }



#if THREAD_SAFE
        static object thread_get_channel__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int get_channel(IntPtr L)
        {
            BMGlyph obj = LuaInterface.Funcs.GetObj(L, 1) as BMGlyph;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.channel);
            return 1;
        }



#if THREAD_SAFE
        static object thread_set_channel__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int set_channel(IntPtr L)
        {
            BMGlyph obj = LuaInterface.Funcs.GetObj(L, 1) as BMGlyph;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.channel = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }



#if THREAD_SAFE
        static object thread_get_kerning__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int get_kerning(IntPtr L)
        {
            BMGlyph obj = LuaInterface.Funcs.GetObj(L, 1) as BMGlyph;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int i = 0;
            LuaDLL.lua_newtable(L);
            foreach (int r in obj.kerning)
            {
                LuaDLL.lua_pushinteger(L, r);
                i++;
                LuaDLL.lua_pushnumber(L, i);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }



#if THREAD_SAFE
        static object thread_set_kerning__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int set_kerning(IntPtr L)
        {
            BMGlyph obj = LuaInterface.Funcs.GetObj(L, 1) as BMGlyph;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.kerning = new System.Collections.Generic.List<int>();
            int i = LuaDLL.lua_objlen(L, 2);
            for (int j = 0; j < i; ++j)
            {
                int r = 0;
                LuaDLL.lua_pushinteger(L, j + 1);
                LuaDLL.lua_gettable(L, -2);
                r = LuaDLL.lua_tointeger(L, -1);
                LuaDLL.lua_pop(L, 1);
                obj.kerning.Add(r);
            }
            return 0;
        }



#if THREAD_SAFE
        static object thread_GetKerning__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int GetKerning(IntPtr L)
        {
            BMGlyph obj = LuaInterface.Funcs.GetObj(L, 1) as BMGlyph;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int a0 = 0;
            a0 = LuaDLL.lua_tointeger(L, 2);
            int fi = obj.GetKerning(a0);
            LuaDLL.lua_pushinteger(L, fi);
            return 1;
        }



#if THREAD_SAFE
        static object thread_SetKerning__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int SetKerning(IntPtr L)
        {
            BMGlyph obj = LuaInterface.Funcs.GetObj(L, 1) as BMGlyph;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int a0 = 0;
            a0 = LuaDLL.lua_tointeger(L, 2);
            int a1 = 0;
            a1 = LuaDLL.lua_tointeger(L, 3);
            obj.SetKerning(a0,a1);
            return 0;
        }



#if THREAD_SAFE
        static object thread_Trim__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int Trim(IntPtr L)
        {
            BMGlyph obj = LuaInterface.Funcs.GetObj(L, 1) as BMGlyph;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int a0 = 0;
            a0 = LuaDLL.lua_tointeger(L, 2);
            int a1 = 0;
            a1 = LuaDLL.lua_tointeger(L, 3);
            int a2 = 0;
            a2 = LuaDLL.lua_tointeger(L, 4);
            int a3 = 0;
            a3 = LuaDLL.lua_tointeger(L, 5);
            obj.Trim(a0,a1,a2,a3);
            return 0;
        }



        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMGlyph.get_index);
            LuaDLL.lua_setfield(L, -2, "get_index");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMGlyph.set_index);
            LuaDLL.lua_setfield(L, -2, "set_index");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMGlyph.get_x);
            LuaDLL.lua_setfield(L, -2, "get_x");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMGlyph.set_x);
            LuaDLL.lua_setfield(L, -2, "set_x");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMGlyph.get_y);
            LuaDLL.lua_setfield(L, -2, "get_y");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMGlyph.set_y);
            LuaDLL.lua_setfield(L, -2, "set_y");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMGlyph.get_width);
            LuaDLL.lua_setfield(L, -2, "get_width");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMGlyph.set_width);
            LuaDLL.lua_setfield(L, -2, "set_width");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMGlyph.get_height);
            LuaDLL.lua_setfield(L, -2, "get_height");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMGlyph.set_height);
            LuaDLL.lua_setfield(L, -2, "set_height");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMGlyph.get_offsetX);
            LuaDLL.lua_setfield(L, -2, "get_offsetX");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMGlyph.set_offsetX);
            LuaDLL.lua_setfield(L, -2, "set_offsetX");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMGlyph.get_offsetY);
            LuaDLL.lua_setfield(L, -2, "get_offsetY");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMGlyph.set_offsetY);
            LuaDLL.lua_setfield(L, -2, "set_offsetY");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMGlyph.get_advance);
            LuaDLL.lua_setfield(L, -2, "get_advance");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMGlyph.set_advance);
            LuaDLL.lua_setfield(L, -2, "set_advance");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMGlyph.get_channel);
            LuaDLL.lua_setfield(L, -2, "get_channel");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMGlyph.set_channel);
            LuaDLL.lua_setfield(L, -2, "set_channel");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMGlyph.get_kerning);
            LuaDLL.lua_setfield(L, -2, "get_kerning");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMGlyph.set_kerning);
            LuaDLL.lua_setfield(L, -2, "set_kerning");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMGlyph.GetKerning);
            LuaDLL.lua_setfield(L, -2, "GetKerning");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMGlyph.SetKerning);
            LuaDLL.lua_setfield(L, -2, "SetKerning");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMGlyph.Trim);
            LuaDLL.lua_setfield(L, -2, "Trim");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtBMGlyph");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpBMGlyph");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtBMGlyph");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "BMGlyph");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "BMGlyph");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
