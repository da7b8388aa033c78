/*
 * Lets Lua read and write a Unity ParticleSystemRenderer's render mode, scale and size settings
 * and mesh through native callbacks. Each callback takes the renderer as argument 1 and, for
 * setters, the value as argument 2, and returns the count of values it pushed. Register puts the
 * callbacks in a method table stored as the global mtParticleSystemRenderer, wrapped as the
 * __index of mtpParticleSystemRenderer. SetMtLink must run afterwards: it reads that global back,
 * chains it to mtpRenderer and publishes the global ParticleSystemRenderer table through the Lua
 * function createcstable.
 */
namespace LuaInterface
{
	using System.Collections.Generic;

	public class LuaParticleSystemRenderer
	{
		
		public LuaParticleSystemRenderer() {}

		/// <summary>
		/// The same dictionary instance as LuaStatic.objs, keyed by a userdata address as a 64-bit
		/// value; in this class only get_isnil reads it.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs; 
		

		/// <summary>
		/// The attribute lets the static method be handed to Lua as a native function pointer on
		/// ahead-of-time compiled platforms such as IL2CPP.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_renderMode(System.IntPtr L)
		{

			// The as cast yields null when argument 1 is not a ParticleSystemRenderer, and Unity's
			// overloaded == treats a destroyed renderer as null, so both take the nullobj error
			// path just like a missing object.
			UnityEngine.ParticleSystemRenderer obj = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystemRenderer; 
			if (obj == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}


			LuaDLL.lua_pushinteger(L, (int)obj.renderMode); 
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_renderMode(System.IntPtr L)
		{

			UnityEngine.ParticleSystemRenderer obj = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystemRenderer; 
			if (obj == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}


			// No range check: any integer is cast straight to ParticleSystemRenderMode, so a value
			// with no named member still reaches the property.
			obj.renderMode = (UnityEngine.ParticleSystemRenderMode)LuaDLL.lua_tointeger(L, 2); 
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_lengthScale(System.IntPtr L)
		{

			UnityEngine.ParticleSystemRenderer obj = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystemRenderer; 
			if (obj == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaDLL.lua_pushnumber(L, obj.lengthScale);  
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_lengthScale(System.IntPtr L)
		{

			UnityEngine.ParticleSystemRenderer obj = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystemRenderer; 
			if (obj == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			// lua_tonumber gives a double that is narrowed to float, so 0.1 from Lua is stored as
			// about 0.100000001; the other scale and size setters narrow the same way.
			obj.lengthScale = (float)LuaDLL.lua_tonumber(L, 2); 
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_velocityScale(System.IntPtr L)
		{

			UnityEngine.ParticleSystemRenderer obj = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystemRenderer; 
			if (obj == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaDLL.lua_pushnumber(L, obj.velocityScale);  
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_velocityScale(System.IntPtr L)
		{

			UnityEngine.ParticleSystemRenderer obj = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystemRenderer; 
			if (obj == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			obj.velocityScale = (float)LuaDLL.lua_tonumber(L, 2); 
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_cameraVelocityScale(System.IntPtr L)
		{

			UnityEngine.ParticleSystemRenderer obj = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystemRenderer; 
			if (obj == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaDLL.lua_pushnumber(L, obj.cameraVelocityScale);  
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_cameraVelocityScale(System.IntPtr L)
		{

			UnityEngine.ParticleSystemRenderer obj = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystemRenderer; 
			if (obj == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			obj.cameraVelocityScale = (float)LuaDLL.lua_tonumber(L, 2); 
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_maxParticleSize(System.IntPtr L)
		{

			UnityEngine.ParticleSystemRenderer obj = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystemRenderer; 
			if (obj == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaDLL.lua_pushnumber(L, obj.maxParticleSize);  
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_maxParticleSize(System.IntPtr L)
		{

			UnityEngine.ParticleSystemRenderer obj = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystemRenderer; 
			if (obj == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			obj.maxParticleSize = (float)LuaDLL.lua_tonumber(L, 2); 
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_mesh(System.IntPtr L)
		{

			UnityEngine.ParticleSystemRenderer obj = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystemRenderer; 
			if (obj == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// A missing mesh still pushes one value, via addGameObject2Lua with null and an empty
			// type name, so the getter returns 1 result either way.
			if (obj.mesh == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, obj.mesh, "Mesh");
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_mesh(System.IntPtr L)
		{

			UnityEngine.ParticleSystemRenderer obj = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystemRenderer; 
			if (obj == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L, 2))
			{
				// A direct cast, unlike the as used for argument 1, so an argument 2 object that
				// is not a Mesh throws InvalidCastException instead of becoming null.
				obj.mesh = (UnityEngine.Mesh)Funcs.GetObj(L, 2);
			}
			else
			{
				obj.mesh = (UnityEngine.Mesh)null;
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isnil(System.IntPtr L)
		{
			System.IntPtr userDataPtr = LuaDLL.lua_touserdata(L, 1);
			UnityEngine.ParticleSystemRenderer obj = null;
			object val;
			// The userdata address at argument 1 is looked up without Funcs.GetObj, so no nullobj
			// error is raised. An unknown address reads as nil. A found entry is cast directly, so
			// it must hold a ParticleSystemRenderer or null, and a destroyed renderer also reports
			// true.
			if (objs.TryGetValue(userDataPtr.ToInt64(), out val))
			{
				obj = (UnityEngine.ParticleSystemRenderer)val;
				LuaDLL.lua_pushboolean(L, obj == null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}

		
		/// <summary>
		/// Leaves the stack unchanged: the method table is duplicated into
		/// mtParticleSystemRenderer, set as __index of a fresh table stored as
		/// mtpParticleSystemRenderer, then popped.
		/// </summary>
		public static void Register(System.IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_renderMode);
			LuaDLL.lua_setfield(L, -2, "get_renderMode");
			LuaDLL.lua_pushstdcallcfunction(L, set_renderMode);
			LuaDLL.lua_setfield(L, -2, "set_renderMode");
			LuaDLL.lua_pushstdcallcfunction(L, get_lengthScale);
			LuaDLL.lua_setfield(L, -2, "get_lengthScale");
			LuaDLL.lua_pushstdcallcfunction(L, set_lengthScale);
			LuaDLL.lua_setfield(L, -2, "set_lengthScale");
			LuaDLL.lua_pushstdcallcfunction(L, get_velocityScale);
			LuaDLL.lua_setfield(L, -2, "get_velocityScale");
			LuaDLL.lua_pushstdcallcfunction(L, set_velocityScale);
			LuaDLL.lua_setfield(L, -2, "set_velocityScale");
			LuaDLL.lua_pushstdcallcfunction(L, get_cameraVelocityScale);
			LuaDLL.lua_setfield(L, -2, "get_cameraVelocityScale");
			LuaDLL.lua_pushstdcallcfunction(L, set_cameraVelocityScale);
			LuaDLL.lua_setfield(L, -2, "set_cameraVelocityScale");
			LuaDLL.lua_pushstdcallcfunction(L, get_maxParticleSize);
			LuaDLL.lua_setfield(L, -2, "get_maxParticleSize");
			LuaDLL.lua_pushstdcallcfunction(L, set_maxParticleSize);
			LuaDLL.lua_setfield(L, -2, "set_maxParticleSize");
			LuaDLL.lua_pushstdcallcfunction(L, get_mesh);
			LuaDLL.lua_setfield(L, -2, "get_mesh");
			LuaDLL.lua_pushstdcallcfunction(L, set_mesh);
			LuaDLL.lua_setfield(L, -2, "set_mesh");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");


		    
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtParticleSystemRenderer");

			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");

			LuaDLL.lua_setglobal(L, "mtpParticleSystemRenderer");

			LuaDLL.lua_pop(L, 1);
		}
		
		public static void SetMtLink(System.IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtParticleSystemRenderer");

			// setmetatable pops mtpRenderer and makes it the method table's metatable, so a key
			// missing here is resolved through mtpRenderer's __index. For that chain to exist,
			// mtpRenderer must already be set.
			LuaDLL.lua_getglobal(L, "mtpRenderer"); 
			LuaDLL.lua_setmetatable(L, -2);
		    
			LuaDLL.lua_newtable(L);
			
			LuaDLL.lua_pushstring(L, "ParticleSystemRenderer");
			LuaDLL.lua_setfield(L, -2, "name");
			
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
		    
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// Each pushvalue(-4) reaches one slot deeper as the stack grows, so createcstable gets
			// the method table, the name/__gc table and the empty table, in that order, and its
			// results are discarded.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// Pops the empty table into the metatable of the name/__gc table, which setglobal
			// stores as ParticleSystemRenderer; the final pop removes the method table.
			LuaDLL.lua_setmetatable(L, -2);
			
			LuaDLL.lua_setglobal(L, "ParticleSystemRenderer");
			
			LuaDLL.lua_pop(L, 1);


		}

	}


}
