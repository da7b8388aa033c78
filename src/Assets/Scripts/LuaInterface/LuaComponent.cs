/*
 * Exposes UnityEngine.Component to Lua as a table of C callbacks that Lua calls with the wrapped
 * component as argument 1. Each instance callback resolves that argument through Funcs.GetObj and
 * raises a Lua error when it does not resolve to a Component. It then reads, writes or invokes one
 * member and pushes the result back through LuaStatic or LuaDLL. Register builds the method table
 * and publishes it as the global mtComponent, plus a proxy mtpComponent whose __index points to
 * it. SetMtLink must run afterwards, once mtpObject exists, to chain lookups to the Object binding
 * and create the global Component table.
 */
using System;
using System.Collections.Generic;
namespace LuaInterface
{
	public class LuaComponent
	{
		/// <summary>
		/// Refers to the same dictionary as LuaStatic.objs rather than a separate one; keys are Lua
		/// userdata addresses widened to Int64 and values are the C# objects they wrap, which
		/// get_isnil looks up directly.
		/// </summary>
		public static readonly Dictionary<Int64, object> objs = LuaStatic.objs;
		
		
		
		
		
		/// <summary>
		/// Getter for the animation property; it returns 1 because exactly one value is left on the
		/// stack, whatever addGameObject2Lua pushes for the Animation or for null. Each get_
		/// callback below that returns a component has this same shape and differs only in the
		/// property read and the type name string.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_animation (IntPtr L)
		{
			
			// The 'as' cast turns any non-Component argument into null, so a wrong type and a
			// missing object share the error path; because the variable is typed Component, the
			// null test uses Unity's overloaded equality, which also treats destroyed components
			// as null.
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if (obj == null) {
				// lua_error raises the value on top of the Lua stack, so traceback is called first
				// with the message.
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			
			// Unity's equality applies here too, so a missing or destroyed Animation takes the
			// null branch, which passes null with an empty type name instead of a typed wrapper.
			if (obj.animation == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
				
			} else {
				// The literal names the Lua-side type of the wrapper; each getter below passes its
				// own literal.
				LuaStatic.addGameObject2Lua(L, obj.animation, "Animation");
			}
			return 1;
			
		}
		
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_audio (IntPtr L)
		{
			
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			
			if (obj.audio == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
				
			} else {
				LuaStatic.addGameObject2Lua(L, obj.audio, "AudioSource");
			}
			return 1;
			
		}
		
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_camera (IntPtr L)
		{
			
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			
			if (obj.camera == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
				
			} else {
				LuaStatic.addGameObject2Lua(L, obj.camera, "Camera");
			}
			return 1;
			
		}
		
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_collider (IntPtr L)
		{
			
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			
			// Collider and Collider2D are separate properties, so a 2D collider is only returned
			// by get_collider2D.
			if (obj.collider == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
				
			} else {
				LuaStatic.addGameObject2Lua(L, obj.collider, "Collider");
			}
			return 1;
			
		}
		
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_collider2D (IntPtr L)
		{
			
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			
			if (obj.collider2D == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
				
			} else {
				LuaStatic.addGameObject2Lua(L, obj.collider2D, "Collider2D");
			}
			return 1;
			
		}
		
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_constantForce (IntPtr L)
		{
			
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			
			if (obj.constantForce == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
				
			} else {
				LuaStatic.addGameObject2Lua(L, obj.constantForce, "ConstantForce");
			}
			return 1;
			
		}
		
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_gameObject (IntPtr L)
		{
			
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			
			if (obj.gameObject == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
				
			} else {
				LuaStatic.addGameObject2Lua(L, obj.gameObject, "GameObject");
			}
			return 1;
			
		}
		
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_guiText (IntPtr L)
		{
			
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			
			if (obj.guiText == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
				
			} else {
				LuaStatic.addGameObject2Lua(L, obj.guiText, "GUIText");
			}
			return 1;
			
		}
		
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_guiTexture (IntPtr L)
		{
			
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			
			if (obj.guiTexture == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
				
			} else {
				LuaStatic.addGameObject2Lua(L, obj.guiTexture, "GUITexture");
			}
			return 1;
			
		}
		
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_hingeJoint (IntPtr L)
		{
			
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			
			if (obj.hingeJoint == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
				
			} else {
				LuaStatic.addGameObject2Lua(L, obj.hingeJoint, "HingeJoint");
			}
			return 1;
			
		}
		
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_light (IntPtr L)
		{
			
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			
			if (obj.light == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
				
			} else {
				LuaStatic.addGameObject2Lua(L, obj.light, "Light");
			}
			return 1;
			
		}
		
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_particleEmitter (IntPtr L)
		{
			
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			
			if (obj.particleEmitter == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
				
			} else {
				LuaStatic.addGameObject2Lua(L, obj.particleEmitter, "ParticleEmitter");
			}
			return 1;
			
		}
		
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_particleSystem (IntPtr L)
		{
			
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			
			if (obj.particleSystem == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
				
			} else {
				LuaStatic.addGameObject2Lua(L, obj.particleSystem, "ParticleSystem");
			}
			return 1;
			
		}
		
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_renderer (IntPtr L)
		{
			
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			
			if (obj.renderer == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
				
			} else {
				LuaStatic.addGameObject2Lua(L, obj.renderer, "Renderer");
			}
			return 1;
			
		}
		
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_rigidbody (IntPtr L)
		{
			
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			
			if (obj.rigidbody == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
				
			} else {
				LuaStatic.addGameObject2Lua(L, obj.rigidbody, "Rigidbody");
			}
			return 1;
			
		}
		
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_rigidbody2D (IntPtr L)
		{
			
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			
			if (obj.rigidbody2D == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
				
			} else {
				LuaStatic.addGameObject2Lua(L, obj.rigidbody2D, "Rigidbody2D");
			}
			return 1;
			
		}
		
		
		
		
		
		/// <summary>
		/// Pushes the tag as one Lua string.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_tag (IntPtr L)
		{
			
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			
			LuaDLL.lua_pushstring(L, obj.tag);
			return 1;
			
		}
		
		
		
		
		
		/// <summary>
		/// Called with the component at 1 and the new tag at 2; it returns 0 because nothing is
		/// pushed back.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_tag (IntPtr L)
		{
			
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			
			// lua_tostring converts a Lua number to its string form, so a numeric argument is
			// stored as text.
			obj.tag = LuaDLL.lua_tostring(L, 2);
			
			return 0;
			
		}
		
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_transform (IntPtr L)
		{
			
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			
			if (obj.transform == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
				
			} else {
				LuaStatic.addGameObject2Lua(L, obj.transform, "Transform");
			}
			return 1;
			
		}
		
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int CompareTag (IntPtr L)
		{
			
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			System.String tag = null;
			
			// The tag to test is argument 2; the boolean answer is the single result.
			tag = LuaDLL.lua_tostring(L, 2);
			
			Boolean _c = obj.CompareTag( tag);
			LuaDLL.lua_pushboolean(L, _c);
			return 1;
			
		}
		
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int GetComponent (IntPtr L)
		{
			
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			System.String typename = null;
			
			typename = LuaDLL.lua_tostring(L, 2);
			
			// This overload looks the component up by a type name string, for example
			// GetComponent("Rigidbody").
			UnityEngine.Component _c = obj.GetComponent( typename);
			// The requested string, not the found component's runtime type, becomes the Lua type
			// name, so the wrapper carries exactly the name the script passed.
			string name = typename;
			if (_c == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
				
			} else {
				LuaStatic.addGameObject2Lua(L, _c, name);
			}
			return 1;
			
		}
		
		
		
		
		
		/// <summary>
		/// Called as SendMessage(component, methodName, value, options); nothing is returned to
		/// Lua.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int SendMessage (IntPtr L)
		{
			
			UnityEngine.Component obj = Funcs.GetObj(L, 1) as UnityEngine.Component;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			System.String methodName = null;
			System.Object value = null;
			// This default is always overwritten from argument 4 below.
			UnityEngine.SendMessageOptions options = UnityEngine.SendMessageOptions.RequireReceiver;
			
			methodName = LuaDLL.lua_tostring(L, 2);
			// A nil third argument sends null; any other value is resolved through Funcs.GetObj.
			if(!LuaDLL.lua_isnil(L, 3)){
				value = Funcs.GetObj(L, 3);
			} else {
				value = null;
			}
			
			// lua_tointeger yields 0 for a missing or non-number argument, and 0 is
			// RequireReceiver, so SendMessage with three arguments requires a receiver; passing 1
			// selects DontRequireReceiver.
			options = (UnityEngine.SendMessageOptions)LuaDLL.lua_tointeger(L, 4);
			
			
			
			// A missing receiver under RequireReceiver is handled by Unity, not turned into a Lua
			// error by this callback.
			obj.SendMessage( methodName,  value,  options);
			return 0;
			
		}
		
		
		
		
		
		/// <summary>
		/// Reports whether the wrapped component is gone without calling Funcs.GetObj or raising an
		/// error; the userdata address at argument 1 is the key into objs.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_isnil (IntPtr L)
		{
			
			IntPtr ud = LuaDLL.lua_touserdata(L, 1);
			UnityEngine.Component obj = null;
			
			
			
			object o = null;
			// An address missing from objs yields true; lua_touserdata gives a zero pointer for a
			// non-userdata argument, which is looked up like any other key.
			if (objs.TryGetValue(ud.ToInt64(), out o)) {
				
				
				
				obj = (UnityEngine.Component) o;
				// Comparing the Component-typed variable with null uses Unity's equality, so a
				// destroyed component still found in objs also reports true.
				LuaDLL.lua_pushboolean(L, obj == null);
			} else {
				LuaDLL.lua_pushboolean(L, true);
			}
			
			return 1;
			
		}
		
		
		/// <summary>
		/// Builds the Component method table and leaves the Lua stack as it found it; it must run
		/// before SetMtLink, which reads the mtComponent global set here.
		/// </summary>
		public static void Register(IntPtr L) {
			LuaDLL.lua_newtable(L);
			
			
			 
			
			LuaDLL.lua_pushstdcallcfunction(L,get_animation);
			LuaDLL.lua_setfield(L, -2, "get_animation");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_audio);
			LuaDLL.lua_setfield(L, -2, "get_audio");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_camera);
			LuaDLL.lua_setfield(L, -2, "get_camera");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_collider);
			LuaDLL.lua_setfield(L, -2, "get_collider");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_collider2D);
			LuaDLL.lua_setfield(L, -2, "get_collider2D");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_constantForce);
			LuaDLL.lua_setfield(L, -2, "get_constantForce");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_gameObject);
			LuaDLL.lua_setfield(L, -2, "get_gameObject");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_guiText);
			LuaDLL.lua_setfield(L, -2, "get_guiText");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_guiTexture);
			LuaDLL.lua_setfield(L, -2, "get_guiTexture");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_hingeJoint);
			LuaDLL.lua_setfield(L, -2, "get_hingeJoint");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_light);
			LuaDLL.lua_setfield(L, -2, "get_light");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_particleEmitter);
			LuaDLL.lua_setfield(L, -2, "get_particleEmitter");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_particleSystem);
			LuaDLL.lua_setfield(L, -2, "get_particleSystem");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_renderer);
			LuaDLL.lua_setfield(L, -2, "get_renderer");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_rigidbody);
			LuaDLL.lua_setfield(L, -2, "get_rigidbody");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_rigidbody2D);
			LuaDLL.lua_setfield(L, -2, "get_rigidbody2D");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_tag);
			LuaDLL.lua_setfield(L, -2, "get_tag");
			
			LuaDLL.lua_pushstdcallcfunction(L,set_tag);
			LuaDLL.lua_setfield(L, -2, "set_tag");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_transform);
			LuaDLL.lua_setfield(L, -2, "get_transform");
			
			LuaDLL.lua_pushstdcallcfunction(L,CompareTag);
			LuaDLL.lua_setfield(L, -2, "CompareTag");
			
			LuaDLL.lua_pushstdcallcfunction(L,GetComponent);
			LuaDLL.lua_setfield(L, -2, "GetComponent");
			
			LuaDLL.lua_pushstdcallcfunction(L,SendMessage);
			LuaDLL.lua_setfield(L, -2, "SendMessage");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			
			// unbind maps to LuaStatic.removeGameObjectFrameCache, the same function the
			// CustomTrailRenderer binding registers.
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			
			
			
			
			// lua_setglobal pops its value, so the table is duplicated first; the copy becomes
			// mtComponent while the original stays at -1 for the proxy below.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtComponent");
			
			// A new table with __index set to the method table, stored as mtpComponent, so any
			// table given it as metatable resolves missing keys in mtComponent.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpComponent");
			
			// Pops the original method table, restoring the stack to its entry height.
			LuaDLL.lua_pop(L, 1);
			
		}
		
		/// <summary>
		/// Stack trace: [mtC] after getglobal; setmetatable leaves [mtC]; building T1 gives [mtC,
		/// T1]; a new T2 gives [mtC, T1, T2]; createcstable consumes copies of all three; T2
		/// becomes T1's metatable, leaving [mtC, T1]; T1 is stored as the global Component, leaving
		/// [mtC]; the final pop empties it.
		/// </summary>
		public static void SetMtLink(IntPtr L)
		{
			
			LuaDLL.lua_getglobal(L, "mtComponent");
			
			
			
			// Setting mtpObject as mtComponent's metatable sends keys missing here on to the
			// Object binding through mtpObject's __index; a nil mtpObject clears the metatable
			// instead.
			LuaDLL.lua_getglobal(L, "mtpObject"); 
		    LuaDLL.lua_setmetatable(L, -2);
		    
		    // This table becomes the global Component; its __gc field points at
		    // LuaStatic.GameObjectGC and its name field holds "Component".
		    LuaDLL.lua_newtable(L);
		    LuaDLL.lua_pushstring(L, "Component");
		    LuaDLL.lua_setfield(L, -2, "name");
		    LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			
			LuaDLL.lua_newtable(L);
			
			// Each pushvalue(-4) reaches back past the previous push, copying mtComponent, then
			// the name/__gc table, then the empty table, as createcstable's three arguments.
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// Three arguments and no results, so on success the stack returns to [mtComponent, T1,
			// T2].
			LuaDLL.lua_pcall (L , 3 , 0 , 0);
			
			// Pops the empty table and makes it the metatable of the Component table below it.
			LuaDLL.lua_setmetatable (L, -2);
			LuaDLL.lua_setglobal(L, "Component");
		    
			// Pops mtComponent, the last value left from the first getglobal.
			LuaDLL.lua_pop(L, 1);
			
		}
		
		
		
	}
	
}
