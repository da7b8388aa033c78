/*
 * Exposes the fields of a BMSymbol to Lua as native callbacks: sequence and spriteName can be read
 * and written, the size, offsets, advance and UV rectangle can only be read, and MarkAsChanged and
 * Validate are forwarded to the symbol. Each callback resolves argument 1 with Funcs.GetObj and
 * raises a Lua error with a traceback when that yields no BMSymbol. Register builds the method
 * table and the globals mtBMSymbol and mtpBMSymbol; SetMtLink must follow it, giving the class a
 * metatable that carries the type name and __gc hook, and publishing that metatable as BMSymbol.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

namespace LuaInterface
{
 	public class LuaBMSymbol
	{
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_sequence(IntPtr L)
		{		
			// as makes a missing object and an object of another type look the same, so both raise
			// the nullobj error.
			BMSymbol obj = Funcs.GetObj(L, 1) as BMSymbol;
			if(obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			//progress
			LuaDLL.lua_pushstring(L, obj.sequence);
			return 1;
		} 
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_sequence(IntPtr L)
		{		
			BMSymbol obj = Funcs.GetObj(L, 1) as BMSymbol;
			if(obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			//progress
			obj.sequence = LuaDLL.lua_tostring(L, 2);
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_spriteName(IntPtr L)
		{		
			BMSymbol obj = Funcs.GetObj(L, 1) as BMSymbol;
			if(obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			//progress
			LuaDLL.lua_pushstring(L, obj.spriteName);
			return 1;
		} 
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_spriteName(IntPtr L)
		{		
			BMSymbol obj = Funcs.GetObj(L, 1) as BMSymbol;
			if(obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			//progress
			obj.spriteName = LuaDLL.lua_tostring(L, 2);
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_length(IntPtr L)
		{		
			BMSymbol obj = Funcs.GetObj(L, 1) as BMSymbol;
			if(obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			//progress
			LuaDLL.lua_pushinteger(L, obj.length);
			return 1;
		} 
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_offsetX(IntPtr L)
		{		
			BMSymbol obj = Funcs.GetObj(L, 1) as BMSymbol;
			if(obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			//progress
			LuaDLL.lua_pushinteger(L, obj.offsetX);
			return 1;
		} 
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_offsetY(IntPtr L)
		{		
			BMSymbol obj = Funcs.GetObj(L, 1) as BMSymbol;
			if(obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			//progress
			LuaDLL.lua_pushinteger(L, obj.offsetY);
			return 1;
		} 
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_width(IntPtr L)
		{		
			BMSymbol obj = Funcs.GetObj(L, 1) as BMSymbol;
			if(obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			//progress
			LuaDLL.lua_pushinteger(L, obj.width);
			return 1;
		} 
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_height(IntPtr L)
		{		
			BMSymbol obj = Funcs.GetObj(L, 1) as BMSymbol;
			if(obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			//progress
			LuaDLL.lua_pushinteger(L, obj.height);
			return 1;
		} 
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_advance(IntPtr L)
		{		
			BMSymbol obj = Funcs.GetObj(L, 1) as BMSymbol;
			if(obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			//progress
			LuaDLL.lua_pushinteger(L, obj.advance);
			return 1;
		} 
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_uvRect(IntPtr L)
		{		
			BMSymbol obj = Funcs.GetObj(L, 1) as BMSymbol;
			if(obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			//progress
			LuaStatic.WriteRectToLua(L, obj.uvRect);
			return 1;
		} 
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int MarkAsChanged(IntPtr L)
		{
			BMSymbol obj = Funcs.GetObj(L, 1) as BMSymbol;
			if(obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			//msg begin
			obj.MarkAsChanged(); 
			//msg end
			return 0;
		}
				
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Validate(IntPtr L)
		{
			BMSymbol obj = Funcs.GetObj(L, 1) as BMSymbol;
			if(obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			//msg begin
			UIAtlas atlas;
			// The atlas argument is optional: nil passes null to Validate, and anything else is
			// resolved through Funcs.GetObj and cast to UIAtlas.
			if(!LuaDLL.lua_isnil(L, 2))
			{
				atlas = (UIAtlas)Funcs.GetObj(L, 2);
			}else
			{
				atlas = null;
			}
			// The boolean from BMSymbol.Validate is pushed as the single result.
			bool retn =  obj.Validate(atlas);
			LuaDLL.lua_pushboolean(L, retn);
			//msg end
			return 1;
		}
		
		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
 			
			LuaDLL.lua_pushstdcallcfunction(L, get_sequence);
			LuaDLL.lua_setfield(L, -2, "get_sequence");
			
			LuaDLL.lua_pushstdcallcfunction(L, set_sequence);
			LuaDLL.lua_setfield(L, -2, "set_sequence");
			
			LuaDLL.lua_pushstdcallcfunction(L, get_spriteName);
			LuaDLL.lua_setfield(L, -2, "get_spriteName");
			
			LuaDLL.lua_pushstdcallcfunction(L, set_spriteName);
			LuaDLL.lua_setfield(L, -2, "set_spriteName");
			
			LuaDLL.lua_pushstdcallcfunction(L, get_length);
			LuaDLL.lua_setfield(L, -2, "get_length");
			
			LuaDLL.lua_pushstdcallcfunction(L, get_offsetX);
			LuaDLL.lua_setfield(L, -2, "get_offsetX");
			
			LuaDLL.lua_pushstdcallcfunction(L, get_offsetY);
			LuaDLL.lua_setfield(L, -2, "get_offsetY");
			
			LuaDLL.lua_pushstdcallcfunction(L, get_width);
			LuaDLL.lua_setfield(L, -2, "get_width");
			
			LuaDLL.lua_pushstdcallcfunction(L, get_height);
			LuaDLL.lua_setfield(L, -2, "get_height");
			
			LuaDLL.lua_pushstdcallcfunction(L, get_advance);
			LuaDLL.lua_setfield(L, -2, "get_advance");
			
			LuaDLL.lua_pushstdcallcfunction(L, get_uvRect);
			LuaDLL.lua_setfield(L, -2, "get_uvRect");
			
			LuaDLL.lua_pushstdcallcfunction(L, MarkAsChanged);
			LuaDLL.lua_setfield(L, -2, "MarkAsChanged");
			
			LuaDLL.lua_pushstdcallcfunction(L, Validate);
			LuaDLL.lua_setfield(L, -2, "Validate");                                                                       
 			
			// unbind maps to the shared frame-cache remover, as in the other wrapper tables here.
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");

			// lua_setglobal consumes this copy, so the method table stays on the stack to become
			// the __index of mtpBMSymbol, and the last pop clears it.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtBMSymbol");			
			
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");	        				            
			LuaDLL.lua_setglobal(L, "mtpBMSymbol");
			LuaDLL.lua_pop(L, 1);
		}
		
		public static void SetMtLink(IntPtr L)
		{
			// establish inherite and resue relation
            //move all field to derived class from static dll
            LuaDLL.lua_getglobal(L, "mtBMSymbol"); //class             
            LuaDLL.lua_newtable(L);//mt
            LuaDLL.lua_pushstring(L, "BMSymbol");
            LuaDLL.lua_setfield(L, -2, "name");     
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");  
            LuaDLL.lua_newtable(L);   // create static table

		    // createcstable receives the class, mt and static tables in that order, because each
		    // pushvalue -4 reaches the same relative slot as the stack grows; pcall then pops the
		    // function and its copies.
		    LuaDLL.lua_getglobal(L, "createcstable");
		    LuaDLL.lua_pushvalue(L, -4);
		    LuaDLL.lua_pushvalue(L, -4);
		    LuaDLL.lua_pushvalue(L, -4);
		    LuaDLL.lua_pcall(L, 3, 0, 0);

            // The static table becomes mt's metatable, mt is published as the global BMSymbol, and
            // popping the class table restores the stack.
            LuaDLL.lua_setmetatable(L, -2);                               
            LuaDLL.lua_setglobal(L, "BMSymbol");
            LuaDLL.lua_pop(L, 1);
		}
	}
}
