using System;
using System.Collections.Generic;
using UnityEngine;


namespace LuaInterface
{
    public  class LuaMaterial
    {
		
		
		
        public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int get_color(IntPtr L)
        {
        	Material obj = Funcs.GetObj(L,1) as Material;
        	if (null == obj) {
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error (L);
        		return 1;
        	}
		
            LuaStatic.addGameObject2Lua(L, obj.color,"Color");
            return 1;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int set_color(IntPtr L)
        {
        	Material obj = Funcs.GetObj(L,1) as Material;
        	
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
					LuaDLL.lua_error (L);
					return 1;
			}
		
        	
				if (!LuaDLL.lua_isnil (L, 2)) {
					obj.color = (Color)Funcs.GetObj (L, 2);
				} else {
					obj.color = new Color ();
				}
			
		
            return 0;
        }
        
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int get_mainTexture(IntPtr L)
        {
        	Material obj = Funcs.GetObj(L,1) as Material;
        	if (null == obj) {
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error (L);
        		return 1;
        	}
		
			if (null == obj.mainTexture) {
				LuaStatic.addGameObject2Lua (L, null,string.Empty);
			} else {
	            LuaStatic.addGameObject2Lua(L, obj.mainTexture,"Texture");
			}
            return 1;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int set_mainTexture(IntPtr L)
        {
        	Material obj = Funcs.GetObj(L,1) as Material;
        	
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
					LuaDLL.lua_error (L);
					return 1;
			}
		
        	
				if (!LuaDLL.lua_isnil (L, 2)) {
					obj.mainTexture = (Texture)Funcs.GetObj (L, 2);
				} else {
					obj.mainTexture = null;
				}
			
		
            return 0;
        }
        
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int get_mainTextureOffset(IntPtr L)
        {
        	Material obj = Funcs.GetObj(L,1) as Material;
        	if (null == obj) {
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error (L);
        		return 1;
        	}
		
            LuaStatic.WriteVector2ToLua(L, obj.mainTextureOffset);
            return 1;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int set_mainTextureOffset(IntPtr L)
        {
        	Material obj = Funcs.GetObj(L,1) as Material;
        	
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
					LuaDLL.lua_error (L);
					return 1;
			}
		
        	Vector2 v;v=new Vector2(0,0);
        	v = (Vector2)LuaStatic.ReadVector2FromLua(L,2);
        	obj.mainTextureOffset = v;
			
		
            return 0;
        }
        
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int get_mainTextureScale(IntPtr L)
        {
        	Material obj = Funcs.GetObj(L,1) as Material;
        	if (null == obj) {
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error (L);
        		return 1;
        	}
		
            LuaStatic.WriteVector2ToLua(L, obj.mainTextureScale);
            return 1;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int set_mainTextureScale(IntPtr L)
        {
        	Material obj = Funcs.GetObj(L,1) as Material;
        	
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
					LuaDLL.lua_error (L);
					return 1;
			}
		
        	Vector2 v;v=new Vector2(0,0);
        	v = (Vector2)LuaStatic.ReadVector2FromLua(L,2);
        	obj.mainTextureScale = v;
			
		
            return 0;
        }
        
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int get_passCount(IntPtr L)
        {
        	Material obj = Funcs.GetObj(L,1) as Material;
        	if (null == obj) {
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error (L);
        		return 1;
        	}
		
            LuaDLL.lua_pushinteger(L, obj.passCount);
            return 1;
        }
        
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int get_renderQueue(IntPtr L)
        {
        	Material obj = Funcs.GetObj(L,1) as Material;
        	if (null == obj) {
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error (L);
        		return 1;
        	}
		
            LuaDLL.lua_pushinteger(L, obj.renderQueue);
            return 1;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int set_renderQueue(IntPtr L)
        {
        	Material obj = Funcs.GetObj(L,1) as Material;
        	
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
					LuaDLL.lua_error (L);
					return 1;
			}
		
        	
				obj.renderQueue = (int)LuaDLL.lua_tointeger (L, 2);
			
		
            return 0;
        }
        
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int get_shader(IntPtr L)
        {
        	Material obj = Funcs.GetObj(L,1) as Material;
        	if (null == obj) {
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error (L);
        		return 1;
        	}
		
			if (null == obj.shader) {
				LuaStatic.addGameObject2Lua (L, null,string.Empty);
			} else {
	            LuaStatic.addGameObject2Lua(L, obj.shader,"Shader");
			}
            return 1;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int set_shader(IntPtr L)
        {
        	Material obj = Funcs.GetObj(L,1) as Material;
        	
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
					LuaDLL.lua_error (L);
					return 1;
			}
		
        	
				if (!LuaDLL.lua_isnil (L, 2)) {
					obj.shader = (Shader)Funcs.GetObj (L, 2);
				} else {
					obj.shader = null;
				}
			
		
            return 0;
        }
        
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int get_shaderKeywords(IntPtr L)
        {
        	Material obj = Funcs.GetObj(L,1) as Material;
        	if (null == obj) {
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error (L);
        		return 1;
        	}
		
        	int index = 0;
        	LuaDLL.lua_newtable(L);
			foreach (string val in obj.shaderKeywords) {
				LuaDLL.lua_pushstring (L, val);
				
				index ++;
        		LuaDLL.lua_pushnumber(L, index);
        		LuaDLL.lua_insert (L,-2);
        		LuaDLL.lua_settable (L,-3);
			}
			
      
            return 1;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int set_shaderKeywords(IntPtr L)
        {
        	Material obj = Funcs.GetObj(L,1) as Material;
        	
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
					LuaDLL.lua_error (L);
					return 1;
			}
		
        	List<string> list = new List<string>();
			for (int i=LuaDLL.lua_objlen (L,2), k=0; k<i; k++) {
				string val = null;
				LuaDLL.lua_pushinteger (L,k+1);
				LuaDLL.lua_gettable (L,-2);
				val = LuaDLL.lua_tostring (L,-1);
				LuaDLL.lua_pop (L,1);
				list.Add (val);
			}
			obj.shaderKeywords = list.ToArray();
			
      		
            return 0;
        }
        

        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int CopyPropertiesFromMaterial(IntPtr L)
        {
			Material obj = Funcs.GetObj(L,1) as Material;
			
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
		
			Material arg0;arg0=null;
			if (!LuaDLL.lua_isnil (L, 2)) {
				arg0 = (Material)Funcs.GetObj (L, 2);
			} else {
				arg0 = null;
			}
			obj.CopyPropertiesFromMaterial (arg0);
			
            return 0;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int DisableKeyword(IntPtr L)
        {
			Material obj = Funcs.GetObj(L,1) as Material;
			
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
		
				string arg0;arg0=null;
				arg0 = LuaDLL.lua_tostring (L, 2);
				obj.DisableKeyword (arg0);
			 
            return 0;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int EnableKeyword(IntPtr L)
        {
			Material obj = Funcs.GetObj(L,1) as Material;
			
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
		
				string arg0;arg0=null;
				arg0 = LuaDLL.lua_tostring (L, 2);
				obj.EnableKeyword (arg0);
			 
            return 0;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int GetColor(IntPtr L)

        {
			
			Material obj = Funcs.GetObj(L,1) as Material;
			
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
		
				string arg0;arg0=null;
				arg0 = LuaDLL.lua_tostring (L, 2);
				var ret = obj.GetColor (arg0);
				string className = ret.GetType().Name;
				if(LuaDLL.lua_isstring(L,3)){className = LuaDLL.lua_tostring(L,3);}
				
				LuaStatic.addGameObject2Lua (L, ret,className);
			
            return 1;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int GetFloat(IntPtr L)

        {
			Material obj = Funcs.GetObj(L,1) as Material;
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
		
				string arg0;arg0=null;
				arg0 = LuaDLL.lua_tostring (L, 2);
				var ret = obj.GetFloat (arg0);
				LuaDLL.lua_pushnumber (L, ret);

            return 1;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int GetInt(IntPtr L)

        {
			Material obj = Funcs.GetObj(L,1) as Material;
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
		
				string arg0;arg0=null;
				arg0 = LuaDLL.lua_tostring (L, 2);
				var ret = obj.GetInt (arg0);
				LuaDLL.lua_pushinteger (L, ret);

            return 1;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int GetMatrix(IntPtr L)
        {
			Material obj = Funcs.GetObj(L,1) as Material;
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
		
				string arg0;arg0=null;
				arg0 = LuaDLL.lua_tostring (L, 2);
				var ret = obj.GetMatrix (arg0);
				string className = ret.GetType().Name;
				if(LuaDLL.lua_isstring(L,3)){className = LuaDLL.lua_tostring(L,3);}
				
				LuaStatic.addGameObject2Lua (L, ret,className);
			
            return 1;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int GetTag(IntPtr L)
        {
			Material obj = Funcs.GetObj(L,1) as Material;
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
		
				string arg0;arg0=null;
				arg0 = LuaDLL.lua_tostring (L, 2);
				bool arg1 = false;
				arg1 = LuaDLL.lua_toboolean (L, 3);
				string arg2;arg2=null;
				arg2 = LuaDLL.lua_tostring (L, 4);
				string ret = obj.GetTag (arg0, arg1, arg2);
				LuaDLL.lua_pushstring (L, ret);

            return 1;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int GetTexture(IntPtr L)
        {
			Material obj = Funcs.GetObj(L,1) as Material;
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
		
				string arg0;arg0=null;
				arg0 = LuaDLL.lua_tostring (L, 2);
				var ret = obj.GetTexture (arg0);
				string className = ret!=null?ret.GetType().Name:string.Empty;
				if(LuaDLL.lua_isstring(L,3)){className = LuaDLL.lua_tostring(L,3);}
				
				if (null == ret) {
					LuaStatic.addGameObject2Lua (L, null,string.Empty);
				} else {
					LuaStatic.addGameObject2Lua (L, ret,className);
				}
			
            return 1;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int GetTextureOffset(IntPtr L)
        {
			Material obj = Funcs.GetObj(L,1) as Material;
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
		
				string arg0;arg0=null;
				arg0 = LuaDLL.lua_tostring (L, 2);
				var ret = obj.GetTextureOffset (arg0);
				LuaStatic.WriteVector2ToLua (L, ret);

            return 1;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int GetTextureScale(IntPtr L)
        {
			Material obj = Funcs.GetObj(L,1) as Material;
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
		
				string arg0;arg0=null;
				arg0 = LuaDLL.lua_tostring (L, 2);
				var ret = obj.GetTextureScale (arg0);
				LuaStatic.WriteVector2ToLua (L, ret);

            return 1;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int GetVector(IntPtr L)
        {
			Material obj = Funcs.GetObj(L,1) as Material;
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
		
				string arg0;arg0=null;
				arg0 = LuaDLL.lua_tostring (L, 2);
				var ret = obj.GetVector (arg0);
				LuaStatic.WriteVector4ToLua (L, ret);

            return 1;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int HasProperty(IntPtr L)

        {
			Material obj = Funcs.GetObj(L,1) as Material;
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
		
				string arg0;arg0=null;
				arg0 = LuaDLL.lua_tostring (L, 2);
				var ret = obj.HasProperty (arg0);
				LuaDLL.lua_pushboolean (L, ret);

            return 1;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int Lerp(IntPtr L)
        {
			Material obj = Funcs.GetObj(L,1) as Material;
			
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
		
			Material arg0;arg0=null;
			if (!LuaDLL.lua_isnil (L, 2)) {
				arg0 = (Material)Funcs.GetObj (L, 2);
			} else {
				arg0 = null;
			}
			Material arg1;arg1=null;
			if (!LuaDLL.lua_isnil (L, 3)) {
				arg1 = (Material)Funcs.GetObj (L, 3);
			} else {
				arg1 = null;
			}
			float arg2 =0;
			arg2 = (float)LuaDLL.lua_tonumber (L, 4);
			obj.Lerp (arg0, arg1, (float)arg2);
			 
            return 0;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int SetBuffer(IntPtr L)

        {
			Material obj = Funcs.GetObj(L,1) as Material;
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
		
				string arg0;arg0=null;
				arg0 = LuaDLL.lua_tostring (L, 2);
				ComputeBuffer arg1;arg1=null;
				if (!LuaDLL.lua_isnil (L, 3)) {
					arg1 = (ComputeBuffer)Funcs.GetObj (L, 3);
				} else {
					arg1 = null;
				}
				obj.SetBuffer (arg0, arg1);
			 
            return 0;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int SetColor(IntPtr L)

        {
			Material obj = Funcs.GetObj(L,1) as Material;
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
		
				string arg0;arg0=null;
				arg0 = LuaDLL.lua_tostring (L, 2);
				Color arg1;arg1=new Color();
				if (!LuaDLL.lua_isnil (L, 3)) {
					arg1 = (Color)Funcs.GetObj (L, 3);
				} else {
					Color c;
					c=new Color();
					arg1 = c;
				}
				obj.SetColor (arg0, arg1);
			 
            return 0;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int SetFloat(IntPtr L)
        {
			Material obj = Funcs.GetObj(L,1) as Material;
			
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
		
				string arg0;arg0=null;
				arg0 = LuaDLL.lua_tostring (L, 2);
				float arg1 =0;
				arg1 = (float)LuaDLL.lua_tonumber (L, 3);
				obj.SetFloat (arg0, (float)arg1);
			 
            return 0;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int SetInt(IntPtr L)
        {
			Material obj = Funcs.GetObj(L,1) as Material;
			
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
		
				string arg0;arg0=null;
				arg0 = LuaDLL.lua_tostring (L, 2);
				int arg1 =0;
				arg1 = LuaDLL.lua_tointeger (L, 3);
				obj.SetInt (arg0, (int)arg1);
			 
            return 0;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int SetMatrix(IntPtr L)

        {
			Material obj = Funcs.GetObj(L,1) as Material;
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
		
				string arg0;arg0=null;
				arg0 = LuaDLL.lua_tostring (L, 2);
				Matrix4x4 arg1;arg1=new Matrix4x4();
				if (!LuaDLL.lua_isnil (L, 3)) {
					arg1 = (Matrix4x4)Funcs.GetObj (L, 3);
				} else {
					Matrix4x4 c;
					c=new Matrix4x4();
					arg1 = c;
				}
				obj.SetMatrix (arg0, arg1);
			 
            return 0;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int SetPass(IntPtr L)
        {
			Material obj = Funcs.GetObj(L,1) as Material;
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
		
				int arg0 =0;
				arg0 = LuaDLL.lua_tointeger (L, 2);
				var ret = obj.SetPass (arg0);
				LuaDLL.lua_pushboolean (L, ret);

            return 1;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int SetTexture(IntPtr L)
        {
			Material obj = Funcs.GetObj(L,1) as Material;
			
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
		
				string arg0;arg0=null;
				arg0 = LuaDLL.lua_tostring (L, 2);
				Texture arg1;arg1=null;
				if (!LuaDLL.lua_isnil (L, 3)) {
					arg1 = (Texture)Funcs.GetObj (L, 3);
				} else {
					arg1 = null;
				}
				obj.SetTexture (arg0, arg1);
			 
            return 0;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int SetTextureOffset(IntPtr L)
        {
			Material obj = Funcs.GetObj(L,1) as Material;
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
		
				string arg0;arg0=null;
				arg0 = LuaDLL.lua_tostring (L, 2);
				Vector2 arg1;arg1=new Vector2();
				arg1= (Vector2)LuaStatic.ReadVector2FromLua (L, 3);
				obj.SetTextureOffset (arg0, arg1);
			 
            return 0;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int SetTextureScale(IntPtr L)
        {
			Material obj = Funcs.GetObj(L,1) as Material;
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
		
				string arg0;arg0=null;
				arg0 = LuaDLL.lua_tostring (L, 2);
				Vector2 arg1;arg1=new Vector2();
				arg1= (Vector2)LuaStatic.ReadVector2FromLua (L, 3);
				obj.SetTextureScale (arg0, arg1);
			 
            return 0;
        }
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int SetVector(IntPtr L)
        {
			Material obj = Funcs.GetObj(L,1) as Material;
			
			if (null == obj) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error (L);
				return 1;
			}
		
				string arg0;arg0=null;
				arg0 = LuaDLL.lua_tostring (L, 2);
				Vector4 arg1;arg1=new Vector4();
				arg1= (Vector4)LuaStatic.ReadVector4FromLua (L, 3);
				obj.SetVector (arg0, arg1);
			 
            return 0;
        }
        
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int Material(IntPtr L)
        {
            
            
            
            Shader shader = null;
        	if(!LuaDLL.lua_isnil(L,1)){
				shader = (Shader)Funcs.GetObj(L,1);
			}else
        	{
        		shader = null;
			}
            Material result = new Material(shader);
			
            LuaStatic.addGameObject2Lua(L, result,"Material");
            return 1;
        }
        

        
        
		#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		#endif
        public static int get_isnil(IntPtr L)
        {
            IntPtr p = LuaDLL.lua_touserdata(L, 1);
            
            Material obj = null;
            object fromObj = null;
            if (objs.TryGetValue(p.ToInt64(), out fromObj))
            {
                obj = (Material)fromObj;
                LuaDLL.lua_pushboolean(L, obj == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            
                        LuaDLL.lua_pushstdcallcfunction(L,new lua_CFunction(get_color));
            LuaDLL.lua_setfield(L,-2,"get_color");
                        LuaDLL.lua_pushstdcallcfunction(L,new lua_CFunction(set_color));
            LuaDLL.lua_setfield(L,-2,"set_color");
                        LuaDLL.lua_pushstdcallcfunction(L,new lua_CFunction(get_mainTexture));
            LuaDLL.lua_setfield(L,-2,"get_mainTexture");
                        LuaDLL.lua_pushstdcallcfunction(L,new lua_CFunction(set_mainTexture));
            LuaDLL.lua_setfield(L,-2,"set_mainTexture");
                        LuaDLL.lua_pushstdcallcfunction(L,new lua_CFunction(get_mainTextureOffset));
            LuaDLL.lua_setfield(L,-2,"get_mainTextureOffset");
                        LuaDLL.lua_pushstdcallcfunction(L,new lua_CFunction(set_mainTextureOffset));
            LuaDLL.lua_setfield(L,-2,"set_mainTextureOffset");
                        LuaDLL.lua_pushstdcallcfunction(L,new lua_CFunction(get_mainTextureScale));
            LuaDLL.lua_setfield(L,-2,"get_mainTextureScale");
                        LuaDLL.lua_pushstdcallcfunction(L,new lua_CFunction(set_mainTextureScale));
            LuaDLL.lua_setfield(L,-2,"set_mainTextureScale");
                        LuaDLL.lua_pushstdcallcfunction(L,new lua_CFunction(get_passCount));
            LuaDLL.lua_setfield(L,-2,"get_passCount");
                        LuaDLL.lua_pushstdcallcfunction(L,new lua_CFunction(get_renderQueue));
            LuaDLL.lua_setfield(L,-2,"get_renderQueue");
                        LuaDLL.lua_pushstdcallcfunction(L,new lua_CFunction(set_renderQueue));
            LuaDLL.lua_setfield(L,-2,"set_renderQueue");
                        LuaDLL.lua_pushstdcallcfunction(L,new lua_CFunction(get_shader));
            LuaDLL.lua_setfield(L,-2,"get_shader");
                        LuaDLL.lua_pushstdcallcfunction(L,new lua_CFunction(set_shader));
            LuaDLL.lua_setfield(L,-2,"set_shader");
                        LuaDLL.lua_pushstdcallcfunction(L,new lua_CFunction(get_shaderKeywords));
            LuaDLL.lua_setfield(L,-2,"get_shaderKeywords");
                        LuaDLL.lua_pushstdcallcfunction(L,new lua_CFunction(set_shaderKeywords));
            LuaDLL.lua_setfield(L,-2,"set_shaderKeywords");
            
            			
							LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(CopyPropertiesFromMaterial));
			LuaDLL.lua_setfield(L, -2, "CopyPropertiesFromMaterial");
			
			
							LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(DisableKeyword));
			LuaDLL.lua_setfield(L, -2, "DisableKeyword");
			
			
							LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(EnableKeyword));
			LuaDLL.lua_setfield(L, -2, "EnableKeyword");
			
			
							LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(GetColor));
			LuaDLL.lua_setfield(L, -2, "GetColor");
			
			
							LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(GetFloat));
			LuaDLL.lua_setfield(L, -2, "GetFloat");
			
			
							LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(GetInt));
			LuaDLL.lua_setfield(L, -2, "GetInt");
			
			
							LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(GetMatrix));
			LuaDLL.lua_setfield(L, -2, "GetMatrix");
			
			
							LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(GetTag));
			LuaDLL.lua_setfield(L, -2, "GetTag");
			
			
							LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(GetTexture));
			LuaDLL.lua_setfield(L, -2, "GetTexture");
			
			
							LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(GetTextureOffset));
			LuaDLL.lua_setfield(L, -2, "GetTextureOffset");
			
			
							LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(GetTextureScale));
			LuaDLL.lua_setfield(L, -2, "GetTextureScale");
			
			
							LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(GetVector));
			LuaDLL.lua_setfield(L, -2, "GetVector");
			
			
							LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(HasProperty));
			LuaDLL.lua_setfield(L, -2, "HasProperty");
			
			
							LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Lerp));
			LuaDLL.lua_setfield(L, -2, "Lerp");
			
			
							LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetBuffer));
			LuaDLL.lua_setfield(L, -2, "SetBuffer");
			
			
							LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetColor));
			LuaDLL.lua_setfield(L, -2, "SetColor");
			
			
							LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetFloat));
			LuaDLL.lua_setfield(L, -2, "SetFloat");
			
			
							LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetInt));
			LuaDLL.lua_setfield(L, -2, "SetInt");
			
			
							LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetMatrix));
			LuaDLL.lua_setfield(L, -2, "SetMatrix");
			
			
							LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetPass));
			LuaDLL.lua_setfield(L, -2, "SetPass");
			
			
							LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetTexture));
			LuaDLL.lua_setfield(L, -2, "SetTexture");
			
			
							LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetTextureOffset));
			LuaDLL.lua_setfield(L, -2, "SetTextureOffset");
			
			
							LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetTextureScale));
			LuaDLL.lua_setfield(L, -2, "SetTextureScale");
			
			
							LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetVector));
			LuaDLL.lua_setfield(L, -2, "SetVector");
			

            
            

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Material));
			LuaDLL.lua_setfield(L, -2, "Material");
			
			
			
			
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");

            LuaDLL.lua_pushvalue(L,-1);
            LuaDLL.lua_setglobal(L, "mtMaterial");

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L,-2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpMaterial");

            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L,"mtMaterial");
            
            LuaDLL.lua_getglobal(L,"mtpObject");	
			LuaDLL.lua_setmetatable (L, -2);
			
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "Material");
			LuaDLL.lua_setfield (L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L,new lua_CFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield (L, -2, "__gc");
        	
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal (L, "createcstable");
			LuaDLL.lua_pushvalue (L,-4);
			LuaDLL.lua_pushvalue (L,-4);
			LuaDLL.lua_pushvalue (L,-4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable (L, -2);

            LuaDLL.lua_setglobal (L,"Material");
            
            LuaDLL.lua_pop(L, 1);
        }

    }
}
