/*
 * Exposes members of an atlas object to Lua as C callbacks, covering texture, pixelSize,
 * spriteMaterial, spriteList, premultipliedAlpha, replacement and alone. It also wraps the methods
 * MarkAsChanged, GetSprite, SortAlphabetically, the static CheckIfRelated and SetExternalMaterial.
 * Instance callbacks resolve the object from stack slot 1 and raise a Lua error when it cannot be
 * resolved. Register builds the method table mtUIAtlas and its __index wrapper mtpUIAtlas.
 * SetMtLink, run after Register and after mtpMonoBehaviour exists, makes mtpMonoBehaviour the
 * metatable of mtUIAtlas and creates the global UIAtlas table. spriteList is converted between a
 * C# list and a 1-based Lua array in both directions.
 */
using System;

namespace LuaInterface
{
	public class LuaUIAtlas
	{
		public LuaUIAtlas()
		{
		}

		/// <summary>
		/// This is the shared LuaStatic.objs map, keyed by userdata address, and it is read only by
		/// get_isnil.
		/// </summary>
		public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;

		//"texture", get_texture, null
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_texture(IntPtr L)
		{
			// Only getters are registered for texture and premultipliedAlpha, so Lua cannot assign
			// either of them.
			UIAtlas o = Funcs.GetObj(L,1) as UIAtlas;
			if(o == null)
			{
				// A missing self, or a self of another type, is turned into a Lua error; the
				// following return only satisfies the compiler.
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// A null texture is passed to the binder with an empty type name instead of "Texture".
			if(o.texture == null)
			{
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			}
			else
			{
			LuaStatic.addGameObject2Lua(L,o.texture,"Texture");
			}
			return 1;
		}
		//"pixelSize", get_pixelSize, set_pixelSize
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_pixelSize(IntPtr L)
		{
			float v;
			UIAtlas o = Funcs.GetObj(L,1) as UIAtlas;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			v = o.pixelSize;
			// The float is widened to a Lua number. set_pixelSize narrows it back, so precision
			// beyond float is lost.
			LuaDLL.lua_pushnumber(L,v);
			return 1;
		}
		//"pixelSize", get_pixelSize, set_pixelSize
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_pixelSize(IntPtr L)
		{
			UIAtlas o = Funcs.GetObj(L,1) as UIAtlas;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
				 float v;
				// Standard lua_tonumber semantics apply: a value that cannot be converted to a
				// number reads as 0.
				v = (float)LuaDLL.lua_tonumber(L,2);
			o.pixelSize = v;
			return 0;
		}
		//"spriteMaterial", get_spriteMaterial, set_spriteMaterial
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_spriteMaterial(IntPtr L)
		{
			UIAtlas o = Funcs.GetObj(L,1) as UIAtlas;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if(o.spriteMaterial == null)
			{
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			}
			else
			{
			LuaStatic.addGameObject2Lua(L,o.spriteMaterial,"Material");
			}
			return 1;
		}
		//"spriteMaterial", get_spriteMaterial, set_spriteMaterial
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_spriteMaterial(IntPtr L)
		{
			UIAtlas o = Funcs.GetObj(L,1) as UIAtlas;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Passing nil clears the material. Any other value is direct-cast, so a non-Material
			// object throws instead of being stored.
			if(!LuaDLL.lua_isnil(L,2))
			{
					o.spriteMaterial = (UnityEngine.Material)Funcs.GetObj(L,2);
			}
			else
			{
					o.spriteMaterial = null;
			}
			return 0;
		}
		//"spriteList", get_spriteList, set_spriteList
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_spriteList(IntPtr L)
		{
			UIAtlas o = Funcs.GetObj(L,1) as UIAtlas;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
				 // The result table is built on top of the stack and counts from 1. For each
				 // element the value is pushed first, then the key. lua_insert moves the key below
				 // the value, and settable writes table[key] = value and pops both. Two sprites
				 // therefore produce {[1]=a, [2]=b}.
				 int _iterlen_index=0;
				 LuaDLL.lua_newtable(L);
				foreach(UISpriteData _iterVar in o.spriteList)
				{
					if(_iterVar==null)
					{
					// A null entry still takes an index, so later entries keep their positions.
					LuaStatic.addGameObject2Lua(L,null,string.Empty);
					}
					else
					{
					LuaStatic.addGameObject2Lua(L,_iterVar,"UISpriteData");
					}
					_iterlen_index++;
					LuaDLL.lua_pushnumber(L,_iterlen_index);
					LuaDLL.lua_insert(L,-2);
					LuaDLL.lua_settable(L,-3);
			}
			return 1;
		}
		//"spriteList", get_spriteList, set_spriteList
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_spriteList(IntPtr L)
		{
			UIAtlas o = Funcs.GetObj(L,1) as UIAtlas;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
				 // lua_objlen gives the array length of the table at slot 2, for example 3 for
				 // {a,b,c}. The list is always replaced by a new one, never appended to.
				 int _iterlen_count = LuaDLL.lua_objlen(L,2);
				 o.spriteList = new System.Collections.Generic.List<UISpriteData>();
				for(int _iterlen_index=0;_iterlen_index<_iterlen_count;_iterlen_index++)
				{
					 UISpriteData _iterVar = null;
					// Lookups index -2 after the key is pushed, so the table must be the top stack
					// value when the loop starts, meaning exactly two arguments. Keys run from 1
					// to count.
					LuaDLL.lua_pushinteger(L,_iterlen_index+1);
					LuaDLL.lua_gettable(L,-2);
					if(!LuaDLL.lua_isnil(L,-1))
					{
					_iterVar = (UISpriteData)Funcs.GetObj(L,-1);
					}
					else
					{
					_iterVar = null;
					}
					// Popping each fetched value keeps the table at -2 for the next lookup.
					LuaDLL.lua_pop(L,1);
					o.spriteList.Add(_iterVar);
			}
			return 0;
		}
		//"premultipliedAlpha", get_premultipliedAlpha, null
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_premultipliedAlpha(IntPtr L)
		{
			UIAtlas o = Funcs.GetObj(L,1) as UIAtlas;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L,o.premultipliedAlpha);
			return 1;
		}
		//"replacement", get_replacement, set_replacement
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_replacement(IntPtr L)
		{
			UIAtlas o = Funcs.GetObj(L,1) as UIAtlas;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if(o.replacement == null)
			{
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			}
			else
			{
			LuaStatic.addGameObject2Lua(L,o.replacement,"UIAtlas");
			}
			return 1;
		}
		//"replacement", get_replacement, set_replacement
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_replacement(IntPtr L)
		{
			UIAtlas o = Funcs.GetObj(L,1) as UIAtlas;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if(!LuaDLL.lua_isnil(L,2))
			{
					o.replacement = (UIAtlas)Funcs.GetObj(L,2);
			}
			else
			{
					o.replacement = null;
			}
			return 0;
		}
		//"alone", get_alone, set_alone
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_alone(IntPtr L)
		{
			UIAtlas o = Funcs.GetObj(L,1) as UIAtlas;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L,o.alone);
			return 1;
		}
		//"alone", get_alone, set_alone
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_alone(IntPtr L)
		{
			UIAtlas o = Funcs.GetObj(L,1) as UIAtlas;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
				 bool v;
				v = LuaDLL.lua_toboolean(L,2);
			o.alone = v;
			return 0;
		}
		//"MarkAsChanged", MarkAsChanged, null
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int MarkAsChanged(IntPtr L)
		{
			UIAtlas o = Funcs.GetObj(L,1) as UIAtlas;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			o.MarkAsChanged();
			return 0;
		}
		//"GetSprite", GetSprite, null
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int GetSprite(IntPtr L)
		{
			UISpriteData v;
			UIAtlas o = Funcs.GetObj(L,1) as UIAtlas;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
				 string spriteName;
				// spriteName comes from slot 2. The result is wrapped using its runtime type name
				// unless slot 3 supplies another one.
				spriteName = LuaDLL.lua_tostring(L,2);
			v = o.GetSprite(spriteName);
			string left_tname0;
			left_tname0 = v==null?string.Empty:v.GetType().Name;
			// lua_isstring is also true for numbers, so a numeric third argument is converted to a
			// string and used as the type name.
			if(LuaDLL.lua_isstring(L,3))
			{
			left_tname0 = LuaDLL.lua_tostring(L,3);
			}
			if(v==null)
			{
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			}
			else
			{
			LuaStatic.addGameObject2Lua(L,v,left_tname0);
			}
			return 1;
		}
		//"SortAlphabetically", SortAlphabetically, null
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int SortAlphabetically(IntPtr L)
		{
			UIAtlas o = Funcs.GetObj(L,1) as UIAtlas;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			o.SortAlphabetically();
			return 0;
		}
		//"CheckIfRelated", CheckIfRelated, null
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int CheckIfRelated(IntPtr L)
		{
			 // CheckIfRelated is static and takes no self. Either argument may be nil and is
			 // passed as null.
			 UIAtlas a;
			if(!LuaDLL.lua_isnil(L,1))
			{
					a = (UIAtlas)Funcs.GetObj(L,1);
			}
			else
			{
					a = null;
			}
			 UIAtlas b;
			if(!LuaDLL.lua_isnil(L,2))
			{
					b = (UIAtlas)Funcs.GetObj(L,2);
			}
			else
			{
					b = null;
			}
			bool ret = UIAtlas.CheckIfRelated(a,b);			
			LuaDLL.lua_pushboolean(L,ret);
			return 1;
		}
		//"SetExternalMaterial", SetExternalMaterial, null
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int SetExternalMaterial(IntPtr L)
		{
			UIAtlas o = Funcs.GetObj(L,1) as UIAtlas;
			if(o == null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			 // A nil argument passes null to SetExternalMaterial. Any other value must be a
			 // Material or the cast throws.
			 UnityEngine.Material external;
			if(!LuaDLL.lua_isnil(L,2))
			{
					external = (UnityEngine.Material)Funcs.GetObj(L,2);
			}
			else
			{
					external = null;
			}
			o.SetExternalMaterial(external);
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			UIAtlas o = null;
			
			object tempobj;
			// The result is true when the userdata address is not in objs, or when the stored
			// reference compares equal to null.
			if (objs.TryGetValue(ptr.ToInt64(), out tempobj))
			{
				o = (UIAtlas)tempobj;
				LuaDLL.lua_pushboolean(L, o == null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
			
			return 1;
		}

		/// <summary>
		/// This uses the same stack pattern as the other Register methods. Method table T is copied
		/// into mtUIAtlas, a wrapper table with __index = T is stored as mtpUIAtlas, and T is
		/// popped so the stack is left unchanged.
		/// </summary>
		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			
			LuaDLL.lua_pushstdcallcfunction(L,get_texture);
			LuaDLL.lua_setfield(L,-2,"get_texture");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_pixelSize);
			LuaDLL.lua_setfield(L,-2,"get_pixelSize");
			
			LuaDLL.lua_pushstdcallcfunction(L,set_pixelSize);
			LuaDLL.lua_setfield(L,-2,"set_pixelSize");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_spriteMaterial);
			LuaDLL.lua_setfield(L,-2,"get_spriteMaterial");
			
			LuaDLL.lua_pushstdcallcfunction(L,set_spriteMaterial);
			LuaDLL.lua_setfield(L,-2,"set_spriteMaterial");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_spriteList);
			LuaDLL.lua_setfield(L,-2,"get_spriteList");
			
			LuaDLL.lua_pushstdcallcfunction(L,set_spriteList);
			LuaDLL.lua_setfield(L,-2,"set_spriteList");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_premultipliedAlpha);
			LuaDLL.lua_setfield(L,-2,"get_premultipliedAlpha");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_replacement);
			LuaDLL.lua_setfield(L,-2,"get_replacement");
			
			LuaDLL.lua_pushstdcallcfunction(L,set_replacement);
			LuaDLL.lua_setfield(L,-2,"set_replacement");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_alone);
			LuaDLL.lua_setfield(L,-2,"get_alone");
			
			LuaDLL.lua_pushstdcallcfunction(L,set_alone);
			LuaDLL.lua_setfield(L,-2,"set_alone");
			
			LuaDLL.lua_pushstdcallcfunction(L,MarkAsChanged);
			LuaDLL.lua_setfield(L,-2,"MarkAsChanged");
			
			LuaDLL.lua_pushstdcallcfunction(L,GetSprite);
			LuaDLL.lua_setfield(L,-2,"GetSprite");
			
			LuaDLL.lua_pushstdcallcfunction(L,SortAlphabetically);
			LuaDLL.lua_setfield(L,-2,"SortAlphabetically");
			
			LuaDLL.lua_pushstdcallcfunction(L,CheckIfRelated);
			LuaDLL.lua_setfield(L,-2,"CheckIfRelated");
			
			LuaDLL.lua_pushstdcallcfunction(L,SetExternalMaterial);
			LuaDLL.lua_setfield(L,-2,"SetExternalMaterial");
			
		LuaDLL.lua_pushstdcallcfunction(L,get_isnil);
		LuaDLL.lua_setfield(L,-2,"get_isnil");
			
			// unbind is the shared LuaStatic.removeGameObjectFrameCache callback.
			LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L,-2,"unbind");
			LuaDLL.lua_pushvalue(L,-1);
			LuaDLL.lua_setglobal(L,"mtUIAtlas");
			
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L,-2);
			LuaDLL.lua_setfield(L,-2,"__index");
			
			LuaDLL.lua_setglobal(L,"mtpUIAtlas");
			LuaDLL.lua_pop(L,1);
		}

		public static void SetMtLink(IntPtr L)
		{
			
			LuaDLL.lua_getglobal(L,"mtUIAtlas");
			LuaDLL.lua_getglobal(L,"mtpMonoBehaviour");
			// This sets mtpMonoBehaviour as the metatable of mtUIAtlas, so that global must
			// already be set when this method runs.
			LuaDLL.lua_setmetatable(L,-2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L,"UIAtlas");
			LuaDLL.lua_setfield(L,-2,"name");
			LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L,-2,"__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L,"createcstable");
			// These copy T, M and G, where M holds the name and the __gc hook and G is the new
			// table. They are passed in that order to createcstable under pcall, and no results
			// are kept.
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pcall(L,3,0,0);
			// This pops G and sets it as the metatable of M, then M becomes the global UIAtlas and
			// the last pop removes T.
			LuaDLL.lua_setmetatable(L,-2);
			LuaDLL.lua_setglobal(L,"UIAtlas");
			LuaDLL.lua_pop(L,1);
		}
	}
}
