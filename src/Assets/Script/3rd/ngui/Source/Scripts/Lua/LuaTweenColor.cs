/*
 * Lets Lua scripts read and write the color, value, from and to fields of a TweenColor as wrapped
 * Color values, start one with Begin and reset its ends from the current value. Each instance
 * callback resolves its target from stack slot 1 and raises a Lua error when that is not a
 * TweenColor. Register publishes the callbacks as the method table mtTweenColor plus a proxy
 * mtpTweenColor whose __index points at it. SetMtLink, called after Register, links mtTweenColor
 * under mtpUITweener and exposes the global TweenColor table built by createcstable.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface {
	public class LuaTweenColor {
		/// <summary>
		/// Holds the same dictionary instance as LuaStatic.objs, which get_isnil searches by
		/// userdata address.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;
		
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_color(IntPtr L) {
			
			// A nil slot or an object of another type both give null through the as cast and end
			// in lua_error rather than a cast exception.
			TweenColor obj = Funcs.GetObj(L,1) as TweenColor;
			if (obj == null)	{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L); 
				return 1;
			}
			// Color is a struct and cannot be null, so the getters push it directly, tagged Color.
			LuaStatic.addGameObject2Lua(L,obj.color, "Color");//add object
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_color(IntPtr L) {
			
			TweenColor obj = Funcs.GetObj(L,1) as TweenColor;
			if (obj == null)	{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L); 
				return 1;
			}
			// A nil second argument resets the field to new Color(), with all four channels 0. Any
			// other value must be a Color or the explicit cast throws.
			if (!LuaDLL.lua_isnil(L,2))
			{
				obj.color = (UnityEngine.Color)Funcs.GetObj(L,2);
			}else{
				obj.color = new UnityEngine.Color();
			}

			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_value(IntPtr L) {
			
			TweenColor obj = Funcs.GetObj(L,1) as TweenColor;
			if (obj == null)	{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L); 
				return 1;
			}
			LuaStatic.addGameObject2Lua(L,obj.value, "Color");//add object
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_value(IntPtr L) {
			
			TweenColor obj = Funcs.GetObj(L,1) as TweenColor;
			if (obj == null)	{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L); 
				return 1;
			}
			// Same nil handling as set_color, applied to value.
			if (!LuaDLL.lua_isnil(L,2))
			{
				obj.value = (UnityEngine.Color)Funcs.GetObj(L,2);
			}else{
				obj.value = new UnityEngine.Color();
			}

			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_from(IntPtr L) {
			
			TweenColor obj = Funcs.GetObj(L,1) as TweenColor;
			if (obj == null)	{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L); 
				return 1;
			}
			LuaStatic.addGameObject2Lua(L,obj.from, "Color");//add object
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_from(IntPtr L) {
			
			TweenColor obj = Funcs.GetObj(L,1) as TweenColor;
			if (obj == null)	{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L); 
				return 1;
			}
			// Same nil handling as set_color, applied to from.
			if (!LuaDLL.lua_isnil(L,2))
			{
				obj.from = (UnityEngine.Color)Funcs.GetObj(L,2);
			}else{
				obj.from = new UnityEngine.Color();
			}

			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_to(IntPtr L) {
			
			TweenColor obj = Funcs.GetObj(L,1) as TweenColor;
			if (obj == null)	{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L); 
				return 1;
			}
			LuaStatic.addGameObject2Lua(L,obj.to, "Color");//add object
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_to(IntPtr L) {
			
			TweenColor obj = Funcs.GetObj(L,1) as TweenColor;
			if (obj == null)	{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L); 
				return 1;
			}
			// Same nil handling as set_color, applied to to.
			if (!LuaDLL.lua_isnil(L,2))
			{
				obj.to = (UnityEngine.Color)Funcs.GetObj(L,2);
			}else{
				obj.to = new UnityEngine.Color();
			}

			return 0;
		}



		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int Begin(IntPtr L) {

			UnityEngine.GameObject arg0 = null;
			if (!LuaDLL.lua_isnil(L,1))
			{
				// A nil first argument gives TweenColor.Begin a null GameObject; a non-nil value
				// that is not a GameObject makes this cast throw.
				arg0 = (UnityEngine.GameObject)Funcs.GetObj(L,1);
			}else{
				arg0 = null;
			}
			float arg1 = (float)0;
			// A missing or non-numeric second argument reads as 0.
			arg1=(float)LuaDLL.lua_tonumber(L,2);
			UnityEngine.Color arg2 = new UnityEngine.Color();
			// The third argument is passed as Begin's Color. A nil there becomes a zero Color, so
			// Begin(go, 1, nil) passes r = g = b = a = 0.
			if (!LuaDLL.lua_isnil(L,3))
			{
				arg2 = (UnityEngine.Color)Funcs.GetObj(L,3);
			}else{
				arg2 = new UnityEngine.Color();
			}
			TweenColor obj = TweenColor.Begin(arg0,(float)arg1,arg2);
			// The wrapper's type name defaults to the result's class name and can be overridden by
			// a fourth argument. lua_isstring also accepts numbers, which are then used in string
			// form.
			string typename =  obj!=null ? obj.GetType().Name : string.Empty;
			if (LuaDLL.lua_isstring(L,4))
			{
				typename = LuaDLL.lua_tostring(L,4);
			}
			if (obj == null) {
				LuaStatic.addGameObject2Lua(L,null);
			} else {
				LuaStatic.addGameObject2Lua(L, obj, typename);
			}
			return 1;
		}




		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int SetStartToCurrentValue(IntPtr L) {
			
			TweenColor obj = Funcs.GetObj(L,1) as TweenColor;
			if (obj == null)	{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L); 
				return 1;
			}

			// Works on the tween in place and pushes nothing.
			obj.SetStartToCurrentValue();

			return 0;
		}



		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int SetEndToCurrentValue(IntPtr L) {
			
			TweenColor obj = Funcs.GetObj(L,1) as TweenColor;
			if (obj == null)	{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L); 
				return 1;
			}

			obj.SetEndToCurrentValue();

			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L) {
			
			IntPtr p = LuaDLL.lua_touserdata(L,1);
			TweenColor obj = null;
			object refobj;
			// Pushes true when the address is not in objs or its entry compares equal to null; an
			// entry that is not a TweenColor makes the cast throw.
			if (objs.TryGetValue(p.ToInt64(), out refobj)) {
				obj = (TweenColor)refobj;
				LuaDLL.lua_pushboolean(L,obj == null);
			} else {
				LuaDLL.lua_pushboolean(L,true);
			}
			return 1;
		}

		/// <summary>
		/// Stack-neutral. The callback table is copied to global mtTweenColor. A new table gets
		/// __index set to it and becomes mtpTweenColor. The pop then discards the callback table.
		/// </summary>
		public static void Register(IntPtr L) {

			//创建新的元表。
			LuaDLL.lua_newtable(L);  

			//对__index绑定自定义函数“get_color”
			LuaDLL.lua_pushstdcallcfunction(L,get_color);  
			LuaDLL.lua_setfield(L, -2, "get_color"); 

			//对__index绑定自定义函数“set_color”
			LuaDLL.lua_pushstdcallcfunction(L,set_color);  
			LuaDLL.lua_setfield(L, -2, "set_color"); 


			//对__index绑定自定义函数“get_value”
			LuaDLL.lua_pushstdcallcfunction(L,get_value);  
			LuaDLL.lua_setfield(L, -2, "get_value"); 

			//对__index绑定自定义函数“set_value”
			LuaDLL.lua_pushstdcallcfunction(L,set_value);  
			LuaDLL.lua_setfield(L, -2, "set_value"); 


			//对__index绑定自定义函数“get_from”
			LuaDLL.lua_pushstdcallcfunction(L,get_from);  
			LuaDLL.lua_setfield(L, -2, "get_from"); 

			//对__index绑定自定义函数“set_from”
			LuaDLL.lua_pushstdcallcfunction(L,set_from);  
			LuaDLL.lua_setfield(L, -2, "set_from"); 


			//对__index绑定自定义函数“get_to”
			LuaDLL.lua_pushstdcallcfunction(L,get_to);  
			LuaDLL.lua_setfield(L, -2, "get_to"); 

			//对__index绑定自定义函数“set_to”
			LuaDLL.lua_pushstdcallcfunction(L,set_to);  
			LuaDLL.lua_setfield(L, -2, "set_to"); 



			//对__index绑定自定义函数“Begin”
			LuaDLL.lua_pushstdcallcfunction(L,Begin);  
			LuaDLL.lua_setfield(L, -2, "Begin"); 

			LuaDLL.lua_pushstdcallcfunction(L,SetStartToCurrentValue);  
			LuaDLL.lua_setfield(L, -2, "SetStartToCurrentValue"); 

			LuaDLL.lua_pushstdcallcfunction(L,SetEndToCurrentValue);  
			LuaDLL.lua_setfield(L, -2, "SetEndToCurrentValue"); 


			//对__index绑定自定义函数“get_isnil，可以用于判断对象是否为空”
			LuaDLL.lua_pushstdcallcfunction(L,get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");

			LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.removeGameObjectFrameCache);
			// unbind is the shared LuaStatic.removeGameObjectFrameCache rather than a TweenColor
			// callback.
			LuaDLL.lua_setfield(L, -2, "unbind");
			// 将mtTweenColor设置成新元表的名称
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtTweenColor");

			//创建名称为mtpTweenColor的map，其__index指向mtTweenColor。
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L,-2, "__index");   
			LuaDLL.lua_setglobal(L, "mtpTweenColor");
			LuaDLL.lua_pop(L,1);
		}
		/// <summary>
		/// Requires Register first, since it reads mtTweenColor. The table holding name and __gc
		/// gets the empty table as its metatable after createcstable runs. It is then published as
		/// TweenColor, and the closing pop removes mtTweenColor.
		/// </summary>
		public static void SetMtLink(IntPtr L) {
			LuaDLL.lua_getglobal(L, "mtTweenColor");
			LuaDLL.lua_getglobal(L, "mtpUITweener");
			// With mtpUITweener nil, this clears the metatable and TweenColor loses the UITweener
			// bindings, so UITweener must be registered earlier.
			LuaDLL.lua_setmetatable(L,-2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L,"TweenColor");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);               /* create a new table */

			LuaDLL.lua_getglobal(L,"createcstable");//获取函数
			// Three pushvalue(-4) calls copy, in order, mtTweenColor, the name table and the empty
			// table above the function.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// The function and its three arguments are popped and no results are kept, leaving the
			// three tables on top after a successful call.
			LuaDLL.lua_pcall(L, 3, 0, 0);   /* run the function with 3 arguments and 0 results */

			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L,"TweenColor");
			LuaDLL.lua_pop(L,1);
		}
	}
}
