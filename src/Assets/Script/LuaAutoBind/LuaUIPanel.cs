/*
 * Bridges UIPanel objects to Lua scripts through static lua_CFunction callbacks. Each callback
 * reads its arguments from the Lua stack, calls the matching UIPanel member and pushes any result;
 * instance members expect the panel as argument 1. The return value is the number of values
 * pushed. Register collects every callback into one table, stored as the global mtUIPanel and
 * wrapped by mtpUIPanel, whose __index points back at it. SetMtLink runs afterwards to chain
 * lookups on to mtpUIRect and to publish a global UIPanel table built by the Lua function
 * createcstable.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LuaInterface;
namespace LuaInterface {
/// <summary>
/// Holds no instance state: the constructor is empty and every other member is static, so callers
/// never need an instance.
/// </summary>
public class LuaUIPanel {
	public LuaUIPanel()
	{
	}
	/// <summary>
	/// Refers to the same dictionary instance as LuaStatic.objs, since readonly fixes only the
	/// reference, so get_isnil sees entries added elsewhere. Keys are userdata addresses widened to
	/// long.
	/// </summary>
	public static readonly Dictionary<long,object> objs = LuaStatic.objs;
	/// <summary>
	/// Each instance wrapper starts the same way. Argument 1 is converted with an as-cast, so a
	/// missing object and an object of another type both become null. That case is reported with a
	/// "nullobj call" traceback and lua_error before any panel member is touched.
	/// </summary>
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_showInPanelTool(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			// With standard Lua, lua_error unwinds and does not return to this method, so the
			// return that follows is reached only if control does come back.
			LuaDLL.lua_error(L);
			return 1;
		}
		// Returning 1 tells Lua that the single value on top of the stack, the pushed boolean, is
		// the result of the call.
		LuaDLL.lua_pushboolean(L, o.showInPanelTool);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  set_showInPanelTool(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// lua_toboolean follows Lua truthiness: nil and false give false, and any other value,
		// including 0, gives true. So set_showInPanelTool(p, 0) turns the flag on. Returning 0
		// means the setter yields no values to Lua.
		o.showInPanelTool = LuaDLL.lua_toboolean(L, 2);
		return (0);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_generateNormals(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushboolean(L, o.generateNormals);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  set_generateNormals(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		o.generateNormals = LuaDLL.lua_toboolean(L, 2);
		return (0);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_widgetsAreStatic(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushboolean(L, o.widgetsAreStatic);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  set_widgetsAreStatic(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		o.widgetsAreStatic = LuaDLL.lua_toboolean(L, 2);
		return (0);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_cullWhileDragging(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushboolean(L, o.cullWhileDragging);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  set_cullWhileDragging(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		o.cullWhileDragging = LuaDLL.lua_toboolean(L, 2);
		return (0);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_alwaysOnScreen(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushboolean(L, o.alwaysOnScreen);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  set_alwaysOnScreen(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		o.alwaysOnScreen = LuaDLL.lua_toboolean(L, 2);
		return (0);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_anchorOffset(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// anchorOffset crosses as a plain boolean both ways, under the same truthiness rule as the
		// other flag setters.
		LuaDLL.lua_pushboolean(L, o.anchorOffset);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  set_anchorOffset(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		o.anchorOffset = LuaDLL.lua_toboolean(L, 2);
		return (0);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_renderQueue(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// The enum travels to Lua as its underlying integer, and set_renderQueue casts the integer
		// back. A C# enum cast accepts any integer, including one that matches no named member.
		LuaDLL.lua_pushinteger(L, (int)o.renderQueue);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  set_renderQueue(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// With standard Lua, lua_tointeger gives 0 for a value that is neither a number nor a
		// numeric string. A nil argument 2 therefore assigns the RenderQueue value whose
		// underlying number is 0.
		o.renderQueue = (UIPanel.RenderQueue)(LuaDLL.lua_tointeger(L, 2));
		return (0);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_startingRenderQueue(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushinteger(L, o.startingRenderQueue);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  set_startingRenderQueue(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		o.startingRenderQueue = (int)(LuaDLL.lua_tointeger(L, 2));
		return (0);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_nextUnusedDepth(IntPtr L)
	{
		// Reads a static member, so this getter never looks at argument 1 and has no null check;
		// Lua can call it without a panel.
		LuaDLL.lua_pushinteger(L, UIPanel.nextUnusedDepth);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_canBeAnchored(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// canBeAnchored has no set_ entry in Register. The same holds for width, height,
		// halfPixelOffset, usedForUI, drawCallOffset, parentPanel, clipCount, both clipping flags,
		// finalClipRegion, the corner arrays, root and nextUnusedDepth, which are read-only from
		// Lua.
		LuaDLL.lua_pushboolean(L, o.canBeAnchored);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_alpha(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// alpha leaves as a Lua number, and set_alpha narrows the incoming number to float. A
		// value such as 0.1 set from Lua therefore reads back as the nearest float, not the exact
		// decimal.
		LuaDLL.lua_pushnumber(L, o.alpha);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  set_alpha(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		o.alpha = (float)(LuaDLL.lua_tonumber(L, 2));
		return (0);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_depth(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushinteger(L, o.depth);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  set_depth(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		o.depth = (int)(LuaDLL.lua_tointeger(L, 2));
		return (0);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_sortingOrder(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushinteger(L, o.sortingOrder);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  set_sortingOrder(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		o.sortingOrder = (int)(LuaDLL.lua_tointeger(L, 2));
		return (0);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_width(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// width and height are pushed as numbers. Lua changes the panel's rectangle through
		// SetRect, which takes four numbers.
		LuaDLL.lua_pushnumber(L, o.width);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_height(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushnumber(L, o.height);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_halfPixelOffset(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushboolean(L, o.halfPixelOffset);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_usedForUI(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushboolean(L, o.usedForUI);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_drawCallOffset(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// Returning 1 relies on WriteVector3ToLua leaving exactly one value on the stack for the
		// vector.
		LuaStatic.WriteVector3ToLua(L, o.drawCallOffset);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_clipping(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// clipping uses the same integer-to-enum scheme as renderQueue, here with
		// UIDrawCall.Clipping, and the same cast rule applies in set_clipping.
		LuaDLL.lua_pushinteger(L, (int)o.clipping);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  set_clipping(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		o.clipping = (UIDrawCall.Clipping)(LuaDLL.lua_tointeger(L, 2));
		return (0);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_parentPanel(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// A null parent is not pushed as nil directly. It goes through addGameObject2Lua with an
		// empty type name, so Lua receives whatever that helper produces for null, and the call
		// still returns one value. A real parent is bound under the fixed name "UIPanel".
		if(o.parentPanel == null)
		{
			LuaStatic.addGameObject2Lua(L,null,string.Empty);
		}
		else
		{
			LuaStatic.addGameObject2Lua(L,o.parentPanel,"UIPanel");
		}
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_clipCount(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushinteger(L, o.clipCount);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_hasClipping(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushboolean(L, o.hasClipping);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_hasCumulativeClipping(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushboolean(L, o.hasCumulativeClipping);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_clipOffset(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// clipOffset and clipSoftness cross as Vector2 through the LuaStatic vector helpers;
		// baseClipRegion and finalClipRegion use the Vector4 helpers.
		LuaStatic.WriteVector2ToLua(L, o.clipOffset);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  set_clipOffset(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// lv is default-initialised and copied into v, then v is overwritten by the value read
		// from argument 2. The default never reaches the panel; only the vector read from Lua is
		// assigned.
		UnityEngine.Vector2 v, lv = default(UnityEngine.Vector2);
		v = lv;
		v = (UnityEngine.Vector2)LuaStatic.ReadVector2FromLua(L, 2);
		o.clipOffset = v;
		return (0);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_baseClipRegion(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// baseClipRegion can be read and written, but the related finalClipRegion below has only a
		// getter.
		LuaStatic.WriteVector4ToLua(L, o.baseClipRegion);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  set_baseClipRegion(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		UnityEngine.Vector4 v, lv = default(UnityEngine.Vector4);
		v = lv;
		v = (UnityEngine.Vector4)LuaStatic.ReadVector4FromLua(L, 2);
		o.baseClipRegion = v;
		return (0);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_finalClipRegion(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaStatic.WriteVector4ToLua(L, o.finalClipRegion);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_clipSoftness(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaStatic.WriteVector2ToLua(L, o.clipSoftness);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  set_clipSoftness(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		UnityEngine.Vector2 v, lv = default(UnityEngine.Vector2);
		v = lv;
		v = (UnityEngine.Vector2)LuaStatic.ReadVector2FromLua(L, 2);
		o.clipSoftness = v;
		return (0);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_localCorners(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// Builds a 1-based Lua array. ptop counts entries. Each vector is pushed, then its index.
		// lua_insert(-2) swaps them so the stack reads table, key, value, and lua_settable(-3)
		// stores t[key] = value and pops both, leaving only the table. Four corners give t[1] to
		// t[4] in the array's order.
		int ptop = 0;
		LuaDLL.lua_newtable(L);
		foreach(UnityEngine.Vector3  v in o.localCorners)
		{
			LuaStatic.WriteVector3ToLua(L, v);
			ptop ++;
			LuaDLL.lua_pushnumber(L,ptop);
			// Without this swap, lua_settable would take the vector as the key and the index as
			// the value.
			LuaDLL.lua_insert(L,-2);
			LuaDLL.lua_settable(L,-3);
		}
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_worldCorners(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// worldCorners goes through the same push, swap and settable loop as get_localCorners, so
		// it too yields a 1-based table.
		int ptop = 0;
		LuaDLL.lua_newtable(L);
		foreach(UnityEngine.Vector3  v in o.worldCorners)
		{
			LuaStatic.WriteVector3ToLua(L, v);
			ptop ++;
			LuaDLL.lua_pushnumber(L,ptop);
			LuaDLL.lua_insert(L,-2);
			LuaDLL.lua_settable(L,-3);
		}
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_root(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// A null root takes the same empty-name path as a null parent panel. Otherwise the object
		// is bound under the fixed name "UIRoot".
		if(o.root == null)
		{
			LuaStatic.addGameObject2Lua(L,null,string.Empty);
		}
		else
		{
			LuaStatic.addGameObject2Lua(L,o.root,"UIRoot");
		}
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  GetSides(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// A nil argument 2 passes null to GetSides. Any other value goes through a hard cast, so a
		// non-Transform object throws InvalidCastException, whereas argument 1 only turns into
		// null.
		UnityEngine.Transform a1 = null;
		if(!LuaDLL.lua_isnil(L,2))
		{
			a1 = ((UnityEngine.Transform)Funcs.GetObj(L,2));
		}
		else
		{
			a1 = null;
		}
		// The returned array is turned into a 1-based Lua table with the same key and value swap
		// as get_localCorners.
		UnityEngine.Vector3[] rb = o.GetSides(a1);
		int ptop = 0;
		LuaDLL.lua_newtable(L);
		foreach(UnityEngine.Vector3  v in rb)
		{
			LuaStatic.WriteVector3ToLua(L, v);
			ptop ++;
			LuaDLL.lua_pushnumber(L,ptop);
			LuaDLL.lua_insert(L,-2);
			LuaDLL.lua_settable(L,-3);
		}
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  Invalidate(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		bool a1 = false;
		// An omitted argument 2 reads as nil, so Invalidate(p) passes false.
		a1 = LuaDLL.lua_toboolean(L,2);
		o.Invalidate(a1);
		return (0);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  CalculateFinalAlpha(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		int a1;
		// A non-numeric or missing argument 2 becomes 0 through lua_tointeger, so
		// CalculateFinalAlpha(p) is evaluated with 0.
		a1 = (int)(LuaDLL.lua_tointeger(L,2));
		float rb = o.CalculateFinalAlpha(a1);
		LuaDLL.lua_pushnumber(L, rb);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  SetRect(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// Arguments 2 to 5 are read in order and passed by position. lua_tonumber gives 0 for
		// anything non-numeric, so SetRect(p, 10, 20) calls SetRect(10, 20, 0, 0).
		float a1 = 0;
		a1 = (float)LuaDLL.lua_tonumber(L,2);
		float a2 = 0;
		a2 = (float)LuaDLL.lua_tonumber(L,3);
		float a3 = 0;
		a3 = (float)LuaDLL.lua_tonumber(L,4);
		float a4 = 0;
		a4 = (float)LuaDLL.lua_tonumber(L,5);
		o.SetRect((float)a1,(float)a2,(float)a3,(float)a4);
		return (0);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  IsVisibleRect(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// Reads four Vector3 values from arguments 2 to 5 and calls the four-point IsVisible
		// overload. IsVisiblePoint and IsVisibleWidget reach the one-argument overloads, so the
		// three distinct Lua names choose what C# overload resolution would.
		UnityEngine.Vector3 a1, a1lv = default(UnityEngine.Vector3);
		a1 = a1lv;
		a1 = LuaStatic.ReadVector3FromLua(L, 2);
		UnityEngine.Vector3 a2, a2lv = default(UnityEngine.Vector3);
		a2 = a2lv;
		a2 = LuaStatic.ReadVector3FromLua(L, 3);
		UnityEngine.Vector3 a3, a3lv = default(UnityEngine.Vector3);
		a3 = a3lv;
		a3 = LuaStatic.ReadVector3FromLua(L, 4);
		UnityEngine.Vector3 a4, a4lv = default(UnityEngine.Vector3);
		a4 = a4lv;
		a4 = LuaStatic.ReadVector3FromLua(L, 5);
		bool rb = o.IsVisible(a1,a2,a3,a4);
		LuaDLL.lua_pushboolean(L, rb);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  IsVisiblePoint(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		UnityEngine.Vector3 a1, a1lv = default(UnityEngine.Vector3);
		a1 = a1lv;
		a1 = LuaStatic.ReadVector3FromLua(L, 2);
		bool rb = o.IsVisible(a1);
		LuaDLL.lua_pushboolean(L, rb);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  IsVisibleWidget(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// nil becomes a null widget handed straight to IsVisible. Any other value is hard-cast, so
		// a non-UIWidget throws InvalidCastException.
		UIWidget a1 = null;
		if(!LuaDLL.lua_isnil(L,2))
		{
			a1 = ((UIWidget)Funcs.GetObj(L,2));
		}
		else
		{
			a1 = null;
		}
		bool rb = o.IsVisible(a1);
		LuaDLL.lua_pushboolean(L, rb);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  Affects(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		UIWidget a1 = null;
		if(!LuaDLL.lua_isnil(L,2))
		{
			a1 = ((UIWidget)Funcs.GetObj(L,2));
		}
		else
		{
			a1 = null;
		}
		// Pushes the bool from Affects as the single result. Argument 2 follows the same
		// nil-or-hard-cast rule as IsVisibleWidget.
		bool rb = o.Affects(a1);
		LuaDLL.lua_pushboolean(L, rb);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  SetDirty(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// SetDirty, ParentHasChanged, SortWidgets and Refresh push nothing and return 0, so in Lua
		// these calls evaluate to no values.
		o.SetDirty();
		return (0);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  ParentHasChanged(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		o.ParentHasChanged();
		return (0);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  SortWidgets(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		o.SortWidgets();
		return (0);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  FindDrawCall(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		UIWidget a1 = null;
		if(!LuaDLL.lua_isnil(L,2))
		{
			a1 = ((UIWidget)Funcs.GetObj(L,2));
		}
		else
		{
			a1 = null;
		}
		UIDrawCall rb = o.FindDrawCall(a1);
		// The name used to bind the draw call defaults to its runtime type name, and a string in
		// argument 3 overrides it. lua_isstring is also true for numbers, and lua_tostring
		// converts such a number to its string form. When rb is null, the empty-name path is taken
		// regardless.
		string f = (null != rb) ? rb.GetType().Name:string.Empty;;
		if(LuaDLL.lua_isstring(L, 3))
		{
			f =LuaDLL.lua_tostring(L, 3);
		}
		if(rb == null)
		{
			LuaStatic.addGameObject2Lua(L,null,string.Empty);
		}
		else
		{
			LuaStatic.addGameObject2Lua(L,rb,f);
		}
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  AddWidget(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		UIWidget a1 = null;
		if(!LuaDLL.lua_isnil(L,2))
		{
			a1 = ((UIWidget)Funcs.GetObj(L,2));
		}
		else
		{
			a1 = null;
		}
		// AddWidget and RemoveWidget pass a nil argument through as null and hard-cast anything
		// else to UIWidget.
		o.AddWidget(a1);
		return (0);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  RemoveWidget(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		UIWidget a1 = null;
		if(!LuaDLL.lua_isnil(L,2))
		{
			a1 = ((UIWidget)Funcs.GetObj(L,2));
		}
		else
		{
			a1 = null;
		}
		o.RemoveWidget(a1);
		return (0);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  Refresh(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		o.Refresh();
		return (0);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  CalculateConstrainOffset(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// Arguments 2 and 3 are read as Vector2 values, and the Vector3 offset from
		// CalculateConstrainOffset is pushed as the one result.
		UnityEngine.Vector2 a1, a1lv = default(UnityEngine.Vector2);
		a1 = a1lv;
		a1 = (UnityEngine.Vector2)LuaStatic.ReadVector2FromLua(L, 2);
		UnityEngine.Vector2 a2, a2lv = default(UnityEngine.Vector2);
		a2 = a2lv;
		a2  = (UnityEngine.Vector2)LuaStatic.ReadVector2FromLua(L,3);
		UnityEngine.Vector3 rb;
		rb = o.CalculateConstrainOffset(a1,a2);
		LuaStatic.WriteVector3ToLua(L, rb);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  ConstrainTargetToBounds(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		UnityEngine.Transform a1 = null;
		if(!LuaDLL.lua_isnil(L,2))
		{
			a1 = ((UnityEngine.Transform)Funcs.GetObj(L,2));
		}
		else
		{
			a1 = null;
		}
		// Argument 3 follows Lua truthiness, so an omitted value passes false; the bool result is
		// pushed back.
		bool a2 = false;
		a2 = LuaDLL.lua_toboolean(L,3);
		bool rb;
		rb = o.ConstrainTargetToBounds(a1,a2);
		LuaDLL.lua_pushboolean(L, rb);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  Find(IntPtr L)
	{
		// Find is static. Argument 1 is a Transform rather than a panel, so there is no nullobj
		// check, and nil passes null to UIPanel.Find. An optional string in argument 2 overrides
		// the binding name, as in FindDrawCall.
		UnityEngine.Transform a1 = null;
		if(!LuaDLL.lua_isnil(L,1))
		{
			a1 = ((UnityEngine.Transform)Funcs.GetObj(L,1));
		}
		else
		{
			a1 = null;
		}
		UIPanel rb = UIPanel.Find(a1);
		string d = (null != rb) ? rb.GetType().Name:string.Empty;;
		if(LuaDLL.lua_isstring(L, 2))
		{
			d =LuaDLL.lua_tostring(L, 2);
		}
		if(rb == null)
		{
			LuaStatic.addGameObject2Lua(L,null,string.Empty);
		}
		else
		{
			LuaStatic.addGameObject2Lua(L,rb,d);
		}
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  FindEx(IntPtr L)
	{
		// FindEx reads the bool at argument 2, so its override name moves to argument 3.
		// FindByLayer also reads an integer at argument 3, so its name moves to 4, as in
		// FindByLayer(t, true, 5, "UIPanel").
		UnityEngine.Transform a1 = null;
		if(!LuaDLL.lua_isnil(L,1))
		{
			a1 = ((UnityEngine.Transform)Funcs.GetObj(L,1));
		}
		else
		{
			a1 = null;
		}
		bool a2 = false;
		a2 = LuaDLL.lua_toboolean(L,2);
		UIPanel rb = UIPanel.Find(a1,a2);
		string d = (null != rb) ? rb.GetType().Name:string.Empty;;
		if(LuaDLL.lua_isstring(L, 3))
		{
			d =LuaDLL.lua_tostring(L, 3);
		}
		if(rb == null)
		{
			LuaStatic.addGameObject2Lua(L,null,string.Empty);
		}
		else
		{
			LuaStatic.addGameObject2Lua(L,rb,d);
		}
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  FindByLayer(IntPtr L)
	{
		UnityEngine.Transform a1 = null;
		if(!LuaDLL.lua_isnil(L,1))
		{
			a1 = ((UnityEngine.Transform)Funcs.GetObj(L,1));
		}
		else
		{
			a1 = null;
		}
		bool a2 = false;
		a2 = LuaDLL.lua_toboolean(L,2);
		int a3;
		a3 = (int)(LuaDLL.lua_tointeger(L,3));
		UIPanel rb = UIPanel.Find(a1,a2,a3);
		string e = (null != rb) ? rb.GetType().Name:string.Empty;;
		if(LuaDLL.lua_isstring(L, 4))
		{
			e =LuaDLL.lua_tostring(L, 4);
		}
		if(rb == null)
		{
			LuaStatic.addGameObject2Lua(L,null,string.Empty);
		}
		else
		{
			LuaStatic.addGameObject2Lua(L,rb,e);
		}
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  GetViewSize(IntPtr L)
	{
		UIPanel o = Funcs.GetObj(L,1) as UIPanel;

		if(o == null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		UnityEngine.Vector2 rb;
		rb = o.GetViewSize();
		LuaStatic.WriteVector2ToLua(L, rb);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  CompareFunc(IntPtr L)
	{
		// Static comparison of two panels. Either argument may be nil and is then passed as null;
		// other values are hard-cast to UIPanel. The integer from UIPanel.CompareFunc is pushed
		// unchanged.
		UIPanel a1 = null;
		if(!LuaDLL.lua_isnil(L,1))
		{
			a1 = ((UIPanel)Funcs.GetObj(L,1));
		}
		else
		{
			a1 = null;
		}
		UIPanel a2 = null;
		if(!LuaDLL.lua_isnil(L,2))
		{
			a2 = ((UIPanel)Funcs.GetObj(L,2));
		}
		else
		{
			a2 = null;
		}
		int rb;
		rb = UIPanel.CompareFunc(a1,a2);
		LuaDLL.lua_pushinteger(L, rb);
		return (1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int  get_isnil(IntPtr L)
	{
		// Looks up the raw userdata address from argument 1 in the shared objs map. An address
		// with no entry reports true; with standard Lua that includes a non-userdata argument, for
		// which lua_touserdata gives a null pointer. A found entry reports whether the stored
		// panel compares equal to null.
		IntPtr ptr =  LuaDLL.lua_touserdata(L,1);
		UIPanel o = null;
		object oo = null;
		if(objs.TryGetValue(ptr.ToInt64(),out oo))
		{
			// A hard cast, so an entry that holds some other type throws InvalidCastException here
			// instead of reporting true.
			o = (UIPanel)oo;
			LuaDLL.lua_pushboolean(L, o == null);
		}
		else
		{
			LuaDLL.lua_pushboolean(L, true);
		}
		return (1);
	}

	public static void Register(IntPtr L)
	{
		// The methods table stays just below the top. Each callback is pushed, then
		// lua_setfield(-2) stores it under its own name and pops it, so the table is on top again
		// before the next pair.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_showInPanelTool));
		LuaDLL.lua_setfield(L, -2, "get_showInPanelTool");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.set_showInPanelTool));
		LuaDLL.lua_setfield(L, -2, "set_showInPanelTool");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_generateNormals));
		LuaDLL.lua_setfield(L, -2, "get_generateNormals");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.set_generateNormals));
		LuaDLL.lua_setfield(L, -2, "set_generateNormals");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_widgetsAreStatic));
		LuaDLL.lua_setfield(L, -2, "get_widgetsAreStatic");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.set_widgetsAreStatic));
		LuaDLL.lua_setfield(L, -2, "set_widgetsAreStatic");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_cullWhileDragging));
		LuaDLL.lua_setfield(L, -2, "get_cullWhileDragging");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.set_cullWhileDragging));
		LuaDLL.lua_setfield(L, -2, "set_cullWhileDragging");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_alwaysOnScreen));
		LuaDLL.lua_setfield(L, -2, "get_alwaysOnScreen");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.set_alwaysOnScreen));
		LuaDLL.lua_setfield(L, -2, "set_alwaysOnScreen");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_anchorOffset));
		LuaDLL.lua_setfield(L, -2, "get_anchorOffset");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.set_anchorOffset));
		LuaDLL.lua_setfield(L, -2, "set_anchorOffset");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_renderQueue));
		LuaDLL.lua_setfield(L, -2, "get_renderQueue");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.set_renderQueue));
		LuaDLL.lua_setfield(L, -2, "set_renderQueue");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_startingRenderQueue));
		LuaDLL.lua_setfield(L, -2, "get_startingRenderQueue");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.set_startingRenderQueue));
		LuaDLL.lua_setfield(L, -2, "set_startingRenderQueue");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_nextUnusedDepth));
		LuaDLL.lua_setfield(L, -2, "get_nextUnusedDepth");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_canBeAnchored));
		LuaDLL.lua_setfield(L, -2, "get_canBeAnchored");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_alpha));
		LuaDLL.lua_setfield(L, -2, "get_alpha");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.set_alpha));
		LuaDLL.lua_setfield(L, -2, "set_alpha");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_depth));
		LuaDLL.lua_setfield(L, -2, "get_depth");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.set_depth));
		LuaDLL.lua_setfield(L, -2, "set_depth");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_sortingOrder));
		LuaDLL.lua_setfield(L, -2, "get_sortingOrder");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.set_sortingOrder));
		LuaDLL.lua_setfield(L, -2, "set_sortingOrder");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_width));
		LuaDLL.lua_setfield(L, -2, "get_width");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_height));
		LuaDLL.lua_setfield(L, -2, "get_height");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_halfPixelOffset));
		LuaDLL.lua_setfield(L, -2, "get_halfPixelOffset");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_usedForUI));
		LuaDLL.lua_setfield(L, -2, "get_usedForUI");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_drawCallOffset));
		LuaDLL.lua_setfield(L, -2, "get_drawCallOffset");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_clipping));
		LuaDLL.lua_setfield(L, -2, "get_clipping");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.set_clipping));
		LuaDLL.lua_setfield(L, -2, "set_clipping");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_parentPanel));
		LuaDLL.lua_setfield(L, -2, "get_parentPanel");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_clipCount));
		LuaDLL.lua_setfield(L, -2, "get_clipCount");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_hasClipping));
		LuaDLL.lua_setfield(L, -2, "get_hasClipping");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_hasCumulativeClipping));
		LuaDLL.lua_setfield(L, -2, "get_hasCumulativeClipping");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_clipOffset));
		LuaDLL.lua_setfield(L, -2, "get_clipOffset");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.set_clipOffset));
		LuaDLL.lua_setfield(L, -2, "set_clipOffset");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_baseClipRegion));
		LuaDLL.lua_setfield(L, -2, "get_baseClipRegion");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.set_baseClipRegion));
		LuaDLL.lua_setfield(L, -2, "set_baseClipRegion");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_finalClipRegion));
		LuaDLL.lua_setfield(L, -2, "get_finalClipRegion");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_clipSoftness));
		LuaDLL.lua_setfield(L, -2, "get_clipSoftness");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.set_clipSoftness));
		LuaDLL.lua_setfield(L, -2, "set_clipSoftness");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_localCorners));
		LuaDLL.lua_setfield(L, -2, "get_localCorners");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_worldCorners));
		LuaDLL.lua_setfield(L, -2, "get_worldCorners");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_root));
		LuaDLL.lua_setfield(L, -2, "get_root");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.GetSides));
		LuaDLL.lua_setfield(L, -2, "GetSides");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.Invalidate));
		LuaDLL.lua_setfield(L, -2, "Invalidate");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.CalculateFinalAlpha));
		LuaDLL.lua_setfield(L, -2, "CalculateFinalAlpha");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.SetRect));
		LuaDLL.lua_setfield(L, -2, "SetRect");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.IsVisibleRect));
		LuaDLL.lua_setfield(L, -2, "IsVisibleRect");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.IsVisiblePoint));
		LuaDLL.lua_setfield(L, -2, "IsVisiblePoint");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.IsVisibleWidget));
		LuaDLL.lua_setfield(L, -2, "IsVisibleWidget");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.Affects));
		LuaDLL.lua_setfield(L, -2, "Affects");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.SetDirty));
		LuaDLL.lua_setfield(L, -2, "SetDirty");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.ParentHasChanged));
		LuaDLL.lua_setfield(L, -2, "ParentHasChanged");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.SortWidgets));
		LuaDLL.lua_setfield(L, -2, "SortWidgets");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.FindDrawCall));
		LuaDLL.lua_setfield(L, -2, "FindDrawCall");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.AddWidget));
		LuaDLL.lua_setfield(L, -2, "AddWidget");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.RemoveWidget));
		LuaDLL.lua_setfield(L, -2, "RemoveWidget");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.Refresh));
		LuaDLL.lua_setfield(L, -2, "Refresh");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.CalculateConstrainOffset));
		LuaDLL.lua_setfield(L, -2, "CalculateConstrainOffset");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.ConstrainTargetToBounds));
		LuaDLL.lua_setfield(L, -2, "ConstrainTargetToBounds");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.Find));
		LuaDLL.lua_setfield(L, -2, "Find");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.FindEx));
		LuaDLL.lua_setfield(L, -2, "FindEx");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.FindByLayer));
		LuaDLL.lua_setfield(L, -2, "FindByLayer");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.GetViewSize));
		LuaDLL.lua_setfield(L, -2, "GetViewSize");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.CompareFunc));
		LuaDLL.lua_setfield(L, -2, "CompareFunc");

		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPanel.get_isnil));
		LuaDLL.lua_setfield(L, -2, "get_isnil");

		// The "unbind" entry maps to LuaStatic.removeGameObjectFrameCache rather than to a UIPanel
		// member.
		LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
		LuaDLL.lua_setfield(L, -2, "unbind");
		// lua_setglobal pops its value, so the table is copied first. The original stays on the
		// stack for building mtpUIPanel.
		LuaDLL.lua_pushvalue(L, -1);
		LuaDLL.lua_setglobal(L, "mtUIPanel");

		// The new table is on top, and pushvalue(-2) copies the methods table onto it. Storing
		// that copy as __index makes mtpUIPanel usable as a metatable whose failed lookups go to
		// mtUIPanel.
		LuaDLL.lua_newtable( L );
		LuaDLL.lua_pushvalue( L, -2 );
		LuaDLL.lua_setfield(L, -2, "__index" );
		LuaDLL.lua_setglobal( L, "mtpUIPanel" );

		// Pops the methods table, leaving the stack as it was on entry.
		LuaDLL.lua_pop(L, 1);
	}
	/// <summary>
	/// Must run after Register, which creates the global mtUIPanel, and after the global mtpUIRect
	/// has been set; it reads both by name.
	/// </summary>
	public static void SetMtLink(IntPtr L)
	{
		LuaDLL.lua_getglobal(L,"mtUIPanel");
		LuaDLL.lua_getglobal(L,"mtpUIRect");
		// Makes mtpUIRect the metatable of mtUIPanel. A key missing from the UIPanel callbacks is
		// then resolved through mtpUIRect's metamethods.
		LuaDLL.lua_setmetatable(L, -2);
		// The stack is now mtUIPanel, then a new table that receives the name field and the __gc
		// handler.
		LuaDLL.lua_newtable(L);

 		LuaDLL.lua_pushstring( L, "UIPanel" );
		LuaDLL.lua_setfield( L, -2, "name" );

		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction(LuaStatic.GameObjectGC));
		LuaDLL.lua_setfield( L, -2, "__gc" );

		// A second table is pushed. After createcstable is fetched, each pushvalue(-4) reaches
		// three slots below the function's own slot, which in turn is mtUIPanel, the first table
		// and the second table. The call is therefore createcstable(mtUIPanel, first, second),
		// keeping no results.
		LuaDLL.lua_newtable(L);

 		LuaDLL.lua_getglobal(L,"createcstable");
 		LuaDLL.lua_pushvalue(L,-4);
 		LuaDLL.lua_pushvalue(L,-4);
        LuaDLL.lua_pushvalue(L,-4);
		LuaDLL.lua_pcall(L,3,0,0);

		// After lua_pcall the stack is mtUIPanel, first, second. lua_setmetatable(-2) pops the
		// second table and makes it the metatable of the first.
		LuaDLL.lua_setmetatable(L, -2);

		// The global UIPanel becomes the first table. The final pop removes mtUIPanel, so the
		// stack ends as it began.
		LuaDLL.lua_setglobal(L, "UIPanel");
		LuaDLL.lua_pop(L, 1);
	}
}
}
