/*
 * Exposes UnityEngine.GameObject, and many members of its Transform, to Lua as C callbacks. Each
 * callback reads its arguments from the Lua stack, calls Unity, and pushes the results back.
 * Register fills one function table, publishes it as the global mtGameObject, and wraps it as the
 * __index of mtpGameObject. SetMtLink needs Register to have run first; it chains that table to
 * mtpObject and builds the GameObject global through createcstable. The getters near the top
 * resolve argument 1 through Funcs.GetObj, while the later functions look it up in objs by the
 * userdata's address. Reported failures go through LuaStatic.traceback followed by lua_error.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
	/// <summary>
	/// Holds only static members. For every lua_CFunction callback here, the int it returns is the
	/// number of values it leaves on the Lua stack for the caller.
	/// </summary>
	public class LuaGameObject
	{
		/// <summary>
		/// Refers to the same dictionary instance that LuaStatic.objs held when this class was
		/// initialized, not a copy, so writes made here are visible through LuaStatic. Keys are Lua
		/// userdata addresses converted with IntPtr.ToInt64, and values are the C# objects those
		/// userdata stand for. A lookup misses for any userdata that has not been entered.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		/// <summary>
		/// Lua passes the GameObject userdata as argument 1. The `as` cast, combined with Unity's
		/// overloaded ==, sends three cases into the error branch: a destroyed GameObject, a value
		/// that is not a GameObject, and an argument that did not resolve. activeInHierarchy is
		/// false whenever an ancestor is inactive, even if the object's own flag is on.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_activeInHierarchy(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				// In standard Lua, lua_error does not return normally. The return statement after
				// it is there only because the method must yield an int.
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, luaObj.activeInHierarchy);
			return 1;
		}

		/// <summary>
		/// Reports only the object's own flag and ignores its parents, so a child switched on under
		/// an inactive parent still reads true here.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_activeSelf(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, luaObj.activeSelf);
			return 1;
		}

		/// <summary>
		/// The component getters in this group all have the same shape: validate argument 1, read
		/// the component property, and push it with a literal Lua type name. A missing component
		/// goes through addGameObject2Lua with null and an empty type name. The function reports
		/// one result on every path.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_animation(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The property is read twice, once for the test and once for the push. Unity's ==
			// treats a destroyed component as null, so that case also takes the empty-name branch.
			if (luaObj.animation == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, luaObj.animation, "Animation");
			}
			return 1;
		}

		/// <summary>
		/// The label passed is "AudioSource", the component's class name, not the property name
		/// audio.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_audio(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (luaObj.audio == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, luaObj.audio, "AudioSource");
			}
			return 1;
		}

		/// <summary>
		/// Pushes the Camera component labelled "Camera", or the empty-name null push when the
		/// object has no camera.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_camera(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (luaObj.camera == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, luaObj.camera, "Camera");
			}
			return 1;
		}

		/// <summary>
		/// The label is the base name "Collider" even when the attached component is a BoxCollider,
		/// SphereCollider or another subclass.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_collider(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (luaObj.collider == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, luaObj.collider, "Collider");
			}
			return 1;
		}

		/// <summary>
		/// Same as get_collider but for the 2D physics component, labelled with the base name
		/// "Collider2D".
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_collider2D(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (luaObj.collider2D == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, luaObj.collider2D, "Collider2D");
			}
			return 1;
		}

		/// <summary>
		/// Pushes the ConstantForce component labelled "ConstantForce", or the null push when none
		/// is attached.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_constantForce(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (luaObj.constantForce == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, luaObj.constantForce, "ConstantForce");
			}
			return 1;
		}

		/// <summary>
		/// Pushes the GUIText component labelled "GUIText", or the null push when none is attached.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_guiText(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (luaObj.guiText == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, luaObj.guiText, "GUIText");
			}
			return 1;
		}

		/// <summary>
		/// Pushes the GUITexture component labelled "GUITexture", or the null push when none is
		/// attached.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_guiTexture(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (luaObj.guiTexture == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, luaObj.guiTexture, "GUITexture");
			}
			return 1;
		}

		/// <summary>
		/// Pushes the HingeJoint component labelled "HingeJoint", or the null push when none is
		/// attached.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_hingeJoint(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (luaObj.hingeJoint == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, luaObj.hingeJoint, "HingeJoint");
			}
			return 1;
		}

		/// <summary>
		/// Pushes isStatic as a Lua boolean. The matching setter below takes the new value from
		/// argument 2.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isStatic(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, luaObj.isStatic);
			return 1;
		}

		/// <summary>
		/// Argument 2 goes through lua_toboolean, so nil and false clear the flag and any other
		/// value, including the number 0, sets it. The method returns 0 because a setter pushes
		/// nothing.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_isStatic(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			luaObj.isStatic = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}

		/// <summary>
		/// The layer is an int and is pushed with lua_pushinteger.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_layer(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L, luaObj.layer);
			return 1;
		}

		/// <summary>
		/// lua_tointeger converts a numeric string such as "8" to 8. It gives 0 for anything not
		/// convertible, so calling this with nil puts the object on layer 0 instead of raising an
		/// error.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_layer(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			luaObj.layer = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}

		/// <summary>
		/// Pushes the Light component labelled "Light", or the null push when none is attached.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_light(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (luaObj.light == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, luaObj.light, "Light");
			}
			return 1;
		}

		/// <summary>
		/// Pushes the ParticleEmitter component labelled "ParticleEmitter", or the null push when
		/// none is attached.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_particleEmitter(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (luaObj.particleEmitter == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, luaObj.particleEmitter, "ParticleEmitter");
			}
			return 1;
		}

		/// <summary>
		/// Pushes the ParticleSystem component labelled "ParticleSystem", or the null push when
		/// none is attached.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_particleSystem(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (luaObj.particleSystem == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, luaObj.particleSystem, "ParticleSystem");
			}
			return 1;
		}

		/// <summary>
		/// The label is "Renderer" whatever the concrete renderer class is. GetRenderersInChildren
		/// further down is where MeshRenderer and SkinnedMeshRenderer receive their own labels.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_renderer(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (luaObj.renderer == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, luaObj.renderer, "Renderer");
			}
			return 1;
		}

		/// <summary>
		/// Pushes the 3D Rigidbody labelled "Rigidbody", or the null push when none is attached.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_rigidbody(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (luaObj.rigidbody == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, luaObj.rigidbody, "Rigidbody");
			}
			return 1;
		}

		/// <summary>
		/// Pushes the 2D Rigidbody2D labelled "Rigidbody2D", or the null push when none is
		/// attached.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_rigidbody2D(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (luaObj.rigidbody2D == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, luaObj.rigidbody2D, "Rigidbody2D");
			}
			return 1;
		}

		/// <summary>
		/// Pushes the tag as a Lua string.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_tag(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushstring(L, luaObj.tag);
			return 1;
		}

		/// <summary>
		/// Argument 2 is read with lua_tostring and assigned as given. Unity accepts only tags that
		/// are defined in the project.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_tag(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			luaObj.tag = LuaDLL.lua_tostring(L, 2);
			return 0;
		}

		/// <summary>
		/// A live GameObject always has a Transform, so the null branch here only mirrors the other
		/// component getters.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_transform(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (luaObj.transform == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, luaObj.transform, "Transform");
			}
			return 1;
		}

		/// <summary>
		/// Uses the string overload of AddComponent, so argument 2 is a component class name. The
		/// same string then becomes the Lua label of the new component. For example,
		/// AddComponent(go, "BoxCollider") adds a BoxCollider and pushes it labelled "BoxCollider".
		/// A null result takes the empty-name push.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int AddComponent(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string type = null;
			type = LuaDLL.lua_tostring(L, 2);
			UnityEngine.Component componentRet = luaObj.AddComponent(type);
			// The label is simply the requested string. Nothing checks it against the component's
			// actual class.
			var typename = type;
			if (componentRet == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, componentRet, typename);
			}
			return 1;
		}

		/// <summary>
		/// Tests against the tag string in argument 2 through Unity's CompareTag and pushes the
		/// boolean result.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int CompareTag(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string tag = null;
			tag = LuaDLL.lua_tostring(L, 2);
			bool flag = luaObj.CompareTag(tag);
			LuaDLL.lua_pushboolean(L, flag);
			return 1;
		}

		/// <summary>
		/// Also uses the string overload: argument 2 names the component class and also becomes the
		/// pushed label. Only this object is searched, not its children; GetComponentInChildren
		/// further down searches the hierarchy.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int GetComponent(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string type = null;
			type = LuaDLL.lua_tostring(L, 2);
			UnityEngine.Component componentRet = luaObj.GetComponent(type);
			var typename = type;
			if (componentRet == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, componentRet, typename);
			}
			return 1;
		}

		/// <summary>
		/// A nil argument 2 passes a null clip; any other value is resolved through Funcs.GetObj
		/// and cast to AnimationClip. Argument 3 is the sample time, read as a double and narrowed
		/// to float. Nothing is returned to Lua.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int SampleAnimation(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			UnityEngine.AnimationClip clip = null;
			if (LuaDLL.lua_isnil(L, 2) == false)
			{
				clip = (UnityEngine.AnimationClip)Funcs.GetObj(L, 2);
			}
			else
			{
				clip = null;
			}
			float time = 0;
			// A missing argument 3 converts to 0, so the clip is sampled at its start.
			time = (float)LuaDLL.lua_tonumber(L, 3);
			luaObj.SampleAnimation(clip, (float)time);
			return 0;
		}

		/// <summary>
		/// Argument 2 is the method name, argument 3 an optional value (nil passes null), and
		/// argument 4 the send options as an integer.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int SendMessage(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			string methodName = null;
			methodName = LuaDLL.lua_tostring(L, 2);
			object value = null;
			if (LuaDLL.lua_isnil(L, 3) == false)
			{
				value = Funcs.GetObj(L, 3);
			}
			else
			{
				value = null;
			}
			UnityEngine.SendMessageOptions options = 0;
			// The integer is cast straight to SendMessageOptions, where 0 is RequireReceiver and 1
			// is DontRequireReceiver. Omitting argument 4 therefore yields RequireReceiver, and
			// Unity logs an error when no component has the named method.
			options = (UnityEngine.SendMessageOptions)LuaDLL.lua_tointeger(L, 4);
			luaObj.SendMessage(methodName, value, options);
			return 0;
		}

		/// <summary>
		/// lua_toboolean maps nil and false to false, so calling SetActive(go) with no second
		/// argument deactivates the object.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int SetActive(IntPtr L)
		{
			var luaObj = Funcs.GetObj(L, 1) as UnityEngine.GameObject;
			if (luaObj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			bool value = false;
			value = LuaDLL.lua_toboolean(L, 2);
			luaObj.SetActive(value);
			return 0;
		}

		/// <summary>
		/// A static entry: argument 1 is the name or path handed to GameObject.Find, which returns
		/// only active objects. An optional argument 2 overrides the Lua label.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Find(IntPtr L)
		{
			string name = null;
			name = LuaDLL.lua_tostring(L, 1);
			UnityEngine.GameObject goRet = UnityEngine.GameObject.Find(name);
			// The default label is the runtime class name of the result, which for a GameObject is
			// "GameObject". lua_isstring is also true for numbers, so a numeric argument 2 becomes
			// the label in its string form.
			string goname = (goRet != null) ? goRet.GetType().Name : string.Empty;
			if (LuaDLL.lua_isstring(L, 2))
			{
				goname = LuaDLL.lua_tostring(L, 2);
			}
			if (goRet == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, goRet, goname);
			}
			return 1;
		}

		/// <summary>
		/// Argument 1 is the PrimitiveType as an integer, for example 0 for Sphere and 3 for Cube.
		/// The new object gets Unity's default mesh, renderer and collider for that shape. The
		/// labelling rules are the same as in Find.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int CreatePrimitive(IntPtr L)
		{
			UnityEngine.PrimitiveType type = 0;
			type = (UnityEngine.PrimitiveType)LuaDLL.lua_tointeger(L, 1);
			UnityEngine.GameObject goRet = UnityEngine.GameObject.CreatePrimitive(type);
			string goname = (goRet != null) ? goRet.GetType().Name : string.Empty;
			if (LuaDLL.lua_isstring(L, 2))
			{
				goname = LuaDLL.lua_tostring(L, 2);
			}
			if (goRet == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, goRet, goname);
			}
			return 1;
		}

		/// <summary>
		/// Builds a Lua array holding a wrapper for every active object with the tag in argument 1.
		/// The table is created before the loop so that it stays below each element pushed on top
		/// of it.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int FindGameObjectsWithTag(IntPtr L)
		{
			string tag = null;
			tag = LuaDLL.lua_tostring(L, 1);
			UnityEngine.GameObject[] goRets = UnityEngine.GameObject.FindGameObjectsWithTag(tag);
			int n = 0;
			LuaDLL.lua_newtable(L);
			foreach (var goRet in goRets)
			{
				// n advances for every entry, null or not, so Lua index k always holds
				// goRets[k-1].
				if (goRet == null)
				{
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				}
				else
				{
					LuaStatic.addGameObject2Lua(L, goRet, "GameObject");
				}
				n++;
				// Stack for one element: [table, value]; pushing n gives [table, value, n];
				// lua_insert(-2) reorders it to [table, n, value]; lua_settable(-3) stores
				// table[n] = value and pops both, leaving only the table. With three matches the
				// table ends with keys 1, 2 and 3.
				LuaDLL.lua_pushnumber(L, n);
				LuaDLL.lua_insert(L, -2);
				LuaDLL.lua_settable(L, -3);
			}
			return 1;
		}

		/// <summary>
		/// Pushes one active object carrying the tag, or the empty-name null push when none has it.
		/// Argument 2 overrides the label as in Find.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int FindWithTag(IntPtr L)
		{
			string tag = null;
			tag = LuaDLL.lua_tostring(L, 1);
			UnityEngine.GameObject goRet = UnityEngine.GameObject.FindWithTag(tag);
			string name = (goRet != null) ? goRet.GetType().Name : string.Empty;
			if (LuaDLL.lua_isstring(L, 2))
			{
				name = LuaDLL.lua_tostring(L, 2);
			}
			if (goRet == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, goRet, name);
			}
			return 1;
		}

		/// <summary>
		/// The constructor entry: creates a new, empty GameObject named by argument 1 and always
		/// pushes it labelled "GameObject". There is no null branch because the constructor
		/// produces an object.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int GameObject(IntPtr L)
		{
			string name = null;
			name = LuaDLL.lua_tostring(L, 1);
			UnityEngine.GameObject goRet = new UnityEngine.GameObject(name);
			LuaStatic.addGameObject2Lua(L, goRet, "GameObject");
			return 1;
		}

		/// <summary>
		/// Lets Lua check whether a GameObject userdata still refers to a live object. It answers
		/// true when the userdata address is not a key in objs. It also answers true when the
		/// stored object fails Unity's null test, which is the case after Destroy. So a destroyed
		/// object's wrapper that is still in objs reports true, and so does one already removed.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L)
		{
			IntPtr udata = LuaDLL.lua_touserdata(L, 1);

			UnityEngine.GameObject gameObject = null;
			object obj = null;

			if (objs.TryGetValue(udata.ToInt64(), out obj))
			{
				// The cast to GameObject is needed so that the comparison below uses Unity's
				// overloaded == rather than plain reference comparison on object.
				gameObject = (UnityEngine.GameObject)obj;

				LuaDLL.lua_pushboolean(L, gameObject == null ? true : false);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}

			return 1;
		}

        /// <summary>
        /// Must run before SetMtLink, which reads the mtGameObject global this method creates. The
        /// stack ends as it started: the function table is pushed first, each lua_setfield pops the
        /// function just pushed, and the final pop removes the table.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);

			// Each pair pushes a callback and stores it in the table at -2 under its Lua-visible
			// name. The keys match the C# method names, except "unbind".
			LuaDLL.lua_pushstdcallcfunction(L, get_activeInHierarchy);
			LuaDLL.lua_setfield(L, -2, "get_activeInHierarchy");
			LuaDLL.lua_pushstdcallcfunction(L, get_activeSelf);
			LuaDLL.lua_setfield(L, -2, "get_activeSelf");
			LuaDLL.lua_pushstdcallcfunction(L, get_animation);
			LuaDLL.lua_setfield(L, -2, "get_animation");
			LuaDLL.lua_pushstdcallcfunction(L, get_audio);
			LuaDLL.lua_setfield(L, -2, "get_audio");
			LuaDLL.lua_pushstdcallcfunction(L, get_camera);
			LuaDLL.lua_setfield(L, -2, "get_camera");
			LuaDLL.lua_pushstdcallcfunction(L, get_collider);
			LuaDLL.lua_setfield(L, -2, "get_collider");
			LuaDLL.lua_pushstdcallcfunction(L, get_collider2D);
			LuaDLL.lua_setfield(L, -2, "get_collider2D");
			LuaDLL.lua_pushstdcallcfunction(L, get_constantForce);
			LuaDLL.lua_setfield(L, -2, "get_constantForce");
			LuaDLL.lua_pushstdcallcfunction(L, get_guiText);
			LuaDLL.lua_setfield(L, -2, "get_guiText");
			LuaDLL.lua_pushstdcallcfunction(L, get_guiTexture);
			LuaDLL.lua_setfield(L, -2, "get_guiTexture");
			LuaDLL.lua_pushstdcallcfunction(L, get_hingeJoint);
			LuaDLL.lua_setfield(L, -2, "get_hingeJoint");
			LuaDLL.lua_pushstdcallcfunction(L, get_isStatic);
			LuaDLL.lua_setfield(L, -2, "get_isStatic");
			LuaDLL.lua_pushstdcallcfunction(L, set_isStatic);
			LuaDLL.lua_setfield(L, -2, "set_isStatic");
			LuaDLL.lua_pushstdcallcfunction(L, get_layer);
			LuaDLL.lua_setfield(L, -2, "get_layer");
			LuaDLL.lua_pushstdcallcfunction(L, set_layer);
			LuaDLL.lua_setfield(L, -2, "set_layer");
			LuaDLL.lua_pushstdcallcfunction(L, get_light);
			LuaDLL.lua_setfield(L, -2, "get_light");
			LuaDLL.lua_pushstdcallcfunction(L, get_particleEmitter);
			LuaDLL.lua_setfield(L, -2, "get_particleEmitter");
			LuaDLL.lua_pushstdcallcfunction(L, get_particleSystem);
			LuaDLL.lua_setfield(L, -2, "get_particleSystem");
			LuaDLL.lua_pushstdcallcfunction(L, get_renderer);
			LuaDLL.lua_setfield(L, -2, "get_renderer");
			LuaDLL.lua_pushstdcallcfunction(L, get_rigidbody);
			LuaDLL.lua_setfield(L, -2, "get_rigidbody");
			LuaDLL.lua_pushstdcallcfunction(L, get_rigidbody2D);
			LuaDLL.lua_setfield(L, -2, "get_rigidbody2D");
			LuaDLL.lua_pushstdcallcfunction(L, get_tag);
			LuaDLL.lua_setfield(L, -2, "get_tag");
			LuaDLL.lua_pushstdcallcfunction(L, set_tag);
			LuaDLL.lua_setfield(L, -2, "set_tag");
			LuaDLL.lua_pushstdcallcfunction(L, get_transform);
			LuaDLL.lua_setfield(L, -2, "get_transform");
			LuaDLL.lua_pushstdcallcfunction(L, AddComponent);
			LuaDLL.lua_setfield(L, -2, "AddComponent");
			LuaDLL.lua_pushstdcallcfunction(L, CompareTag);
			LuaDLL.lua_setfield(L, -2, "CompareTag");
			LuaDLL.lua_pushstdcallcfunction(L, GetComponent);
			LuaDLL.lua_setfield(L, -2, "GetComponent");
			LuaDLL.lua_pushstdcallcfunction(L, SampleAnimation);
			LuaDLL.lua_setfield(L, -2, "SampleAnimation");
			LuaDLL.lua_pushstdcallcfunction(L, SendMessage);
			LuaDLL.lua_setfield(L, -2, "SendMessage");
			LuaDLL.lua_pushstdcallcfunction(L, SetActive);
			LuaDLL.lua_setfield(L, -2, "SetActive");
			LuaDLL.lua_pushstdcallcfunction(L, Find);
			LuaDLL.lua_setfield(L, -2, "Find");
			LuaDLL.lua_pushstdcallcfunction(L, CreatePrimitive);
			LuaDLL.lua_setfield(L, -2, "CreatePrimitive");
			LuaDLL.lua_pushstdcallcfunction(L, FindGameObjectsWithTag);
			LuaDLL.lua_setfield(L, -2, "FindGameObjectsWithTag");
			LuaDLL.lua_pushstdcallcfunction(L, FindWithTag);
			LuaDLL.lua_setfield(L, -2, "FindWithTag");
			LuaDLL.lua_pushstdcallcfunction(L, GameObject);
			LuaDLL.lua_setfield(L, -2, "GameObject");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			// Lua sees this entry as unbind; its behaviour is in
			// LuaStatic.removeGameObjectFrameCache.
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");

			// The entries from here expose Transform members and tree-search helpers on the
			// GameObject itself. Lua code can therefore call position, GetChild or LookAt on a
			// GameObject without first fetching its Transform.
			LuaDLL.lua_pushstdcallcfunction(L, SetLayer);
			LuaDLL.lua_setfield(L, -2, "SetLayer");
			LuaDLL.lua_pushstdcallcfunction(L, FindChild);
			LuaDLL.lua_setfield(L, -2, "FindChild");
			LuaDLL.lua_pushstdcallcfunction(L, FindChildDirect);
			LuaDLL.lua_setfield(L, -2, "FindChildDirect");
			LuaDLL.lua_pushstdcallcfunction(L, FindChildByPrefix);
			LuaDLL.lua_setfield(L, -2, "FindChildByPrefix");
			LuaDLL.lua_pushstdcallcfunction(L, GetComponentInChildren);
			LuaDLL.lua_setfield(L, -2, "GetComponentInChildren");
			LuaDLL.lua_pushstdcallcfunction(L, BringUIPanelTopDepth);
			LuaDLL.lua_setfield(L, -2, "BringUIPanelTopDepth");
			LuaDLL.lua_pushstdcallcfunction(L, RenderHide);
			LuaDLL.lua_setfield(L, -2, "RenderHide");
			LuaDLL.lua_pushstdcallcfunction(L, get_childCount);
			LuaDLL.lua_setfield(L, -2, "get_childCount");
			LuaDLL.lua_pushstdcallcfunction(L, get_eulerAngles);
			LuaDLL.lua_setfield(L, -2, "get_eulerAngles");
			LuaDLL.lua_pushstdcallcfunction(L, set_eulerAngles);
			LuaDLL.lua_setfield(L, -2, "set_eulerAngles");
			LuaDLL.lua_pushstdcallcfunction(L, get_forward);
			LuaDLL.lua_setfield(L, -2, "get_forward");
			LuaDLL.lua_pushstdcallcfunction(L, set_forward);
			LuaDLL.lua_setfield(L, -2, "set_forward");
			LuaDLL.lua_pushstdcallcfunction(L, get_hasChanged);
			LuaDLL.lua_setfield(L, -2, "get_hasChanged");
			LuaDLL.lua_pushstdcallcfunction(L, set_hasChanged);
			LuaDLL.lua_setfield(L, -2, "set_hasChanged");
			LuaDLL.lua_pushstdcallcfunction(L, get_localEulerAngles);
			LuaDLL.lua_setfield(L, -2, "get_localEulerAngles");
			LuaDLL.lua_pushstdcallcfunction(L, set_localEulerAngles);
			LuaDLL.lua_setfield(L, -2, "set_localEulerAngles");
			LuaDLL.lua_pushstdcallcfunction(L, get_localPosition);
			LuaDLL.lua_setfield(L, -2, "get_localPosition");
			LuaDLL.lua_pushstdcallcfunction(L, set_localPosition);
			LuaDLL.lua_setfield(L, -2, "set_localPosition");
			LuaDLL.lua_pushstdcallcfunction(L, get_localRotation);
			LuaDLL.lua_setfield(L, -2, "get_localRotation");
			LuaDLL.lua_pushstdcallcfunction(L, set_localRotation);
			LuaDLL.lua_setfield(L, -2, "set_localRotation");
			LuaDLL.lua_pushstdcallcfunction(L, get_localScale);
			LuaDLL.lua_setfield(L, -2, "get_localScale");
			LuaDLL.lua_pushstdcallcfunction(L, set_localScale);
			LuaDLL.lua_setfield(L, -2, "set_localScale");
			LuaDLL.lua_pushstdcallcfunction(L, get_localToWorldMatrix);
			LuaDLL.lua_setfield(L, -2, "get_localToWorldMatrix");
			LuaDLL.lua_pushstdcallcfunction(L, get_lossyScale);
			LuaDLL.lua_setfield(L, -2, "get_lossyScale");
			LuaDLL.lua_pushstdcallcfunction(L, get_parent);
			LuaDLL.lua_setfield(L, -2, "get_parent");
			LuaDLL.lua_pushstdcallcfunction(L, set_parent);
			LuaDLL.lua_setfield(L, -2, "set_parent");
			LuaDLL.lua_pushstdcallcfunction(L, get_position);
			LuaDLL.lua_setfield(L, -2, "get_position");
			LuaDLL.lua_pushstdcallcfunction(L, set_position);
			LuaDLL.lua_setfield(L, -2, "set_position");
			LuaDLL.lua_pushstdcallcfunction(L, get_right);
			LuaDLL.lua_setfield(L, -2, "get_right");
			LuaDLL.lua_pushstdcallcfunction(L, set_right);
			LuaDLL.lua_setfield(L, -2, "set_right");
			LuaDLL.lua_pushstdcallcfunction(L, get_root);
			LuaDLL.lua_setfield(L, -2, "get_root");
			LuaDLL.lua_pushstdcallcfunction(L, get_rotation);
			LuaDLL.lua_setfield(L, -2, "get_rotation");
			LuaDLL.lua_pushstdcallcfunction(L, set_rotation);
			LuaDLL.lua_setfield(L, -2, "set_rotation");
			LuaDLL.lua_pushstdcallcfunction(L, get_up);
			LuaDLL.lua_setfield(L, -2, "get_up");
			LuaDLL.lua_pushstdcallcfunction(L, set_up);
			LuaDLL.lua_setfield(L, -2, "set_up");
			LuaDLL.lua_pushstdcallcfunction(L, get_worldToLocalMatrix);
			LuaDLL.lua_setfield(L, -2, "get_worldToLocalMatrix");
			LuaDLL.lua_pushstdcallcfunction(L, DetachChildren);
			LuaDLL.lua_setfield(L, -2, "DetachChildren");
			LuaDLL.lua_pushstdcallcfunction(L, GetChild);
			LuaDLL.lua_setfield(L, -2, "GetChild");
			LuaDLL.lua_pushstdcallcfunction(L, InverseTransformDirection);
			LuaDLL.lua_setfield(L, -2, "InverseTransformDirection");
			LuaDLL.lua_pushstdcallcfunction(L, InverseTransformPoint);
			LuaDLL.lua_setfield(L, -2, "InverseTransformPoint");
			LuaDLL.lua_pushstdcallcfunction(L, IsChildOf);
			LuaDLL.lua_setfield(L, -2, "IsChildOf");
			LuaDLL.lua_pushstdcallcfunction(L, LookAt);
			LuaDLL.lua_setfield(L, -2, "LookAt");
			LuaDLL.lua_pushstdcallcfunction(L, RotateAround);
			LuaDLL.lua_setfield(L, -2, "RotateAround");
			LuaDLL.lua_pushstdcallcfunction(L, TransformDirection);
			LuaDLL.lua_setfield(L, -2, "TransformDirection");
			LuaDLL.lua_pushstdcallcfunction(L, TransformPoint);
			LuaDLL.lua_setfield(L, -2, "TransformPoint");
			LuaDLL.lua_pushstdcallcfunction(L, Translate);
			LuaDLL.lua_setfield(L, -2, "Translate");
			LuaDLL.lua_pushstdcallcfunction(L, GetRenderersInChildren);
			LuaDLL.lua_setfield(L, -2, "GetRenderersInChildren");
			LuaDLL.lua_pushstdcallcfunction(L, GetComponents);
			LuaDLL.lua_setfield(L, -2, "GetComponents");
			LuaDLL.lua_pushstdcallcfunction(L, GetComponentsInChildren);
			LuaDLL.lua_setfield(L, -2, "GetComponentsInChildren");
			LuaDLL.lua_pushstdcallcfunction(L, GetAudioSourceInChildren);
			LuaDLL.lua_setfield(L, -2, "GetAudioSourceInChildren");
			LuaDLL.lua_pushstdcallcfunction(L, FindDirect);
			LuaDLL.lua_setfield(L, -2, "FindDirect");

			// Duplicates the table so that lua_setglobal consumes one copy while the other stays
			// on the stack for building mtpGameObject.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtGameObject");

			// The stack becomes [methods, proxy]. pushvalue(-2) copies methods to the top so
			// lua_setfield can store it as proxy.__index. Keys missing from a value that has
			// mtpGameObject as its metatable are then looked up among the functions registered
			// above.
			LuaDLL.lua_newtable(L);

			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");

			// Pops the proxy table into the global, leaving only the function table, which the
			// next line removes.
			LuaDLL.lua_setglobal(L, "mtpGameObject");

            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Requires the globals mtGameObject (created by Register), mtpObject and createcstable to
        /// exist, and leaves the Lua stack at its starting height. First, mtpObject becomes the
        /// metatable of mtGameObject, so lookups that miss in mtGameObject can fall through to
        /// whatever mtpObject's metatable fields provide.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtGameObject");
            LuaDLL.lua_getglobal(L, "mtpObject");

            // Index -2 is mtGameObject. lua_setmetatable pops mtpObject from the top and attaches
            // it as mtGameObject's metatable.
            LuaDLL.lua_setmetatable(L, -2);

            LuaDLL.lua_newtable(L);					//mt for method table
            LuaDLL.lua_pushstring(L, "GameObject");		//push name to mt
            LuaDLL.lua_setfield(L, -2, "name");		//mt.name = ClassName

            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);	//push gc function
            LuaDLL.lua_setfield(L, -2, "__gc");		//mt.__gc = GameObjectGC

            LuaDLL.lua_newtable(L);					//create methodtable

            // At this point the stack, bottom to top, holds mtGameObject, the name/__gc table and
            // the new empty table. The function pushed here sits on top of them, so its arguments
            // can be copied from a fixed offset.
            LuaDLL.lua_getglobal(L, "createcstable");	//func for create method table

            //prepare 3 args on stack
            LuaDLL.lua_pushvalue(L, -4);	//method table
            // Each push shifts the indices by one, so -4 names a different slot every time. The
            // three pushes copy, in order, mtGameObject, the name/__gc table and the new empty
            // table as createcstable's arguments.
            LuaDLL.lua_pushvalue(L, -4);	//method table meta
            LuaDLL.lua_pushvalue(L, -4);	//mt

            // lua_pcall removes the function and its three arguments and no results are requested.
            // The stack goes back to mtGameObject, the name/__gc table and the new table.
            LuaDLL.lua_pcall(L, 3, 0, 0);	//call function, will pop this function

            // Index -2 is now the name/__gc table. The new table on top is popped and becomes its
            // metatable.
            LuaDLL.lua_setmetatable(L, -2);//set methodtable metatable

            // The GameObject global receives the table that holds name and __gc, whose metatable
            // is now the table passed as createcstable's third argument.
            LuaDLL.lua_setglobal(L, "GameObject");	//finaly, 'API' is the method table now

            // Removes mtGameObject, the last value left over from the start of the method.
            LuaDLL.lua_pop(L, 1);
        }
		
        /// <summary>
        /// Unlike set_layer, this goes through LuaStatic.SetLayer with a recursive flag. Argument 1
        /// must be a userdata whose address is a key in objs, or a traceback is raised. The whole
        /// body runs inside try, so a C# exception, such as an InvalidCastException when the stored
        /// object is not a GameObject, is reported as a Lua error.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetLayer(IntPtr L)
        {
            try
            {
                // 获取参数1，GameObject
                IntPtr udata = LuaDLL.lua_touserdata(L, 1);
                
                object obj = null;
                UnityEngine.GameObject gameObject = null;

                if (objs.TryGetValue(udata.ToInt64(), out obj))
                {
                    // The indexer fetches the same object that TryGetValue already placed in obj.
                    gameObject = (UnityEngine.GameObject)objs[udata.ToInt64()];
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }

                int layer = LuaDLL.lua_tointeger(L, 2);         //参数2,layer

                // recursive stays true unless argument 3 is an actual boolean. Nil, a number or a
                // string keep the default, so SetLayer(go, 5) passes recursive as true.
                bool recursive = true;
                if (LuaDLL.lua_isboolean(L, 3))                 //参数3,可选，recursive
                {
                    recursive = LuaDLL.lua_toboolean(L, 3);
                }

                LuaStatic.SetLayer(gameObject, layer, recursive);
                return 0;
            }
            catch (Exception e)
            {
                LuaStatic.traceback(L, e.ToString());
                LuaDLL.lua_error(L);
                return 1;
            }
        }

        /// <summary>
        /// Delegates the search to LuaStatic.FindChild. When nothing is found it returns 0 and
        /// pushes nothing, so the Lua call evaluates to nil. The component getters above instead
        /// push a null wrapper through addGameObject2Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int FindChild(IntPtr L)
        {
            try
            {
                // 获取参数1，GameObject
                IntPtr udata = LuaDLL.lua_touserdata(L, 1);
                object obj = null;
                UnityEngine.GameObject gameObject = null;

                if (objs.TryGetValue(udata.ToInt64(), out obj))
                {
                    gameObject = (UnityEngine.GameObject)objs[udata.ToInt64()];
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }

                string name = LuaDLL.lua_tostring(L, 2);        //参数2,name
                UnityEngine.GameObject child = LuaStatic.FindChild(gameObject, name);
                if (child == null)
                {
                    return 0;
                }

                LuaStatic.addGameObject2Lua(L, child, "GameObject");
                return 1;
            }
            catch (Exception e)
            {
                LuaStatic.traceback(L, e.ToString());
                LuaDLL.lua_error(L);
                return 1;
            }
        }

        /// <summary>
        /// Same contract as FindChild, but with the flag in argument 3 read through lua_toboolean,
        /// so omitting it passes false.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int FindChildDirect(IntPtr L)
        {
            try
            {
                // 获取参数1，GameObject
                IntPtr udata = LuaDLL.lua_touserdata(L, 1);
                object obj = null;
                UnityEngine.GameObject gameObject = null;

                if (objs.TryGetValue(udata.ToInt64(), out obj))
                {
                    gameObject = (UnityEngine.GameObject)objs[udata.ToInt64()];
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }

                string name = LuaDLL.lua_tostring(L, 2);                    //参数2,name
                bool bActive = LuaDLL.lua_toboolean(L, 3);                  //参数3,只查找激活状态
                UnityEngine.GameObject child = LuaStatic.FindChildDirect(gameObject, name, bActive);
                if (child == null)
                {
                    return 0;
                }

                LuaStatic.addGameObject2Lua(L, child, "GameObject");
                return 1;
            }
            catch (Exception e)
            {
                LuaStatic.traceback(L, e.ToString());
                LuaDLL.lua_error(L);
                return 1;
            }
        }

        /// <summary>
        /// Argument 2 is a name prefix handed to LuaStatic.FindChildByPrefix. The flag, the
        /// not-found handling and the "GameObject" label all match FindChildDirect.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int FindChildByPrefix(IntPtr L)
        {
            try
            {
                // 获取参数1，GameObject
                IntPtr udata = LuaDLL.lua_touserdata(L, 1);
                object obj = null;
                UnityEngine.GameObject gameObject = null;

                if (objs.TryGetValue(udata.ToInt64(), out obj))
                {
                    gameObject = (UnityEngine.GameObject)objs[udata.ToInt64()];
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }

                string prefix = LuaDLL.lua_tostring(L, 2);              //参数2,name
                bool bActive = LuaDLL.lua_toboolean(L, 3);              //参数3,只查找激活状态
                UnityEngine.GameObject child = LuaStatic.FindChildByPrefix(gameObject, prefix, bActive);
                if (child == null)
                {
                    return 0;
                }

                LuaStatic.addGameObject2Lua(L, child, "GameObject");
                return 1;
            }
            catch (Exception e)
            {
                LuaStatic.traceback(L, e.ToString());
                LuaDLL.lua_error(L);
                return 1;
            }
        }

        /// <summary>
        /// Argument 2 names the component for LuaStatic.GetComponentInChildren and is the default
        /// label. Argument 3, read only after a component was found, overrides that label; for
        /// example, ("Renderer", "MeshRenderer") labels the result MeshRenderer. When nothing
        /// matches, 0 is returned and Lua gets nil.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetComponentInChildren(IntPtr L)
        {
            try
            {
                // 获取参数1，GameObject
                IntPtr udata = LuaDLL.lua_touserdata(L, 1);
                object obj = null;
                UnityEngine.GameObject gameObject = null;

                if (objs.TryGetValue(udata.ToInt64(), out obj))
                {
                    gameObject = (UnityEngine.GameObject)objs[udata.ToInt64()];
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }

                string component = LuaDLL.lua_tostring(L, 2);         //参数2,name
                UnityEngine.Component componentRet = LuaStatic.GetComponentInChildren(gameObject, component);
                if (componentRet == null)
                {
                    return 0;
                }

                var typename = component;
                // lua_isstring is also true for numbers, so a numeric argument 3 replaces the
                // label as well.
                if (LuaDLL.lua_isstring(L, 3))
                {
                    typename = LuaDLL.lua_tostring(L, 3);
                }

                LuaStatic.addGameObject2Lua(L, componentRet, typename);
                return 1;
            }
            catch (Exception e)
            {
                LuaStatic.traceback(L, e.ToString());
                LuaDLL.lua_error(L);
                return 1;
            }
        }

        /// <summary>
        /// Renumbers every UIPanel under the object so that they form a consecutive block of depths
        /// above a base value while keeping their relative order. It returns the highest depth
        /// given out, so the caller can stack more panels above it.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int BringUIPanelTopDepth(IntPtr L)
        {
            try
            {

                // 获取参数1，GameObject
                IntPtr udata = LuaDLL.lua_touserdata(L, 1);
                object obj = null;
                UnityEngine.GameObject gameObject = null;

                if (objs.TryGetValue(udata.ToInt64(), out obj))
                {
                    gameObject = (UnityEngine.GameObject)objs[udata.ToInt64()];
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }

                // lua_isnumber also accepts numeric strings, so "10" passes this check and
                // converts to 10, while nil or a table raises the message below.
                if (!LuaDLL.lua_isnumber(L, 2))
                {
                    LuaStatic.traceback(L, "BringUIPanelTopDepth #2 must be a integer");
                    LuaDLL.lua_error(L);
                    return 1;
                }

                var baseDepth = LuaDLL.lua_tointeger(L, 2);
                // The true argument includes panels that sit on inactive children.
                UIPanel[] childrenPanels = gameObject.GetComponentsInChildren<UIPanel>(true);
                var list = new List<UIPanel>(childrenPanels);
                // Sorting in ascending order of current depth means the lowest panel receives the
                // smallest new depth.
                list.Sort((p1, p2) => p1.depth < p2.depth ? -1 : 1);
                // The pre-increment hands out base+1 first. Example: with base 10 and panels at
                // depths 5, 3 and 8, sorting gives 3, 5, 8, which become 11, 12 and 13, and 13 is
                // pushed. With no panels nothing changes and the base, 10, is returned.
                foreach (var item in list)
                {
                    item.depth = ++baseDepth;
                }

                LuaDLL.lua_pushinteger(L, baseDepth);
                return 1;
            }
            catch (Exception e)
            {
                LuaStatic.traceback(L, e.ToString());
                LuaDLL.lua_error(L);
                return 1;
            }
        }

        /// <summary>
        /// Passes argument 2 as a boolean to LuaStatic.RenderHide, with nil counting as false. No
        /// values are returned.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int RenderHide(IntPtr L)
        {
            try
            {
                // 获取参数1，GameObject
                IntPtr udata = LuaDLL.lua_touserdata(L, 1);
                object obj = null;
                UnityEngine.GameObject gameObject = null;

                if (objs.TryGetValue(udata.ToInt64(), out obj))
                {
                    gameObject = (UnityEngine.GameObject)objs[udata.ToInt64()];
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }

                var isHide = LuaDLL.lua_toboolean(L, 2);
                LuaStatic.RenderHide(gameObject, isHide);
                return 0;
            }
            catch (Exception e)
            {
                LuaStatic.traceback(L, e.ToString());
                LuaDLL.lua_error(L);
                return 1;
            }
        }

        /// <summary>
        /// Collects renderers on the object and its children, including inactive GameObjects
        /// because of the true argument, but skips renderers whose enabled flag is false. The Lua
        /// array stays dense because count advances only for collected renderers.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetRenderersInChildren(IntPtr L)
        {
            try
            {
                // 获取参数1，GameObject
                IntPtr udata = LuaDLL.lua_touserdata(L, 1);
                object obj = null;
                UnityEngine.GameObject gameObject = null;

                if (objs.TryGetValue(udata.ToInt64(), out obj))
                {
                    gameObject = (UnityEngine.GameObject)objs[udata.ToInt64()];
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }

                UnityEngine.Renderer[] renderers = gameObject.GetComponentsInChildren<UnityEngine.Renderer>(true);
                LuaDLL.lua_newtable(L);
                int count = 0;
                for (int i = 0; i < renderers.Length; i++)
                {
                    UnityEngine.Renderer r = renderers[i];
                    if (r.enabled == false) //仅收集可见的renderer
                        continue;
                    // The label is chosen per renderer: MeshRenderer and SkinnedMeshRenderer keep
                    // their own names, and any other subclass falls back to "Renderer". Example:
                    // an enabled MeshRenderer, a disabled SkinnedMeshRenderer and an enabled
                    // LineRenderer give [1] = MeshRenderer wrapper and [2] = Renderer wrapper.
                    string name = "Renderer";
                    if (r is UnityEngine.MeshRenderer)
                    {
                        name = "MeshRenderer";
                    }
                    else if (r is UnityEngine.SkinnedMeshRenderer)
                    {
                        name = "SkinnedMeshRenderer";
                    }
                    LuaStatic.addGameObject2Lua(L, r, name);
                    // Same insert/settable sequence as FindGameObjectsWithTag: the key is placed
                    // under the value, then lua_settable stores both and pops them.
                    LuaDLL.lua_pushnumber(L, ++count);
                    LuaDLL.lua_insert(L, -2);
                    LuaDLL.lua_settable(L, -3);
                }

                return 1;
            }
            catch (Exception e)
            {
                LuaStatic.traceback(L, e.ToString());
                LuaDLL.lua_error(L);
                return 1;
            }
        }

        /// <summary>
        /// Returns an array of every component that LuaStatic.GetComponents finds on this object
        /// for the name in argument 2, each labelled with that same string. An empty result still
        /// pushes an empty table.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetComponents(IntPtr L)
        {
            try
            {
                // 获取参数1，GameObject
                IntPtr udata = LuaDLL.lua_touserdata(L, 1);
                object obj = null;
                UnityEngine.GameObject gameObject = null;

                if (objs.TryGetValue(udata.ToInt64(), out obj))
                {
                    gameObject = (UnityEngine.GameObject)objs[udata.ToInt64()];
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }

                string component = LuaDLL.lua_tostring(L, 2);         //参数2,name
                UnityEngine.Component[] componentRet = LuaStatic.GetComponents(gameObject, component);

                LuaDLL.lua_newtable(L);

                int i = 0;
                int n = 0;

                for (; i < componentRet.Length; i++)
                {
                    UnityEngine.Component com = componentRet[i];

                    LuaStatic.addGameObject2Lua(L, com, component);

                    LuaDLL.lua_pushnumber(L, ++n);
                    LuaDLL.lua_insert(L, -2);
                    LuaDLL.lua_settable(L, -3);
                }

                return 1;
            }
            catch (Exception e)
            {
                LuaStatic.traceback(L, e.ToString());
                LuaDLL.lua_error(L);
                return 1;
            }
        }

        /// <summary>
        /// Shared body for the two registered entries below. typeValue selects the search: a Type
        /// uses Unity's GetComponentsInChildren(Type, bool), while null defers to
        /// LuaStatic.GetComponentsInChildren with the name in argument 2. In both cases argument 2
        /// is the label on every wrapper. Because of its extra parameter, it is only reached
        /// through those entries.
        /// </summary>
        private static int GetComponentsInChildren(IntPtr L, Type typeValue)
        {
            try
            {
                // The stack height is taken before anything is pushed, so it counts only the
                // arguments Lua supplied.
                int paramCount = LuaDLL.lua_gettop(L);
                // 获取参数1，GameObject
                IntPtr udata = LuaDLL.lua_touserdata(L, 1);
                object obj = null;
                UnityEngine.GameObject gameObject = null;

                if (objs.TryGetValue(udata.ToInt64(), out obj))
                {
                    gameObject = (UnityEngine.GameObject)objs[udata.ToInt64()];
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }

                string component = LuaDLL.lua_tostring(L, 2);//参数2, name
                // inculdeInactive for third param;
                bool inculdeInactive = false;
                // Argument 3 is read only when Lua supplied at least three values; otherwise
                // inactive children are left out.
                if (paramCount >= 3)
                {
                    inculdeInactive = LuaDLL.lua_toboolean(L, 3);
                }

                // support typeValue is null condition.
                UnityEngine.Component[] componentRet = null;
                if (typeValue != null)
                {
                    // Unity's Type-based overload returns a Component[] whatever the concrete type
                    // searched for.
                    componentRet = gameObject.GetComponentsInChildren(typeValue, inculdeInactive);
                }
                else
                {
                    componentRet = LuaStatic.GetComponentsInChildren(gameObject, component, inculdeInactive);
                }

                LuaDLL.lua_newtable(L);

                int i = 0;
                int n = 0;

                for (; i < componentRet.Length; i++)
                {
                    UnityEngine.Component com = componentRet[i];

                    // The label is the argument 2 string, not the component's real class.
                    LuaStatic.addGameObject2Lua(L, com, component);

                    LuaDLL.lua_pushnumber(L, ++n);
                    LuaDLL.lua_insert(L, -2);
                    LuaDLL.lua_settable(L, -3);
                }

                return 1;
            }
            catch (Exception e)
            {
                LuaStatic.traceback(L, e.ToString());
                LuaDLL.lua_error(L);
                return 1;
            }
        }

        /// <summary>
        /// The name-based form: argument 2 is both the component name searched for and the label on
        /// each wrapper.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetComponentsInChildren(IntPtr L)
        {
            return GetComponentsInChildren(L, null);
        }

        /// <summary>
        /// Searches for AudioSource by Type, so argument 2 plays no part in the search. Argument 2
        /// is still read and becomes the label on each pushed wrapper, so Lua callers pass a name
        /// such as "AudioSource".
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetAudioSourceInChildren(IntPtr L)
        {
            return GetComponentsInChildren(L, typeof(UnityEngine.AudioSource));
        }

		/// <summary>
		/// The Transform members from here on share one preamble with two failure messages. A
		/// userdata address missing from objs raises "Lua traceback:", and an entry that fails
		/// Unity's null test, such as a destroyed object, raises "nullobj call". childCount counts
		/// direct children only.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_childCount(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

                LuaDLL.lua_pushinteger(L, gameObject.transform.childCount);
				return 1;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// Pushes the world rotation in degrees through LuaStatic.WriteVector3ToLua.
		/// set_eulerAngles reads the same kind of value back with ReadVector3FromLua.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_eulerAngles(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

                LuaStatic.WriteVector3ToLua(L, gameObject.transform.eulerAngles);
				return 1;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_eulerAngles(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

				// The new Vector3 is overwritten on the next line; the value that counts is the
				// one read from argument 2.
				UnityEngine.Vector3 value = new UnityEngine.Vector3();
				value = LuaStatic.ReadVector3FromLua(L, 2);
				gameObject.transform.eulerAngles = value;
				// Stores the same GameObject reference back under the same key, so the dictionary
				// entry keeps its value. The setters and methods below repeat this step.
				objs[udata.ToInt64()] = gameObject;

				return 0;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// forward is the world-space direction of the object's local z axis, a unit vector.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_forward(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

                LuaStatic.WriteVector3ToLua(L, gameObject.transform.forward);
				return 1;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// Assigning forward rotates the object so its z axis points along the given vector; the
		/// vector's length does not change the result.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_forward(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

				UnityEngine.Vector3 value = new UnityEngine.Vector3();
				value = LuaStatic.ReadVector3FromLua(L, 2);
				gameObject.transform.forward = value;
				objs[udata.ToInt64()] = gameObject;

				return 0;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// Unity sets hasChanged whenever the transform is modified and leaves clearing it to user
		/// code; set_hasChanged is how Lua resets it after checking.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_hasChanged(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

                LuaDLL.lua_pushboolean(L, gameObject.transform.hasChanged);
				return 1;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// Also uses lua_toboolean, so omitting argument 2 clears the flag.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_hasChanged(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

                gameObject.transform.hasChanged = LuaDLL.lua_toboolean(L, 2);
				objs[udata.ToInt64()] = gameObject;

				return 0;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// Rotation relative to the parent, in degrees, pushed as a vector.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_localEulerAngles(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

                LuaStatic.WriteVector3ToLua(L, gameObject.transform.localEulerAngles);
				return 1;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// Sets the parent-relative rotation from a vector of degrees; the world rotation follows
		/// from the parent's.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_localEulerAngles(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

				UnityEngine.Vector3 value = new UnityEngine.Vector3();
				value = LuaStatic.ReadVector3FromLua(L, 2);
				gameObject.transform.localEulerAngles = value;
				objs[udata.ToInt64()] = gameObject;

				return 0;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// Position relative to the parent; for a root object it equals the world position.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_localPosition(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

                LuaStatic.WriteVector3ToLua(L, gameObject.transform.localPosition);
				return 1;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// Sets the parent-relative position; the world position follows from the parent's
		/// transform.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_localPosition(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

				UnityEngine.Vector3 value = new UnityEngine.Vector3();
				value = LuaStatic.ReadVector3FromLua(L, 2);
				gameObject.transform.localPosition = value;
				objs[udata.ToInt64()] = gameObject;

				return 0;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// The rotation is pushed through addGameObject2Lua with the label "Quaternion" rather than
		/// as a vector. set_localRotation and set_rotation take a userdata of that kind and look it
		/// up in objs by address.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_localRotation(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

                LuaStatic.addGameObject2Lua(L, gameObject.transform.localRotation, "Quaternion");
				return 1;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_localRotation(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

				// A non-nil argument 2 must be a userdata whose address is a key in objs holding a
				// boxed Quaternion. A missing key throws KeyNotFoundException and a different
				// stored type throws InvalidCastException; the catch block turns either into a Lua
				// error.
				UnityEngine.Quaternion value = new UnityEngine.Quaternion();
				if (LuaDLL.lua_isnil(L, 2) == false)
				{
					IntPtr value_ptr = LuaDLL.lua_touserdata(L, 2);
					value = (UnityEngine.Quaternion)objs[value_ptr.ToInt64()];
				}
				gameObject.transform.localRotation = value;
				objs[udata.ToInt64()] = gameObject;

				return 0;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// Scale relative to the parent, pushed as a vector.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_localScale(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

                LuaStatic.WriteVector3ToLua(L, gameObject.transform.localScale);
				return 1;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// Sets the parent-relative scale, where each component of 1 keeps the authored size along
		/// that axis.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_localScale(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

				UnityEngine.Vector3 value = new UnityEngine.Vector3();
				value = LuaStatic.ReadVector3FromLua(L, 2);
				gameObject.transform.localScale = value;
				objs[udata.ToInt64()] = gameObject;

				return 0;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// Pushes the Matrix4x4 labelled "Matrix4x4". It maps points from this object's local space
		/// to world space and is the inverse of worldToLocalMatrix further down.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_localToWorldMatrix(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

                LuaStatic.addGameObject2Lua(L, gameObject.transform.localToWorldMatrix, "Matrix4x4");
				return 1;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// World-space scale. Unity's lossyScale is read-only, so only a getter is registered.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_lossyScale(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

                LuaStatic.WriteVector3ToLua(L, gameObject.transform.lossyScale);
				return 1;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// Returns the parent's GameObject rather than its Transform, which matches set_parent
		/// taking a GameObject. A root object passes null labelled "GameObject", unlike the
		/// component getters, which use an empty label for null.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_parent(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

				UnityEngine.Transform parent = gameObject.transform.parent;
                LuaStatic.addGameObject2Lua(L, parent != null ? parent.gameObject : null, "GameObject");
				return 1;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// Argument 2 is a GameObject userdata looked up in objs by address, and its Transform
		/// becomes the new parent; nil clears the parent and makes the object a root. Assigning
		/// Transform.parent keeps the object's world position, so its local values change.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_parent(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

				UnityEngine.Transform value = null;
				if (LuaDLL.lua_isnil(L, 2) == false)
				{
					IntPtr value_ptr = LuaDLL.lua_touserdata(L, 2);
					// The cast requires a GameObject entry; any other stored type throws
					// InvalidCastException, which the catch block reports.
					UnityEngine.GameObject tmp = (UnityEngine.GameObject)objs[value_ptr.ToInt64()];
					value = tmp.transform;
				}
				gameObject.transform.parent = value;
				objs[udata.ToInt64()] = gameObject;

				return 0;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// World-space position, pushed as a vector.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_position(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

				LuaStatic.WriteVector3ToLua(L, gameObject.transform.position);
				return 1;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// Sets the world-space position; the local position is recomputed against the parent.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_position(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

				UnityEngine.Vector3 value = new UnityEngine.Vector3();
				value = LuaStatic.ReadVector3FromLua(L, 2);
				gameObject.transform.position = value;
				objs[udata.ToInt64()] = gameObject;

				return 0;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// World-space direction of the local x axis.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_right(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

				LuaStatic.WriteVector3ToLua(L, gameObject.transform.right);
				return 1;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// Rotates the object so its local x axis points along the given vector.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_right(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

				UnityEngine.Vector3 value = new UnityEngine.Vector3();
				value = LuaStatic.ReadVector3FromLua(L, 2);
				gameObject.transform.right = value;
				objs[udata.ToInt64()] = gameObject;

				return 0;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// Transform.root is the topmost ancestor, or the transform itself when there is no parent,
		/// so a live object always yields a value. The root is pushed as its GameObject labelled
		/// "GameObject".
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_root(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

				if (gameObject.transform.root == null)
				{
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				}
				else
				{
					LuaStatic.addGameObject2Lua(L, gameObject.transform.root.gameObject, "GameObject");
				}
				return 1;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// World rotation, pushed as a Quaternion userdata in the same way as get_localRotation.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_rotation(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

				LuaStatic.addGameObject2Lua(L, gameObject.transform.rotation, "Quaternion");
				return 1;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// Same argument rules as set_localRotation, but the value replaces the world rotation and
		/// the local rotation is recomputed against the parent.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_rotation(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

				UnityEngine.Quaternion value = new UnityEngine.Quaternion();
				if (LuaDLL.lua_isnil(L, 2) == false)
				{
					IntPtr value_ptr = LuaDLL.lua_touserdata(L, 2);
					value = (UnityEngine.Quaternion)objs[value_ptr.ToInt64()];
				}
				gameObject.transform.rotation = value;
				objs[udata.ToInt64()] = gameObject;

				return 0;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// World-space direction of the local y axis.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_up(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

				LuaStatic.WriteVector3ToLua(L, gameObject.transform.up);
				return 1;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// Rotates the object so its local y axis points along the given vector.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_up(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

				UnityEngine.Vector3 value = new UnityEngine.Vector3();
				value = LuaStatic.ReadVector3FromLua(L, 2);
				gameObject.transform.up = value;
				objs[udata.ToInt64()] = gameObject;

				return 0;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// Pushes the world-to-local Matrix4x4, the inverse of localToWorldMatrix.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_worldToLocalMatrix(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

				LuaStatic.addGameObject2Lua(L, gameObject.transform.worldToLocalMatrix, "Matrix4x4");
				return 1;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// Unparents every direct child, turning each into a root object that keeps its world
		/// position. Nothing is returned to Lua.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int DetachChildren(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

				gameObject.transform.DetachChildren();
				objs[udata.ToInt64()] = gameObject;

				return 0;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// Argument 2 is a zero-based index passed straight to Transform.GetChild, which throws
		/// when the index falls outside 0..childCount-1; the catch turns that into a Lua error.
		/// Example: with childCount 2, index 1 returns the second child and index 2 raises an
		/// error. The child is pushed as its GameObject.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int GetChild(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

				int index = 0;
				index = LuaDLL.lua_tointeger(L, 2);
				UnityEngine.Transform child = gameObject.transform.GetChild(index);
				if (child == null)
				{
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				}
				else
				{
					LuaStatic.addGameObject2Lua(L, child.gameObject, "GameObject");
				}
				objs[udata.ToInt64()] = gameObject;

				return 1;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

        /// <summary>
        /// Converts a world-space point into this object's local space, applying position, rotation
        /// and scale; TransformPoint does the reverse. Example: for an object at (10, 0, 0) with no
        /// rotation and unit scale, the world point (12, 0, 0) becomes (2, 0, 0).
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int InverseTransformPoint(IntPtr L)
        {
            try
            {
                IntPtr udata = LuaDLL.lua_touserdata(L, 1);
                UnityEngine.GameObject gameObject = null;
                object obj = null;

                if (objs.TryGetValue(udata.ToInt64(), out obj))
                {
                    gameObject = (UnityEngine.GameObject)obj;

                    if (gameObject == null)
                    {
                        LuaStatic.traceback(L, "nullobj call");
                        LuaDLL.lua_error(L);
                        return 1;
                    }
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }

                UnityEngine.Vector3 position = new UnityEngine.Vector3();
                UnityEngine.Vector3 value = new UnityEngine.Vector3();
                value = LuaStatic.ReadVector3FromLua(L, 2);
                position = value;
                UnityEngine.Vector3 ret = gameObject.transform.InverseTransformPoint(position);
                LuaStatic.WriteVector3ToLua(L, ret);
                objs[udata.ToInt64()] = gameObject;

                return 1;
            }
            catch (Exception e)
            {
                string error = e.ToString();
                LuaStatic.traceback(L, error);
                LuaDLL.lua_error(L);
                return 1;
            }
        }

		/// <summary>
		/// Converts a world direction into a local direction using rotation only, so position and
		/// scale are ignored and the vector's length is kept.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int InverseTransformDirection(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

				UnityEngine.Vector3 direction = new UnityEngine.Vector3();
				UnityEngine.Vector3 value = new UnityEngine.Vector3();
                value = LuaStatic.ReadVector3FromLua(L, 2);
				direction = value;
				UnityEngine.Vector3 ret = gameObject.transform.InverseTransformDirection(direction);
                LuaStatic.WriteVector3ToLua(L, ret);
				objs[udata.ToInt64()] = gameObject;

				return 1;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// Argument 2 is the candidate ancestor, a GameObject userdata looked up in objs.
		/// Transform.IsChildOf is also true for deeper descendants and for the object itself, so
		/// IsChildOf(go, go) yields true.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int IsChildOf(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

				UnityEngine.GameObject gameObject1 = null;
				UnityEngine.GameObject value = null;
				if (LuaDLL.lua_isnil(L, 2) == false)
				{
					IntPtr value_ptr = LuaDLL.lua_touserdata(L, 2);
					value = (UnityEngine.GameObject)objs[value_ptr.ToInt64()];
				}
				gameObject1 = value;
				bool ret = gameObject.transform.IsChildOf(gameObject1.transform);
				LuaDLL.lua_pushboolean(L, ret);
				objs[udata.ToInt64()] = gameObject;

				return 1;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// Both arguments are read as vectors: argument 2 is the world point to face and argument 3
		/// the up hint. The forward axis ends up pointing at the point, and the up hint decides the
		/// roll around that axis.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int LookAt(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

				UnityEngine.Vector3 worldPosition = new UnityEngine.Vector3();
				UnityEngine.Vector3 value = new UnityEngine.Vector3();
                value = LuaStatic.ReadVector3FromLua(L, 2);
				worldPosition = value;
				UnityEngine.Vector3 worldUp = new UnityEngine.Vector3();
				UnityEngine.Vector3 value1 = new UnityEngine.Vector3();
                value1 = LuaStatic.ReadVector3FromLua(L, 3);
				worldUp = value1;
				gameObject.transform.LookAt(worldPosition, worldUp);
				objs[udata.ToInt64()] = gameObject;

				return 0;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Rotate(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

				UnityEngine.Vector3 eulerAngles = new UnityEngine.Vector3();
				UnityEngine.Vector3 value = new UnityEngine.Vector3();
                value = LuaStatic.ReadVector3FromLua(L, 2);
				eulerAngles = value;
				UnityEngine.Space relativeTo = 0;
				relativeTo = (UnityEngine.Space)LuaDLL.lua_tointeger(L, 3);
				gameObject.transform.Rotate(eulerAngles, relativeTo);
				objs[udata.ToInt64()] = gameObject;

				return 0;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// Argument 2 is the world-space pivot, argument 3 the axis and argument 4 the angle in
		/// degrees; both position and rotation change. Example: an object at (1, 0, 0) turned 90
		/// degrees about the y axis through the origin moves to about (0, 0, -1).
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int RotateAround(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

				UnityEngine.Vector3 point = new UnityEngine.Vector3();
				UnityEngine.Vector3 value = new UnityEngine.Vector3();
                value = LuaStatic.ReadVector3FromLua(L, 2);
				point = value;
				UnityEngine.Vector3 axis = new UnityEngine.Vector3();
				UnityEngine.Vector3 value1 = new UnityEngine.Vector3();
                value1 = LuaStatic.ReadVector3FromLua(L, 3);
				axis = value1;
				float angle = 0;
				angle = (float)LuaDLL.lua_tonumber(L, 4);
				gameObject.transform.RotateAround(point, axis, (float)angle);
				objs[udata.ToInt64()] = gameObject;

				return 0;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// Converts a local direction into a world direction using rotation only; the reverse of
		/// InverseTransformDirection.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int TransformDirection(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

				UnityEngine.Vector3 direction = new UnityEngine.Vector3();
				UnityEngine.Vector3 value = new UnityEngine.Vector3();
                value = LuaStatic.ReadVector3FromLua(L, 2);
				direction = value;
				UnityEngine.Vector3 ret = gameObject.transform.TransformDirection(direction);
                LuaStatic.WriteVector3ToLua(L, ret);
				objs[udata.ToInt64()] = gameObject;

				return 1;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

        /// <summary>
        /// Converts a local point into a world point. Example: for an object at (10, 0, 0) with
        /// scale 2 and no rotation, the local point (1, 0, 0) becomes (12, 0, 0).
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int TransformPoint(IntPtr L)
        {
            try
            {
                IntPtr udata = LuaDLL.lua_touserdata(L, 1);
                UnityEngine.GameObject gameObject = null;
                object obj = null;

                if (objs.TryGetValue(udata.ToInt64(), out obj))
                {
                    gameObject = (UnityEngine.GameObject)obj;

                    if (gameObject == null)
                    {
                        LuaStatic.traceback(L, "nullobj call");
                        LuaDLL.lua_error(L);
                        return 1;
                    }
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }

                UnityEngine.Vector3 position = new UnityEngine.Vector3();
                UnityEngine.Vector3 value = new UnityEngine.Vector3();
                value = LuaStatic.ReadVector3FromLua(L, 2);
                position = value;
                UnityEngine.Vector3 ret = gameObject.transform.TransformPoint(position);
                LuaStatic.WriteVector3ToLua(L, ret);
                objs[udata.ToInt64()] = gameObject;

                return 1;
            }
            catch (Exception e)
            {
                string error = e.ToString();
                LuaStatic.traceback(L, error);
                LuaDLL.lua_error(L);
                return 1;
            }
        }

		/// <summary>
		/// Argument 3 is cast to Space, where 0 is World and 1 is Self. Omitting it converts to 0,
		/// so the object moves along the world axes.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Translate(IntPtr L)
		{
			try
			{
				IntPtr udata = LuaDLL.lua_touserdata(L, 1);
				UnityEngine.GameObject gameObject = null;
				object obj = null;

				if (objs.TryGetValue(udata.ToInt64(), out obj))
				{
					gameObject = (UnityEngine.GameObject)obj;

					if (gameObject == null)
					{
						LuaStatic.traceback(L, "nullobj call");
						LuaDLL.lua_error(L);
						return 1;
					}
				}
				else
				{
					LuaStatic.traceback(L, "Lua traceback:");
					LuaDLL.lua_error(L);
					return 1;
				}

				UnityEngine.Vector3 translation = new UnityEngine.Vector3();
				UnityEngine.Vector3 value = new UnityEngine.Vector3();
                value = LuaStatic.ReadVector3FromLua(L, 2);
				translation = value;
				UnityEngine.Space relativeTo = 0;
				relativeTo = (UnityEngine.Space)LuaDLL.lua_tointeger(L, 3);
				gameObject.transform.Translate(translation, relativeTo);
				objs[udata.ToInt64()] = gameObject;

				return 0;
			}
			catch (Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}

		/// <summary>
		/// Uses Transform.Find, which matches direct children by name, accepts a slash-separated
		/// path for deeper ones and also finds inactive children. A miss pushes the null wrapper
		/// with an empty label instead of returning nothing as FindChild does.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int FindDirect(IntPtr L)
		{
			IntPtr udata = LuaDLL.lua_touserdata(L, 1);
			UnityEngine.GameObject gameObject = null;
			object obj = null;

			if (objs.TryGetValue(udata.ToInt64(), out obj))
			{
				gameObject = (UnityEngine.GameObject)obj;

				if (gameObject == null)
				{
					LuaStatic.traceback(L, "nullobj call");
					LuaDLL.lua_error(L);
					return 1;
				}
			}
			else
			{
				LuaStatic.traceback(L, "Lua traceback:");
				LuaDLL.lua_error(L);
				return 1;
			}

			string name = null;
			name = LuaDLL.lua_tostring(L, 2);
			UnityEngine.Transform transformRet = gameObject.transform.Find(name);
			string typename = "GameObject";
			if (transformRet == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, transformRet.gameObject, typename);
			}
			return 1;
		}
	}
}
