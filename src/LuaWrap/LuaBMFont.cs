using System;
using UnityEngine;
using LuaInterface;

namespace LuaInterface
{
    public class LuaBMFont
    {
        public LuaBMFont() { }

        public static readonly System.Collections.Generic.Dictionary<long, System.Object> objs = LuaInterface.LuaStatic.objs;



#if THREAD_SAFE
        static object thread_get_isValid__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int get_isValid(IntPtr L)
        {
            BMFont obj = LuaInterface.Funcs.GetObj(L, 1) as BMFont;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.isValid);
            return 1;
        }


#if THREAD_SAFE
        static object thread_get_charSize__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int get_charSize(IntPtr L)
        {
            BMFont obj = LuaInterface.Funcs.GetObj(L, 1) as BMFont;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.charSize);
            return 1;
        }



#if THREAD_SAFE
        static object thread_set_charSize__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int set_charSize(IntPtr L)
        {
            BMFont obj = LuaInterface.Funcs.GetObj(L, 1) as BMFont;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.charSize = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }



#if THREAD_SAFE
        static object thread_get_baseOffset__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int get_baseOffset(IntPtr L)
        {
            BMFont obj = LuaInterface.Funcs.GetObj(L, 1) as BMFont;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.baseOffset);
            return 1;
        }



#if THREAD_SAFE
        static object thread_set_baseOffset__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int set_baseOffset(IntPtr L)
        {
            BMFont obj = LuaInterface.Funcs.GetObj(L, 1) as BMFont;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.baseOffset = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }



#if THREAD_SAFE
        static object thread_get_texWidth__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int get_texWidth(IntPtr L)
        {
            BMFont obj = LuaInterface.Funcs.GetObj(L, 1) as BMFont;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.texWidth);
            return 1;
        }



#if THREAD_SAFE
        static object thread_set_texWidth__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int set_texWidth(IntPtr L)
        {
            BMFont obj = LuaInterface.Funcs.GetObj(L, 1) as BMFont;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.texWidth = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }



#if THREAD_SAFE
        static object thread_get_texHeight__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int get_texHeight(IntPtr L)
        {
            BMFont obj = LuaInterface.Funcs.GetObj(L, 1) as BMFont;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.texHeight);
            return 1;
        }



#if THREAD_SAFE
        static object thread_set_texHeight__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int set_texHeight(IntPtr L)
        {
            BMFont obj = LuaInterface.Funcs.GetObj(L, 1) as BMFont;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.texHeight = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }



#if THREAD_SAFE
        static object thread_get_glyphCount__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int get_glyphCount(IntPtr L)
        {
            BMFont obj = LuaInterface.Funcs.GetObj(L, 1) as BMFont;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.glyphCount);
            return 1;
        }



#if THREAD_SAFE
        static object thread_get_spriteName__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int get_spriteName(IntPtr L)
        {
            BMFont obj = LuaInterface.Funcs.GetObj(L, 1) as BMFont;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushstring(L, obj.spriteName);
            return 1;
        }



#if THREAD_SAFE
        static object thread_set_spriteName__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int set_spriteName(IntPtr L)
        {
            BMFont obj = LuaInterface.Funcs.GetObj(L, 1) as BMFont;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.spriteName = LuaDLL.lua_tostring(L, 2);
            return 0;
        }



#if THREAD_SAFE
        static object thread_get_glyphs__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int get_glyphs(IntPtr L)
        {
            BMFont obj = LuaInterface.Funcs.GetObj(L, 1) as BMFont;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int i = 0;
            LuaDLL.lua_newtable(L);
            foreach (BMGlyph r in obj.glyphs)
            {
                if (r == null)
                {
                    LuaStatic.addGameObject2Lua(L,null);
                }
                else
                {
                    LuaStatic.addGameObject2Lua(L, r, "BMGlyph");
                }
                i++;
                LuaDLL.lua_pushnumber(L, i);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }



#if THREAD_SAFE
        static object thread_GetGlyph__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int GetGlyph(IntPtr L)
        {
            BMFont obj = LuaInterface.Funcs.GetObj(L, 1) as BMFont;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int a0 = 0;
            a0 = LuaDLL.lua_tointeger(L, 2);
            BMGlyph r = obj.GetGlyph(a0);
            string tn = r ==null ? "" : r.GetType().Name;
            if (LuaDLL.lua_isstring(L, 3))
            {
                tn = LuaDLL.lua_tostring(L, 3);
            }
            if (r == null)
            {
                LuaStatic.addGameObject2Lua(L,null);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L,r,tn);
            }
            return 1;
        }



#if THREAD_SAFE
        static object thread_GetGlyphEx__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int GetGlyphEx(IntPtr L)
        {
            BMFont obj = LuaInterface.Funcs.GetObj(L, 1) as BMFont;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int a0 = 0;
            a0 = LuaDLL.lua_tointeger(L, 2);
            bool a1 = false;
            a1 = LuaDLL.lua_toboolean(L, 3);
            BMGlyph r = obj.GetGlyph(a0,a1);
            string tn = r ==null ? "" : r.GetType().Name;
            if (LuaDLL.lua_isstring(L, 4))
            {
                tn = LuaDLL.lua_tostring(L, 4);
            }
            if (r == null)
            {
                LuaStatic.addGameObject2Lua(L,null);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L,r,tn);
            }
            return 1;
        }



#if THREAD_SAFE
        static object thread_Clear__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int Clear(IntPtr L)
        {
            BMFont obj = LuaInterface.Funcs.GetObj(L, 1) as BMFont;
            if (obj == null)
            {
                LuaInterface.LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.Clear();
            return 0;
        }



#if THREAD_SAFE
        static object thread_Trim__lock = new object();
#else
        [MonoPInvokeCallback(typeof(lua_CFunction))]
#endif
        public static int Trim(IntPtr L)
        {
            BMFont obj = LuaInterface.Funcs.GetObj(L, 1) as BMFont;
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
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMFont.get_isValid);
            LuaDLL.lua_setfield(L, -2, "get_isValid");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMFont.get_charSize);
            LuaDLL.lua_setfield(L, -2, "get_charSize");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMFont.set_charSize);
            LuaDLL.lua_setfield(L, -2, "set_charSize");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMFont.get_baseOffset);
            LuaDLL.lua_setfield(L, -2, "get_baseOffset");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMFont.set_baseOffset);
            LuaDLL.lua_setfield(L, -2, "set_baseOffset");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMFont.get_texWidth);
            LuaDLL.lua_setfield(L, -2, "get_texWidth");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMFont.set_texWidth);
            LuaDLL.lua_setfield(L, -2, "set_texWidth");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMFont.get_texHeight);
            LuaDLL.lua_setfield(L, -2, "get_texHeight");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMFont.set_texHeight);
            LuaDLL.lua_setfield(L, -2, "set_texHeight");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMFont.get_glyphCount);
            LuaDLL.lua_setfield(L, -2, "get_glyphCount");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMFont.get_spriteName);
            LuaDLL.lua_setfield(L, -2, "get_spriteName");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMFont.set_spriteName);
            LuaDLL.lua_setfield(L, -2, "set_spriteName");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMFont.get_glyphs);
            LuaDLL.lua_setfield(L, -2, "get_glyphs");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMFont.GetGlyph);
            LuaDLL.lua_setfield(L, -2, "GetGlyph");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMFont.GetGlyphEx);
            LuaDLL.lua_setfield(L, -2, "GetGlyphEx");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMFont.Clear);
            LuaDLL.lua_setfield(L, -2, "Clear");
            LuaDLL.lua_pushstdcallcfunction(L, LuaBMFont.Trim);
            LuaDLL.lua_setfield(L, -2, "Trim");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtBMFont");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpBMFont");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtBMFont");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "BMFont");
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
            LuaDLL.lua_setglobal(L, "BMFont");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
