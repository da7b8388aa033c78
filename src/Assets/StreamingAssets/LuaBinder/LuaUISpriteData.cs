namespace LuaInterface
{
    using System;
#if !SLUA_STANDALONE
	using UnityEngine;
#endif
    using System.Collections.Generic;

    public class LuaUISpriteData
    {
                public static readonly Dictionary<long, object> objs = LuaStatic.objs;

                [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_name(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            LuaDLL.lua_pushstring(L, self.name);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_name(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            self.name = LuaDLL.lua_tostring(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_x(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            LuaDLL.lua_pushinteger(L, self.x);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_x(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            self.x = (int)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_y(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            LuaDLL.lua_pushinteger(L, self.y);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_y(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            self.y = (int)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_width(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            LuaDLL.lua_pushinteger(L, self.width);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_width(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            self.width = (int)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_height(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            LuaDLL.lua_pushinteger(L, self.height);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_height(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            self.height = (int)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_borderLeft(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            LuaDLL.lua_pushinteger(L, self.borderLeft);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_borderLeft(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            self.borderLeft = (int)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_borderRight(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            LuaDLL.lua_pushinteger(L, self.borderRight);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_borderRight(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            self.borderRight = (int)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_borderTop(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            LuaDLL.lua_pushinteger(L, self.borderTop);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_borderTop(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            self.borderTop = (int)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_borderBottom(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            LuaDLL.lua_pushinteger(L, self.borderBottom);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_borderBottom(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            self.borderBottom = (int)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_paddingLeft(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            LuaDLL.lua_pushinteger(L, self.paddingLeft);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_paddingLeft(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            self.paddingLeft = (int)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_paddingRight(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            LuaDLL.lua_pushinteger(L, self.paddingRight);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_paddingRight(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            self.paddingRight = (int)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_paddingTop(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            LuaDLL.lua_pushinteger(L, self.paddingTop);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_paddingTop(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            self.paddingTop = (int)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_paddingBottom(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            LuaDLL.lua_pushinteger(L, self.paddingBottom);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_paddingBottom(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            self.paddingBottom = (int)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_hasBorder(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            LuaDLL.lua_pushboolean(L, self.hasBorder);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_hasPadding(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            LuaDLL.lua_pushboolean(L, self.hasPadding);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int SetRect(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            int arg0 = 0;
            arg0 = (int)LuaDLL.lua_tointeger(L, 2);
            int arg1 = 0;
            arg1 = (int)LuaDLL.lua_tointeger(L, 3);
            int arg2 = 0;
            arg2 = (int)LuaDLL.lua_tointeger(L, 4);
            int arg3 = 0;
            arg3 = (int)LuaDLL.lua_tointeger(L, 5);
            self.SetRect(arg0, arg1, arg2, arg3);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int SetPadding(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            int arg0 = 0;
            arg0 = (int)LuaDLL.lua_tointeger(L, 2);
            int arg1 = 0;
            arg1 = (int)LuaDLL.lua_tointeger(L, 3);
            int arg2 = 0;
            arg2 = (int)LuaDLL.lua_tointeger(L, 4);
            int arg3 = 0;
            arg3 = (int)LuaDLL.lua_tointeger(L, 5);
            self.SetPadding(arg0, arg1, arg2, arg3);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int SetBorder(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            int arg0 = 0;
            arg0 = (int)LuaDLL.lua_tointeger(L, 2);
            int arg1 = 0;
            arg1 = (int)LuaDLL.lua_tointeger(L, 3);
            int arg2 = 0;
            arg2 = (int)LuaDLL.lua_tointeger(L, 4);
            int arg3 = 0;
            arg3 = (int)LuaDLL.lua_tointeger(L, 5);
            self.SetBorder(arg0, arg1, arg2, arg3);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int CopyFrom(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            UISpriteData arg0 = null;
            if (LuaDLL.lua_isnil(L, 2))
            {
                arg0 = null;
            }
            else
            {
                arg0 = (UISpriteData)Funcs.GetObj(L, 2);
            }
            self.CopyFrom(arg0);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int CopyBorderFrom(IntPtr L)
        {
            UISpriteData self = Funcs.GetObj(L, 1) as UISpriteData;
            if (self == null)
            {
                LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1;
            }

            UISpriteData arg0 = null;
            if (LuaDLL.lua_isnil(L, 2))
            {
                arg0 = null;
            }
            else
            {
                arg0 = (UISpriteData)Funcs.GetObj(L, 2);
            }
            self.CopyBorderFrom(arg0);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int UISpriteData(IntPtr L)
        {
            var ret = new UISpriteData();
            LuaStatic.addGameObject2Lua(L, ret, "UISpriteData");
            return 1;
        }

        static public void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_name);
            LuaDLL.lua_setfield(L, -2, "get_name");
            LuaDLL.lua_pushstdcallcfunction(L, set_name);
            LuaDLL.lua_setfield(L, -2, "set_name");
            LuaDLL.lua_pushstdcallcfunction(L, get_x);
            LuaDLL.lua_setfield(L, -2, "get_x");
            LuaDLL.lua_pushstdcallcfunction(L, set_x);
            LuaDLL.lua_setfield(L, -2, "set_x");
            LuaDLL.lua_pushstdcallcfunction(L, get_y);
            LuaDLL.lua_setfield(L, -2, "get_y");
            LuaDLL.lua_pushstdcallcfunction(L, set_y);
            LuaDLL.lua_setfield(L, -2, "set_y");
            LuaDLL.lua_pushstdcallcfunction(L, get_width);
            LuaDLL.lua_setfield(L, -2, "get_width");
            LuaDLL.lua_pushstdcallcfunction(L, set_width);
            LuaDLL.lua_setfield(L, -2, "set_width");
            LuaDLL.lua_pushstdcallcfunction(L, get_height);
            LuaDLL.lua_setfield(L, -2, "get_height");
            LuaDLL.lua_pushstdcallcfunction(L, set_height);
            LuaDLL.lua_setfield(L, -2, "set_height");
            LuaDLL.lua_pushstdcallcfunction(L, get_borderLeft);
            LuaDLL.lua_setfield(L, -2, "get_borderLeft");
            LuaDLL.lua_pushstdcallcfunction(L, set_borderLeft);
            LuaDLL.lua_setfield(L, -2, "set_borderLeft");
            LuaDLL.lua_pushstdcallcfunction(L, get_borderRight);
            LuaDLL.lua_setfield(L, -2, "get_borderRight");
            LuaDLL.lua_pushstdcallcfunction(L, set_borderRight);
            LuaDLL.lua_setfield(L, -2, "set_borderRight");
            LuaDLL.lua_pushstdcallcfunction(L, get_borderTop);
            LuaDLL.lua_setfield(L, -2, "get_borderTop");
            LuaDLL.lua_pushstdcallcfunction(L, set_borderTop);
            LuaDLL.lua_setfield(L, -2, "set_borderTop");
            LuaDLL.lua_pushstdcallcfunction(L, get_borderBottom);
            LuaDLL.lua_setfield(L, -2, "get_borderBottom");
            LuaDLL.lua_pushstdcallcfunction(L, set_borderBottom);
            LuaDLL.lua_setfield(L, -2, "set_borderBottom");
            LuaDLL.lua_pushstdcallcfunction(L, get_paddingLeft);
            LuaDLL.lua_setfield(L, -2, "get_paddingLeft");
            LuaDLL.lua_pushstdcallcfunction(L, set_paddingLeft);
            LuaDLL.lua_setfield(L, -2, "set_paddingLeft");
            LuaDLL.lua_pushstdcallcfunction(L, get_paddingRight);
            LuaDLL.lua_setfield(L, -2, "get_paddingRight");
            LuaDLL.lua_pushstdcallcfunction(L, set_paddingRight);
            LuaDLL.lua_setfield(L, -2, "set_paddingRight");
            LuaDLL.lua_pushstdcallcfunction(L, get_paddingTop);
            LuaDLL.lua_setfield(L, -2, "get_paddingTop");
            LuaDLL.lua_pushstdcallcfunction(L, set_paddingTop);
            LuaDLL.lua_setfield(L, -2, "set_paddingTop");
            LuaDLL.lua_pushstdcallcfunction(L, get_paddingBottom);
            LuaDLL.lua_setfield(L, -2, "get_paddingBottom");
            LuaDLL.lua_pushstdcallcfunction(L, set_paddingBottom);
            LuaDLL.lua_setfield(L, -2, "set_paddingBottom");
            LuaDLL.lua_pushstdcallcfunction(L, get_hasBorder);
            LuaDLL.lua_setfield(L, -2, "get_hasBorder");
            LuaDLL.lua_pushstdcallcfunction(L, get_hasPadding);
            LuaDLL.lua_setfield(L, -2, "get_hasPadding");
            LuaDLL.lua_pushstdcallcfunction(L, SetRect);
            LuaDLL.lua_setfield(L, -2, "SetRect");
            LuaDLL.lua_pushstdcallcfunction(L, SetPadding);
            LuaDLL.lua_setfield(L, -2, "SetPadding");
            LuaDLL.lua_pushstdcallcfunction(L, SetBorder);
            LuaDLL.lua_setfield(L, -2, "SetBorder");
            LuaDLL.lua_pushstdcallcfunction(L, CopyFrom);
            LuaDLL.lua_setfield(L, -2, "CopyFrom");
            LuaDLL.lua_pushstdcallcfunction(L, CopyBorderFrom);
            LuaDLL.lua_setfield(L, -2, "CopyBorderFrom");
            LuaDLL.lua_pushstdcallcfunction(L, UISpriteData);
            LuaDLL.lua_setfield(L, -2, "UISpriteData");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUISpriteData");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUISpriteData");
            LuaDLL.lua_pop(L, 1);
        }

        static public void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUISpriteData");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UISpriteData");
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
            LuaDLL.lua_setglobal(L, "UISpriteData");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
