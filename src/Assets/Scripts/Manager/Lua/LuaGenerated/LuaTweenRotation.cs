namespace LuaInterface
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class LuaTweenRotation
	{
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

#if (UNITY_EDITOR || UNITY_ANDROID || UNITY_IPHONE) && ENABLE_TOLUA
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
#endif
		public static int get_cachedTransform(IntPtr L)
		{
			TweenRotation self = Funcs.GetObj(L, 1) as TweenRotation;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (null == self.cachedTransform)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, self.cachedTransform, "Transform");
			}
			return 1;
		}

#if (UNITY_EDITOR || UNITY_ANDROID || UNITY_IPHONE) && ENABLE_TOLUA
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
#endif
		public static int set_cachedTransform(IntPtr L)
		{
			TweenRotation self = Funcs.GetObj(L, 1) as TweenRotation;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (LuaDLL.lua_isnil(L, 2) == false)
			{
				self.cachedTransform = (Transform)Funcs.GetObj(L, 2);
			}
			else
			{
				self.cachedTransform = null;
			}
			return 0;
		}

#if (UNITY_EDITOR || UNITY_ANDROID || UNITY_IPHONE) && ENABLE_TOLUA
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
#endif
		public static int get_rotation(IntPtr L)
		{
			TweenRotation self = Funcs.GetObj(L, 1) as TweenRotation;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.addGameObject2Lua(L, self.rotation, "Quaternion");
			return 1;
		}

#if (UNITY_EDITOR || UNITY_ANDROID || UNITY_IPHONE) && ENABLE_TOLUA
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
#endif
		public static int set_rotation(IntPtr L)
		{
			TweenRotation self = Funcs.GetObj(L, 1) as TweenRotation;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (LuaDLL.lua_isnil(L, 2) == false)
			{
				self.rotation = (Quaternion)Funcs.GetObj(L, 2);
			}
			else
			{
				self.rotation = new Quaternion();
			}
			return 0;
		}

#if (UNITY_EDITOR || UNITY_ANDROID || UNITY_IPHONE) && ENABLE_TOLUA
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
#endif
		public static int get_value(IntPtr L)
		{
			TweenRotation self = Funcs.GetObj(L, 1) as TweenRotation;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.addGameObject2Lua(L, self.value, "Quaternion");
			return 1;
		}

#if (UNITY_EDITOR || UNITY_ANDROID || UNITY_IPHONE) && ENABLE_TOLUA
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
#endif
		public static int set_value(IntPtr L)
		{
			TweenRotation self = Funcs.GetObj(L, 1) as TweenRotation;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (LuaDLL.lua_isnil(L, 2) == false)
			{
				self.value = (Quaternion)Funcs.GetObj(L, 2);
			}
			else
			{
				self.value = new Quaternion();
			}
			return 0;
		}

#if (UNITY_EDITOR || UNITY_ANDROID || UNITY_IPHONE) && ENABLE_TOLUA
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
#endif
		public static int get_from(IntPtr L)
		{
			TweenRotation self = Funcs.GetObj(L, 1) as TweenRotation;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.WriteVector3ToLua(L, self.@from);
			return 1;
		}

#if (UNITY_EDITOR || UNITY_ANDROID || UNITY_IPHONE) && ENABLE_TOLUA
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
#endif
		public static int set_from(IntPtr L)
		{
			TweenRotation self = Funcs.GetObj(L, 1) as TweenRotation;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			Vector3 tmp = default(Vector3);
			tmp = LuaStatic.ReadVector3FromLua(L, 2);
			self.from = (Vector3)tmp;
			return 0;
		}

#if (UNITY_EDITOR || UNITY_ANDROID || UNITY_IPHONE) && ENABLE_TOLUA
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
#endif
		public static int get_to(IntPtr L)
		{
			TweenRotation self = Funcs.GetObj(L, 1) as TweenRotation;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.WriteVector3ToLua(L, self.to);
			return 1;
		}

#if (UNITY_EDITOR || UNITY_ANDROID || UNITY_IPHONE) && ENABLE_TOLUA
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
#endif
		public static int set_to(IntPtr L)
		{
			TweenRotation self = Funcs.GetObj(L, 1) as TweenRotation;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			Vector3 tmp = default(Vector3);
			tmp = LuaStatic.ReadVector3FromLua(L, 2);
			self.to = (Vector3)tmp;
			return 0;
		}

#if (UNITY_EDITOR || UNITY_ANDROID || UNITY_IPHONE) && ENABLE_TOLUA
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
#endif
		public static int Begin(IntPtr L)
		{
			GameObject objgo = null;
			if (LuaDLL.lua_isnil(L, 1))
			{
				objgo = null;
			}
			else
			{
				objgo = (GameObject)Funcs.GetObj(L, 1);
			}
			float objduration = 0f;
			objduration = (float)LuaDLL.lua_tonumber(L, 2);
			Quaternion objrot = default(Quaternion);
			if (LuaDLL.lua_isnil(L, 3) == false)
			{
				objrot = (Quaternion)Funcs.GetObj(L, 3);
			}
			else
			{
				Quaternion arg2 = default(Quaternion);
				objrot = arg2;
			}
			TweenRotation obj2Result = TweenRotation.Begin(objgo, (float)objduration, (Quaternion)objrot);
			string ns = (null != obj2Result) ? obj2Result.GetType().Name : string.Empty;
			if (LuaDLL.lua_isstring(L, 4))
			{
				ns = LuaDLL.lua_tostring(L, 4);
			}
			if (null == obj2Result)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, obj2Result, ns);
			}
			return 1;
		}

#if (UNITY_EDITOR || UNITY_ANDROID || UNITY_IPHONE) && ENABLE_TOLUA
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
#endif
		public static int SetStartToCurrentValue(IntPtr L)
		{
			TweenRotation self = Funcs.GetObj(L, 1) as TweenRotation;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			self.SetStartToCurrentValue();
			return 0;
		}

#if (UNITY_EDITOR || UNITY_ANDROID || UNITY_IPHONE) && ENABLE_TOLUA
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
#endif
		public static int SetEndToCurrentValue(IntPtr L)
		{
			TweenRotation self = Funcs.GetObj(L, 1) as TweenRotation;
			if (self == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			self.SetEndToCurrentValue();
			return 0;
		}

#if (UNITY_EDITOR || UNITY_ANDROID || UNITY_IPHONE) && ENABLE_TOLUA
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
#endif
		public static int get_isnil(IntPtr L)
		{
			IntPtr p = LuaDLL.lua_touserdata(L, 1); // first param	
			TweenRotation obj = null;
			object objfound = null;
			if (objs.TryGetValue(p.ToInt64(), out objfound))
			{
				obj = (TweenRotation)objfound;
				LuaDLL.lua_pushboolean(L, null == obj);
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
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenRotation.get_cachedTransform));
			LuaDLL.lua_setfield(L, -2, "get_cachedTransform");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenRotation.set_cachedTransform));
			LuaDLL.lua_setfield(L, -2, "set_cachedTransform");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenRotation.get_rotation));
			LuaDLL.lua_setfield(L, -2, "get_rotation");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenRotation.set_rotation));
			LuaDLL.lua_setfield(L, -2, "set_rotation");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenRotation.get_value));
			LuaDLL.lua_setfield(L, -2, "get_value");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenRotation.set_value));
			LuaDLL.lua_setfield(L, -2, "set_value");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenRotation.get_from));
			LuaDLL.lua_setfield(L, -2, "get_from");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenRotation.set_from));
			LuaDLL.lua_setfield(L, -2, "set_from");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenRotation.get_to));
			LuaDLL.lua_setfield(L, -2, "get_to");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenRotation.set_to));
			LuaDLL.lua_setfield(L, -2, "set_to");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenRotation.Begin));
			LuaDLL.lua_setfield(L, -2, "Begin");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenRotation.SetStartToCurrentValue));
			LuaDLL.lua_setfield(L, -2, "SetStartToCurrentValue");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenRotation.SetEndToCurrentValue));
			LuaDLL.lua_setfield(L, -2, "SetEndToCurrentValue");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaTweenRotation.get_isnil));
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtTweenRotation");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpTweenRotation");
			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtTweenRotation");
			LuaDLL.lua_getglobal(L, "mtpUITweener");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "TweenRotation");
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
			LuaDLL.lua_setglobal(L, "TweenRotation");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
