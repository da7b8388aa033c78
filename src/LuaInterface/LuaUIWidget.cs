/*
 * Exposes a UIWidget's properties and methods to Lua as C functions that share one calling
 * convention. Lua stack slot 1 holds the widget, later slots hold the arguments, and the int
 * return is the number of results pushed. Each instance wrapper resolves slot 1 through
 * Funcs.GetObj and raises a Lua error with a traceback if it is not a UIWidget. Otherwise it reads
 * the arguments with LuaDLL or LuaStatic readers, calls the widget, and pushes any result with the
 * matching writer. Register gathers the wrappers into one method table, publishes it as the global
 * mtUIWidget and sets it as the __index of mtpUIWidget. SetMtLink must run after Register and
 * after the global mtpUIRect exists, since it chains mtUIWidget to mtpUIRect and builds the global
 * UIWidget through the Lua function createcstable.
 */
using System;

namespace LuaInterface
{
	public class LuaUIWidget
	{
		/// <summary>
		/// Holds the same dictionary instance as LuaStatic.objs, keyed by a userdata address
		/// widened to a 64-bit integer. In this class only get_isnil reads it, to tell whether a
		/// Lua handle still has an entry.
		/// </summary>
		public static readonly System.Collections.Generic.Dictionary<long,object> objs = LuaStatic.objs;

		/// <summary>
		/// The attribute marks the static method as a native lua_CFunction callback, which
		/// ahead-of-time compiled platforms need before Register can hand the method to Lua through
		/// lua_pushstdcallcfunction.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_drawRegion(System.IntPtr L)
		{
			// Slot 1 is the self argument of a Lua colon call. The 'as' cast turns both a null
			// result and an object of another type into null, so both take the error path below.
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			// traceback attaches the Lua call stack to the message before lua_error raises it, so
			// a script that calls a widget member on the wrong value can see where the call came
			// from.
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// drawRegion is a Vector4 and goes to Lua as whatever single value WriteVector4ToLua
			// pushes, which matches the return count of 1.
			LuaStatic.WriteVector4ToLua(L, obj.drawRegion);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_drawRegion(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			UnityEngine.Vector4 v;
			v = default(UnityEngine.Vector4);
			// ReadVector4FromLua reads slot 2, the first argument after self, and its result is
			// cast to Vector4 before it is assigned.
			v = (UnityEngine.Vector4)LuaStatic.ReadVector4FromLua(L, 2);
			obj.drawRegion = v;
			// Setters push nothing, so they return 0 and the Lua call yields no values.
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_pivotOffset(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// pivotOffset is read-only from Lua, because Register adds a getter and no setter for
			// it.
			LuaStatic.WriteVector2ToLua(L, obj.pivotOffset);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_width(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// width goes to Lua as a plain integer.
			LuaDLL.lua_pushinteger(L, obj.width);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_width(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// lua_tointeger gives 0 when slot 2 is not a number or a numeric string, so set_width
			// with a missing argument sets width to 0. The result is narrowed to int.
			obj.width = (int)LuaDLL.lua_tointeger(L, 2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_height(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			LuaDLL.lua_pushinteger(L, obj.height);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_height(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// The same conversion rules as set_width apply here, so a non-numeric argument sets
			// height to 0.
			obj.height = (int)LuaDLL.lua_tointeger(L, 2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_color(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// The color goes through addGameObject2Lua under the type name Color, the path used
			// below for reference objects such as Material, and not through a vector writer.
			LuaStatic.addGameObject2Lua(L, obj.color, "Color");
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_color(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// nil in slot 2 resets color to default(Color), whose four components are all zero.
			// Any other value must be a Color as returned by Funcs.GetObj, because the unboxing
			// cast throws for anything else.
			if (!LuaDLL.lua_isnil(L, 2))
				obj.color = (UnityEngine.Color)Funcs.GetObj(L, 2);
			else
				obj.color = default(UnityEngine.Color);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_alpha(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// alpha is pushed as a Lua number, so Lua sees the float widened to a double.
			LuaDLL.lua_pushnumber(L, obj.alpha);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_alpha(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// lua_tonumber gives 0 for a non-numeric slot 2, and the double is narrowed to float
			// before it is assigned.
			obj.alpha = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isVisible(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// isVisible is read-only from Lua and comes back as a Lua boolean.
			LuaDLL.lua_pushboolean(L, obj.isVisible);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_hasVertices(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			LuaDLL.lua_pushboolean(L, obj.hasVertices);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_modelGameObject(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// A null modelGameObject is still handed to addGameObject2Lua, with no object and no
			// type name, so the getter always returns one value. The getters for material,
			// mainTexture, shader, panel, geometry and drawCall follow the same pattern.
			if(obj.modelGameObject == null) LuaStatic.addGameObject2Lua(L, null, string.Empty);
			else LuaStatic.addGameObject2Lua(L,obj.modelGameObject, "GameObject");
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_modelGameObject(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// An explicit nil clears the reference. Any other value is cast straight to
			// GameObject, so an object of another bound type throws InvalidCastException instead
			// of being ignored.
			if (!LuaDLL.lua_isnil(L, 2))
				obj.modelGameObject = (UnityEngine.GameObject)Funcs.GetObj(L, 2);
			else
				obj.modelGameObject = null;
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_IsLayerChanglable(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// IsLayerChanglable is read-only and is pushed under its name as spelled in UIWidget.
			LuaDLL.lua_pushboolean(L, obj.IsLayerChanglable);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_rawPivot(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// rawPivot is an enum and crosses to Lua as its underlying integer, so scripts work
			// with the numeric values of UIWidget.Pivot.
			LuaDLL.lua_pushinteger(L, (int)obj.rawPivot);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_rawPivot(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// The integer is cast back to UIWidget.Pivot unchanged. C# allows this cast for any
			// integer, including values that match no named member.
			obj.rawPivot = (UIWidget.Pivot)LuaDLL.lua_tointeger(L, 2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_pivot(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// pivot is wrapped separately from rawPivot with the same integer mapping. Any
			// difference in how the widget treats the two is decided inside UIWidget.
			LuaDLL.lua_pushinteger(L, (int)obj.pivot);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_pivot(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// As in set_rawPivot, a non-numeric slot 2 becomes 0 and then the Pivot member with
			// value 0.
			obj.pivot = (UIWidget.Pivot)LuaDLL.lua_tointeger(L, 2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_depth(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// depth crosses as a plain integer in both directions.
			LuaDLL.lua_pushinteger(L, obj.depth);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_depth(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// A missing or non-numeric depth argument sets depth to 0.
			obj.depth = (int)LuaDLL.lua_tointeger(L, 2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_raycastDepth(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// raycastDepth has a getter only.
			LuaDLL.lua_pushinteger(L, obj.raycastDepth);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_localCorners(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// localCorners is read once, and the length of that array decides how many entries the
			// table gets.
			UnityEngine.Vector3[] o = obj.localCorners;
			int i = 0;
			// Creates the result table. It stays below every later push and is the single value
			// returned.
			LuaDLL.lua_newtable (L);
			foreach (var v in o)
			{
				// The stack goes from [table] to [table, vector], which relies on the writer
				// pushing exactly one value.
				LuaStatic.WriteVector3ToLua(L, v);
				++i;
				// i is incremented before it is pushed, so keys start at 1 as in a Lua sequence.
				// Four corners give keys 1, 2, 3 and 4.
				LuaDLL.lua_pushnumber (L, i);
				// lua_insert moves the key below the vector, giving [table, key, vector], the
				// order lua_settable expects.
				LuaDLL.lua_insert (L, -2);
				// Stores table[key] = vector and pops both, leaving the table on top for the next
				// pass. An empty array returns an empty table.
				LuaDLL.lua_settable (L, -3);
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_localSize(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// localSize has no setter and is returned as a Vector2 value.
			LuaStatic.WriteVector2ToLua(L, obj.localSize);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_localCenter(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// localCenter is a Vector3 written by the same writer used for the corner arrays.
			LuaStatic.WriteVector3ToLua(L, obj.localCenter);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_worldCorners(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// This uses the same 1-based table-building loop as get_localCorners, applied to the
			// world-space corner array.
			UnityEngine.Vector3[] o = obj.worldCorners;
			int i = 0;
			LuaDLL.lua_newtable (L);
			foreach (var v in o)
			{
				LuaStatic.WriteVector3ToLua(L, v);
				++i;
				LuaDLL.lua_pushnumber (L, i);
				LuaDLL.lua_insert (L, -2);
				LuaDLL.lua_settable (L, -3);
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_worldCenter(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// worldCenter is pushed as a single Vector3 value.
			LuaStatic.WriteVector3ToLua(L, obj.worldCenter);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_drawingDimensions(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// drawingDimensions is read-only and goes through the same Vector4 writer as
			// drawRegion and border.
			LuaStatic.WriteVector4ToLua(L, obj.drawingDimensions);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_material(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// A null material is pushed with no object. A non-null one is tagged with the type
			// name Material.
			if(obj.material == null) LuaStatic.addGameObject2Lua(L, null, string.Empty);
			else LuaStatic.addGameObject2Lua(L,obj.material, "Material");
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_material(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// nil clears the material. Any other value must cast to UnityEngine.Material or the
			// call throws.
			if (!LuaDLL.lua_isnil(L, 2))
				obj.material = (UnityEngine.Material)Funcs.GetObj(L, 2);
			else
				obj.material = null;
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_mainTexture(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// A null mainTexture is pushed with no object. A non-null one is tagged Texture,
			// whatever its concrete subclass.
			if(obj.mainTexture == null) LuaStatic.addGameObject2Lua(L, null, string.Empty);
			else LuaStatic.addGameObject2Lua(L,obj.mainTexture, "Texture");
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_mainTexture(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// The cast accepts any object whose type derives from UnityEngine.Texture.
			if (!LuaDLL.lua_isnil(L, 2))
				obj.mainTexture = (UnityEngine.Texture)Funcs.GetObj(L, 2);
			else
				obj.mainTexture = null;
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_shader(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// The shader getter follows the same null and non-null pattern as the material getter.
			if(obj.shader == null) LuaStatic.addGameObject2Lua(L, null, string.Empty);
			else LuaStatic.addGameObject2Lua(L,obj.shader, "Shader");
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_shader(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// nil clears the shader. Any other value is cast to Shader.
			if (!LuaDLL.lua_isnil(L, 2))
				obj.shader = (UnityEngine.Shader)Funcs.GetObj(L, 2);
			else
				obj.shader = null;
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_relativeSize(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// relativeSize is read-only and returned as a Vector2.
			LuaStatic.WriteVector2ToLua(L, obj.relativeSize);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_hasBoxCollider(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// hasBoxCollider is read-only and comes back as a Lua boolean.
			LuaDLL.lua_pushboolean(L, obj.hasBoxCollider);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_minWidth(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// minWidth and minHeight below have getters only.
			LuaDLL.lua_pushinteger(L, obj.minWidth);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_minHeight(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			LuaDLL.lua_pushinteger(L, obj.minHeight);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_border(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// border goes out as a Vector4.
			LuaStatic.WriteVector4ToLua(L, obj.border);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_border(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			UnityEngine.Vector4 v;
			v = default(UnityEngine.Vector4);
			// The border is read from slot 2 with the same Vector4 reader as set_drawRegion.
			v = (UnityEngine.Vector4)LuaStatic.ReadVector4FromLua(L, 2);
			obj.border = v;
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_autoResizeBoxCollider(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// autoResizeBoxCollider comes back as a Lua boolean.
			LuaDLL.lua_pushboolean(L, obj.autoResizeBoxCollider);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_autoResizeBoxCollider(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// lua_toboolean treats only nil and false as false. The number 0 or an empty string in
			// slot 2 sets the flag to true, and a missing argument sets it to false.
			obj.autoResizeBoxCollider = LuaDLL.lua_toboolean(L,2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_hideIfOffScreen(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			LuaDLL.lua_pushboolean(L, obj.hideIfOffScreen);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_hideIfOffScreen(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// This follows the same truthiness rules as set_autoResizeBoxCollider.
			obj.hideIfOffScreen = LuaDLL.lua_toboolean(L,2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_keepAspectRatio(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// keepAspectRatio is an AspectRatioSource enum and crosses to Lua as its integer
			// value.
			LuaDLL.lua_pushinteger(L, (int)obj.keepAspectRatio);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_keepAspectRatio(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// The integer from slot 2 is cast to UIWidget.AspectRatioSource unchanged, with 0 for
			// a non-numeric argument.
			obj.keepAspectRatio = (UIWidget.AspectRatioSource)LuaDLL.lua_tointeger(L,2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_aspectRatio(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// aspectRatio goes to Lua as a number.
			LuaDLL.lua_pushnumber(L, obj.aspectRatio);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_aspectRatio(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// A non-numeric slot 2 sets aspectRatio to 0.
			obj.aspectRatio = (float)LuaDLL.lua_tonumber(L,2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_panel(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// The panel is tagged with the type name UIPanel when it is present.
			if(obj.panel == null) LuaStatic.addGameObject2Lua(L, null, string.Empty);
			else LuaStatic.addGameObject2Lua(L,obj.panel, "UIPanel");
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_panel(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// nil detaches the panel reference. Any other value must cast to UIPanel.
			if (!LuaDLL.lua_isnil(L, 2))
				obj.panel = (UIPanel)Funcs.GetObj(L, 2);
			else
				obj.panel = null;
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_geometry(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// geometry is tagged UIGeometry when it is non-null.
			if(obj.geometry == null) LuaStatic.addGameObject2Lua(L, null, string.Empty);
			else LuaStatic.addGameObject2Lua(L,obj.geometry, "UIGeometry");
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_geometry(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// nil clears geometry. Any other value must cast to UIGeometry.
			if (!LuaDLL.lua_isnil(L, 2))
				obj.geometry = (UIGeometry)Funcs.GetObj(L, 2);
			else
				obj.geometry = null;
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_fillGeometry(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// fillGeometry goes to Lua as a boolean.
			LuaDLL.lua_pushboolean(L, obj.fillGeometry);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_fillGeometry(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// This follows the same truthiness rules as set_autoResizeBoxCollider.
			obj.fillGeometry = LuaDLL.lua_toboolean(L,2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_drawCall(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// drawCall is tagged UIDrawCall when it is non-null.
			if(obj.drawCall == null) LuaStatic.addGameObject2Lua(L, null, string.Empty);
			else LuaStatic.addGameObject2Lua(L,obj.drawCall, "UIDrawCall");
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_drawCall(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// nil clears drawCall. Any other value must cast to UIDrawCall.
			if (!LuaDLL.lua_isnil(L, 2))
				obj.drawCall = (UIDrawCall)Funcs.GetObj(L, 2);
			else
				obj.drawCall = null;
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int SetDimensions(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// Slots 2 and 3 are passed in that order as SetDimensions' two int arguments. Each
			// becomes 0 when it is not numeric, so a call with only one argument passes 0 as the
			// second.
			int v0 = 0;
			v0 = (int)LuaDLL.lua_tointeger(L,2);
			int v1 = 0;
			v1 = (int)LuaDLL.lua_tointeger(L,3);
			obj.SetDimensions(v0,v1);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int GetSides(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// Slot 2 is an optional Transform. nil passes null to GetSides, and any other value is
			// cast to Transform.
			UnityEngine.Transform v0;
			v0 = default(UnityEngine.Transform);
			if (!LuaDLL.lua_isnil(L, 2))
				v0 = (UnityEngine.Transform)Funcs.GetObj(L, 2);
			else
				v0 = null;
			// The returned array is copied into a 1-based Lua table of vectors, using the same
			// insert and settable sequence as get_localCorners.
			UnityEngine.Vector3[] o = obj.GetSides(v0);
			int i = 0;
			LuaDLL.lua_newtable (L);
			foreach (var v in o)
			{
				LuaStatic.WriteVector3ToLua(L, v);
				++i;
				LuaDLL.lua_pushnumber (L, i);
				LuaDLL.lua_insert (L, -2);
				LuaDLL.lua_settable (L, -3);
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int CalculateFinalAlpha(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// The integer in slot 2 is passed on as CalculateFinalAlpha's argument, and the float
			// result is returned as a Lua number.
			int v0 = 0;
			v0 = (int)LuaDLL.lua_tointeger(L,2);
			float o = obj.CalculateFinalAlpha(v0);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Invalidate(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			bool v0 = false;
			// Slot 2 becomes Invalidate's bool argument under Lua truthiness, so omitting it
			// passes false.
			v0 = LuaDLL.lua_toboolean(L,2);
			obj.Invalidate(v0);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int CalculateCumulativeAlpha(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			int v0 = 0;
			// This has the same argument and result handling as CalculateFinalAlpha.
			v0 = (int)LuaDLL.lua_tointeger(L,2);
			float o = obj.CalculateCumulativeAlpha(v0);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int SetRect(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// Slots 2 through 5 map in order to SetRect's four float parameters. Each missing or
			// non-numeric slot becomes 0, and every double is narrowed to float.
			float v0 = 0f;
			v0 = (float)LuaDLL.lua_tonumber(L,2);
			float v1 = 0f;
			v1 = (float)LuaDLL.lua_tonumber(L,3);
			float v2 = 0f;
			v2 = (float)LuaDLL.lua_tonumber(L,4);
			float v3 = 0f;
			v3 = (float)LuaDLL.lua_tonumber(L,5);
			obj.SetRect(v0,v1,v2,v3);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int ResizeCollider(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// Wrappers that take no argument beyond self, such as this one, forward the call and
			// return 0 results.
			obj.ResizeCollider();
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int FullCompareFunc(System.IntPtr L)
		{
			// This comparer is static, so there is no self and no null check that raises an error.
			// Slots 1 and 2 are the two widgets, nil becomes null, and UIWidget.FullCompareFunc
			// decides how nulls order.
			UIWidget a;
			if (!LuaDLL.lua_isnil(L, 1))
				a = (UIWidget)Funcs.GetObj(L, 1);
			else
				a = null;
			UIWidget b;
			if (!LuaDLL.lua_isnil(L, 2))
				b = (UIWidget)Funcs.GetObj(L, 2);
			else
				b = null;
			int ret = UIWidget.FullCompareFunc(a,b);
			// The comparer's int result is pushed to Lua unchanged, sign included.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int PanelCompareFunc(System.IntPtr L)
		{
			// PanelCompareFunc uses the same nil-to-null argument handling as FullCompareFunc and
			// delegates to UIWidget.PanelCompareFunc.
			UIWidget a;
			if (!LuaDLL.lua_isnil(L, 1))
				a = (UIWidget)Funcs.GetObj(L, 1);
			else
				a = null;
			UIWidget b;
			if (!LuaDLL.lua_isnil(L, 2))
				b = (UIWidget)Funcs.GetObj(L, 2);
			else
				b = null;
			int ret = UIWidget.PanelCompareFunc(a,b);
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int CalculateBounds(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// Bounds is a struct, so o can never be null and no null branch is needed, unlike in
			// CreatePanel.
			UnityEngine.Bounds o = obj.CalculateBounds();
			// The type name defaults to the runtime name of the struct, Bounds. A string in slot 2
			// replaces it, and because lua_isstring is also true for numbers, a number there
			// becomes the name through lua_tostring.
			string bName = o.GetType().Name;
			if (LuaDLL.lua_isstring(L, 2))
				bName = LuaDLL.lua_tostring(L, 2);
			LuaStatic.addGameObject2Lua(L, o, bName);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int CalculateBounds_2(System.IntPtr L)
		{
			// This second overload of CalculateBounds is registered under its own key, since each
			// name in the Lua table maps to one function.
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			UnityEngine.Transform v0;
			v0 = default(UnityEngine.Transform);
			// nil in slot 2 passes a null Transform to the overload.
			if (!LuaDLL.lua_isnil(L, 2))
				v0 = (UnityEngine.Transform)Funcs.GetObj(L, 2);
			else
				v0 = null;
			UnityEngine.Bounds o = obj.CalculateBounds(v0);
			string bName = o.GetType().Name;
			// Slot 2 holds the Transform here, so the optional type-name override moves to slot 3.
			if (LuaDLL.lua_isstring(L, 3))
				bName = LuaDLL.lua_tostring(L, 3);
			LuaStatic.addGameObject2Lua(L, o, bName);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int SetDirty(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// SetDirty, MarkAsChanged, CheckLayer, ParentHasChanged and MakePixelPerfect all take
			// only self and return no values.
			obj.SetDirty();
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int MarkAsChanged(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			obj.MarkAsChanged();
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int CreatePanel(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			// CreatePanel may return null, so the default name is taken only from a non-null
			// panel.
			UIPanel o = obj.CreatePanel();
			string bName = (o != null) ? o.GetType().Name : string.Empty;
			if (LuaDLL.lua_isstring(L, 2))
				bName = LuaDLL.lua_tostring(L, 2);
			// A null panel is still pushed, with no object, and any name from slot 2 is ignored.
			// The call therefore always returns exactly one value.
			if(o == null) LuaStatic.addGameObject2Lua(L, null, string.Empty);
			else LuaStatic.addGameObject2Lua(L, o, bName);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int CheckLayer(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			obj.CheckLayer();
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int ParentHasChanged(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			obj.ParentHasChanged();
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int UpdateVisibility(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			bool v0 = false;
			// Slots 2 and 3 become UpdateVisibility's two bool arguments in order under Lua
			// truthiness, and its bool result is pushed back.
			v0 = LuaDLL.lua_toboolean(L,2);
			bool v1 = false;
			v1 = LuaDLL.lua_toboolean(L,3);
			bool ret = obj.UpdateVisibility(v0,v1);
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int UpdateTransform(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			int v0 = 0;
			// The int in slot 2 goes to UpdateTransform, whose bool result is returned.
			v0 = (int)LuaDLL.lua_tointeger(L,2);
			bool ret = obj.UpdateTransform(v0);
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int UpdateGeometry(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			int v0 = 0;
			// This mirrors UpdateTransform: an int argument in and a bool result out.
			v0 = (int)LuaDLL.lua_tointeger(L,2);
			bool ret = obj.UpdateGeometry(v0);
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int MakePixelPerfect(System.IntPtr L)
		{
			UIWidget obj = Funcs.GetObj(L, 1) as UIWidget;
			if(obj == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
			obj.MakePixelPerfect();
			return 0;
		}



		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isnil(System.IntPtr L)
		{
			// Unlike the other wrappers, this reads slot 1 as a raw userdata pointer instead of
			// going through Funcs.GetObj, and it never raises an error, so a script can call it on
			// any handle.
			System.IntPtr p = LuaDLL.lua_touserdata(L,1);
			UIWidget obj = null;
			object o = null;
			// The pointer's address is the key into the shared objs map, and a handle with no
			// entry reports true.
			if (objs.TryGetValue(p.ToInt64(), out o))
			{
				// The cast throws if the entry holds something other than a UIWidget. The pushed
				// value is whether the stored object compares equal to null under the == operator
				// in effect for UIWidget.
				obj = (UIWidget)o;
				LuaDLL.lua_pushboolean(L, obj == null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}

		/// <summary>
		/// Every wrapper is stored under a key identical to its C# method name. The Lua stack is
		/// the same height on exit as on entry.
		/// </summary>
		public static void Register(System.IntPtr L)
		{
			// The method table sits at -1 between steps. Each push below puts a function on top,
			// so the table is at -2 when lua_setfield stores and pops that function.
			LuaDLL.lua_newtable(L);

			LuaDLL.lua_pushstdcallcfunction(L, get_drawRegion);
			LuaDLL.lua_setfield(L, -2, "get_drawRegion");

			LuaDLL.lua_pushstdcallcfunction(L, set_drawRegion);
			LuaDLL.lua_setfield(L, -2, "set_drawRegion");

			LuaDLL.lua_pushstdcallcfunction(L, get_pivotOffset);
			LuaDLL.lua_setfield(L, -2, "get_pivotOffset");

			LuaDLL.lua_pushstdcallcfunction(L, get_width);
			LuaDLL.lua_setfield(L, -2, "get_width");

			LuaDLL.lua_pushstdcallcfunction(L, set_width);
			LuaDLL.lua_setfield(L, -2, "set_width");

			LuaDLL.lua_pushstdcallcfunction(L, get_height);
			LuaDLL.lua_setfield(L, -2, "get_height");

			LuaDLL.lua_pushstdcallcfunction(L, set_height);
			LuaDLL.lua_setfield(L, -2, "set_height");

			LuaDLL.lua_pushstdcallcfunction(L, get_color);
			LuaDLL.lua_setfield(L, -2, "get_color");

			LuaDLL.lua_pushstdcallcfunction(L, set_color);
			LuaDLL.lua_setfield(L, -2, "set_color");

			LuaDLL.lua_pushstdcallcfunction(L, get_alpha);
			LuaDLL.lua_setfield(L, -2, "get_alpha");

			LuaDLL.lua_pushstdcallcfunction(L, set_alpha);
			LuaDLL.lua_setfield(L, -2, "set_alpha");

			LuaDLL.lua_pushstdcallcfunction(L, get_isVisible);
			LuaDLL.lua_setfield(L, -2, "get_isVisible");

			LuaDLL.lua_pushstdcallcfunction(L, get_hasVertices);
			LuaDLL.lua_setfield(L, -2, "get_hasVertices");

			LuaDLL.lua_pushstdcallcfunction(L, get_modelGameObject);
			LuaDLL.lua_setfield(L, -2, "get_modelGameObject");

			LuaDLL.lua_pushstdcallcfunction(L, set_modelGameObject);
			LuaDLL.lua_setfield(L, -2, "set_modelGameObject");

			LuaDLL.lua_pushstdcallcfunction(L, get_IsLayerChanglable);
			LuaDLL.lua_setfield(L, -2, "get_IsLayerChanglable");

			LuaDLL.lua_pushstdcallcfunction(L, get_rawPivot);
			LuaDLL.lua_setfield(L, -2, "get_rawPivot");

			LuaDLL.lua_pushstdcallcfunction(L, set_rawPivot);
			LuaDLL.lua_setfield(L, -2, "set_rawPivot");

			LuaDLL.lua_pushstdcallcfunction(L, get_pivot);
			LuaDLL.lua_setfield(L, -2, "get_pivot");

			LuaDLL.lua_pushstdcallcfunction(L, set_pivot);
			LuaDLL.lua_setfield(L, -2, "set_pivot");

			LuaDLL.lua_pushstdcallcfunction(L, get_depth);
			LuaDLL.lua_setfield(L, -2, "get_depth");

			LuaDLL.lua_pushstdcallcfunction(L, set_depth);
			LuaDLL.lua_setfield(L, -2, "set_depth");

			LuaDLL.lua_pushstdcallcfunction(L, get_raycastDepth);
			LuaDLL.lua_setfield(L, -2, "get_raycastDepth");

			LuaDLL.lua_pushstdcallcfunction(L, get_localCorners);
			LuaDLL.lua_setfield(L, -2, "get_localCorners");

			LuaDLL.lua_pushstdcallcfunction(L, get_localSize);
			LuaDLL.lua_setfield(L, -2, "get_localSize");

			LuaDLL.lua_pushstdcallcfunction(L, get_localCenter);
			LuaDLL.lua_setfield(L, -2, "get_localCenter");

			LuaDLL.lua_pushstdcallcfunction(L, get_worldCorners);
			LuaDLL.lua_setfield(L, -2, "get_worldCorners");

			LuaDLL.lua_pushstdcallcfunction(L, get_worldCenter);
			LuaDLL.lua_setfield(L, -2, "get_worldCenter");

			LuaDLL.lua_pushstdcallcfunction(L, get_drawingDimensions);
			LuaDLL.lua_setfield(L, -2, "get_drawingDimensions");

			LuaDLL.lua_pushstdcallcfunction(L, get_material);
			LuaDLL.lua_setfield(L, -2, "get_material");

			LuaDLL.lua_pushstdcallcfunction(L, set_material);
			LuaDLL.lua_setfield(L, -2, "set_material");

			LuaDLL.lua_pushstdcallcfunction(L, get_mainTexture);
			LuaDLL.lua_setfield(L, -2, "get_mainTexture");

			LuaDLL.lua_pushstdcallcfunction(L, set_mainTexture);
			LuaDLL.lua_setfield(L, -2, "set_mainTexture");

			LuaDLL.lua_pushstdcallcfunction(L, get_shader);
			LuaDLL.lua_setfield(L, -2, "get_shader");

			LuaDLL.lua_pushstdcallcfunction(L, set_shader);
			LuaDLL.lua_setfield(L, -2, "set_shader");

			LuaDLL.lua_pushstdcallcfunction(L, get_relativeSize);
			LuaDLL.lua_setfield(L, -2, "get_relativeSize");

			LuaDLL.lua_pushstdcallcfunction(L, get_hasBoxCollider);
			LuaDLL.lua_setfield(L, -2, "get_hasBoxCollider");

			LuaDLL.lua_pushstdcallcfunction(L, get_minWidth);
			LuaDLL.lua_setfield(L, -2, "get_minWidth");

			LuaDLL.lua_pushstdcallcfunction(L, get_minHeight);
			LuaDLL.lua_setfield(L, -2, "get_minHeight");

			LuaDLL.lua_pushstdcallcfunction(L, get_border);
			LuaDLL.lua_setfield(L, -2, "get_border");

			LuaDLL.lua_pushstdcallcfunction(L, set_border);
			LuaDLL.lua_setfield(L, -2, "set_border");

			LuaDLL.lua_pushstdcallcfunction(L, get_autoResizeBoxCollider);
			LuaDLL.lua_setfield(L, -2, "get_autoResizeBoxCollider");

			LuaDLL.lua_pushstdcallcfunction(L, set_autoResizeBoxCollider);
			LuaDLL.lua_setfield(L, -2, "set_autoResizeBoxCollider");

			LuaDLL.lua_pushstdcallcfunction(L, get_hideIfOffScreen);
			LuaDLL.lua_setfield(L, -2, "get_hideIfOffScreen");

			LuaDLL.lua_pushstdcallcfunction(L, set_hideIfOffScreen);
			LuaDLL.lua_setfield(L, -2, "set_hideIfOffScreen");

			LuaDLL.lua_pushstdcallcfunction(L, get_keepAspectRatio);
			LuaDLL.lua_setfield(L, -2, "get_keepAspectRatio");

			LuaDLL.lua_pushstdcallcfunction(L, set_keepAspectRatio);
			LuaDLL.lua_setfield(L, -2, "set_keepAspectRatio");

			LuaDLL.lua_pushstdcallcfunction(L, get_aspectRatio);
			LuaDLL.lua_setfield(L, -2, "get_aspectRatio");

			LuaDLL.lua_pushstdcallcfunction(L, set_aspectRatio);
			LuaDLL.lua_setfield(L, -2, "set_aspectRatio");

			LuaDLL.lua_pushstdcallcfunction(L, get_panel);
			LuaDLL.lua_setfield(L, -2, "get_panel");

			LuaDLL.lua_pushstdcallcfunction(L, set_panel);
			LuaDLL.lua_setfield(L, -2, "set_panel");

			LuaDLL.lua_pushstdcallcfunction(L, get_geometry);
			LuaDLL.lua_setfield(L, -2, "get_geometry");

			LuaDLL.lua_pushstdcallcfunction(L, set_geometry);
			LuaDLL.lua_setfield(L, -2, "set_geometry");

			LuaDLL.lua_pushstdcallcfunction(L, get_fillGeometry);
			LuaDLL.lua_setfield(L, -2, "get_fillGeometry");

			LuaDLL.lua_pushstdcallcfunction(L, set_fillGeometry);
			LuaDLL.lua_setfield(L, -2, "set_fillGeometry");

			LuaDLL.lua_pushstdcallcfunction(L, get_drawCall);
			LuaDLL.lua_setfield(L, -2, "get_drawCall");

			LuaDLL.lua_pushstdcallcfunction(L, set_drawCall);
			LuaDLL.lua_setfield(L, -2, "set_drawCall");

			LuaDLL.lua_pushstdcallcfunction(L, SetDimensions);
			LuaDLL.lua_setfield(L, -2, "SetDimensions");

			LuaDLL.lua_pushstdcallcfunction(L, GetSides);
			LuaDLL.lua_setfield(L, -2, "GetSides");

			LuaDLL.lua_pushstdcallcfunction(L, CalculateFinalAlpha);
			LuaDLL.lua_setfield(L, -2, "CalculateFinalAlpha");

			LuaDLL.lua_pushstdcallcfunction(L, Invalidate);
			LuaDLL.lua_setfield(L, -2, "Invalidate");

			LuaDLL.lua_pushstdcallcfunction(L, CalculateCumulativeAlpha);
			LuaDLL.lua_setfield(L, -2, "CalculateCumulativeAlpha");

			LuaDLL.lua_pushstdcallcfunction(L, SetRect);
			LuaDLL.lua_setfield(L, -2, "SetRect");

			LuaDLL.lua_pushstdcallcfunction(L, ResizeCollider);
			LuaDLL.lua_setfield(L, -2, "ResizeCollider");

			LuaDLL.lua_pushstdcallcfunction(L, FullCompareFunc);
			LuaDLL.lua_setfield(L, -2, "FullCompareFunc");

			LuaDLL.lua_pushstdcallcfunction(L, PanelCompareFunc);
			LuaDLL.lua_setfield(L, -2, "PanelCompareFunc");

			LuaDLL.lua_pushstdcallcfunction(L, CalculateBounds);
			LuaDLL.lua_setfield(L, -2, "CalculateBounds");

			LuaDLL.lua_pushstdcallcfunction(L, CalculateBounds_2);
			LuaDLL.lua_setfield(L, -2, "CalculateBounds_2");

			LuaDLL.lua_pushstdcallcfunction(L, SetDirty);
			LuaDLL.lua_setfield(L, -2, "SetDirty");

			LuaDLL.lua_pushstdcallcfunction(L, MarkAsChanged);
			LuaDLL.lua_setfield(L, -2, "MarkAsChanged");

			LuaDLL.lua_pushstdcallcfunction(L, CreatePanel);
			LuaDLL.lua_setfield(L, -2, "CreatePanel");

			LuaDLL.lua_pushstdcallcfunction(L, CheckLayer);
			LuaDLL.lua_setfield(L, -2, "CheckLayer");

			LuaDLL.lua_pushstdcallcfunction(L, ParentHasChanged);
			LuaDLL.lua_setfield(L, -2, "ParentHasChanged");

			LuaDLL.lua_pushstdcallcfunction(L, UpdateVisibility);
			LuaDLL.lua_setfield(L, -2, "UpdateVisibility");

			LuaDLL.lua_pushstdcallcfunction(L, UpdateTransform);
			LuaDLL.lua_setfield(L, -2, "UpdateTransform");

			LuaDLL.lua_pushstdcallcfunction(L, UpdateGeometry);
			LuaDLL.lua_setfield(L, -2, "UpdateGeometry");

			LuaDLL.lua_pushstdcallcfunction(L, MakePixelPerfect);
			LuaDLL.lua_setfield(L, -2, "MakePixelPerfect");

			// get_isnil goes into the same table, so scripts can test a handle without running
			// into the null-object error of the other wrappers.
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");

			// unbind is served by a shared LuaStatic function rather than a UIWidget wrapper.
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");

			// A copy is pushed because lua_setglobal pops its value, and the original is still
			// needed for the __index step.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUIWidget");

			// mtpUIWidget is a new table whose __index is the method table, so a value with
			// mtpUIWidget as its metatable finds the wrappers by name.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUIWidget");
			// Pops the method table, which returns the stack to its height on entry.
			LuaDLL.lua_pop(L, 1);
		}

		/// <summary>
		/// This relies on mtUIWidget from Register and on the global mtpUIRect set elsewhere. If
		/// either is missing when this runs, the link and the UIWidget global are built on nil.
		/// </summary>
		public static void SetMtLink(System.IntPtr L)
		{
			// Sets mtpUIRect as the metatable of mtUIWidget, which pops mtpUIRect. A name missing
			// from the UIWidget method table is then looked up through mtpUIRect's __index.
			LuaDLL.lua_getglobal(L, "mtUIWidget");
			LuaDLL.lua_getglobal(L, "mtpUIRect");
			LuaDLL.lua_setmetatable(L, -2);

			// The stack is now [mtUIWidget]. This new table, holding name and the __gc hook, ends
			// up as the global UIWidget.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UIWidget");
			LuaDLL.lua_setfield(L, -2, "name");
			// __gc makes the collector call LuaStatic.GameObjectGC for a value that has this table
			// as its metatable.
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");

			// After this and the next push the stack is [mtUIWidget, info, new, createcstable].
			// Each pushvalue of -4 copies a different value because the stack grows by one each
			// time: first mtUIWidget, then info, then the new table.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// Calls createcstable(mtUIWidget, info, new) and keeps no results. pcall removes the
			// function and its three arguments, and catches any error instead of letting it
			// propagate.
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// Pops the new table and makes it the metatable of the info table below it.
			LuaDLL.lua_setmetatable(L, -2);
			// Pops the info table into the global UIWidget.
			LuaDLL.lua_setglobal(L, "UIWidget");

			// Pops mtUIWidget, leaving the stack as it was on entry.
			LuaDLL.lua_pop(L, 1);
		}
	}
}
