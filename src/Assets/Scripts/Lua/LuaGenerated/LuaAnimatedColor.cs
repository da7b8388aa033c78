/*
 * Exposes the color property of AnimatedColor to Lua as get_color and set_color, plus get_isnil
 * and an unbind entry. Colors are wrapped as objects tagged "Color" rather than as Lua tables.
 * Register must run before SetMtLink, which reads mtAnimatedColor and links it to
 * mtpMonoBehaviour.
 */
namespace LuaInterface
{
	using System;
    using System.Collections.Generic;
	using UnityEngine;
	using LuaInterface;
	
	public class LuaAnimatedColor
	{		
        /// <summary>
        /// Same dictionary instance as LuaStatic.objs, so lookups see objects registered by any
        /// wrapper.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_color(IntPtr L)
		{
			AnimatedColor o = Funcs.GetObj(L, 1) as AnimatedColor;
			if(o == null) {LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L); return 1;}			
			// UnityEngine.Color is a struct, so the pushed value is a boxed copy. Changing it in
			// Lua does not affect the component until it is passed back through set_color.
			LuaStatic.addGameObject2Lua(L, o.color, "Color");
			
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_color(IntPtr L)
		{
			AnimatedColor o = Funcs.GetObj(L, 1) as AnimatedColor;
			if(o == null) {LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L); return 1;}			
            // Nil resets the color to default(Color), which is all four components at 0. A
            // non-Color object fails the unboxing cast with InvalidCastException.
            if(!LuaDLL.lua_isnil(L, 2)) {
				o.color = (Color)Funcs.GetObj(L, 2);
			} else {
                o.color = new Color();
			}
			
			return 0;
		}
		
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr p = LuaDLL.lua_touserdata(L, 1);
            AnimatedColor obj = null;
            object found = null;
            // An address missing from objs reports true. A found entry is compared with null
            // through the declared type AnimatedColor.
            if (objs.TryGetValue(p.ToInt64(), out found)) {
                obj = (AnimatedColor)found;
                LuaDLL.lua_pushboolean(L, (obj == null));
            } else {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }
		
		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_color);
			LuaDLL.lua_setfield(L, -2, "get_color");
			LuaDLL.lua_pushstdcallcfunction(L, set_color);
			LuaDLL.lua_setfield(L, -2, "set_color");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
			// The duplicate goes to the global mtAnimatedColor. The original becomes the __index
			// of mtpAnimatedColor and is popped last.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtAnimatedColor");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpAnimatedColor");
			LuaDLL.lua_pop(L, 1);
		}
		
		public static void SetMtLink(IntPtr L)
		{
            LuaDLL.lua_getglobal(L, "mtAnimatedColor");
            // The class table named "AnimatedColor" gets GameObjectGC as __gc and, after
            // createcstable runs with all three tables, receives the new table as its metatable
            // before becoming the global AnimatedColor.
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "AnimatedColor");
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
            LuaDLL.lua_setglobal(L, "AnimatedColor");
            LuaDLL.lua_pop(L, 1);
		}
	}
}
