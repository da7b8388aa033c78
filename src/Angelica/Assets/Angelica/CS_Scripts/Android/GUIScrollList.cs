/*
 * Bridges a UIScrollList to Lua. Register installs nine global C functions that Lua calls with the
 * list as the first argument. A GUIScrollList on the same object relays the list's events back to
 * Lua. Awake hooks the item-update, click, press and double-click events. Clicks go to the nearest
 * GUIMsgHandler among the parents. Item updates call the Lua function saved by
 * ScrollList_setUpdateFunc through a registry reference. Indices are one-based in Lua and
 * zero-based in C#, so the functions that take or return an index add or subtract one. Register
 * must run on the Lua state before scripts can call these globals.
 */
using System;
using UnityEngine;
using LuaInterface;

public class GUIScrollList:MonoBehaviour
{
	GUIMsgHandler mMsgHandler;
	/// <summary>
	/// Registry reference to the Lua item-update function. The value -2 means none has been set,
	/// and onUpdateItem skips the call while it holds that value.
	/// </summary>
	private int mUpdateFuncRef = -2;

	/// <summary>
	/// The list calls this for each item it refreshes. It pushes the stored Lua function, the
	/// item's GameObject and the one-based index, then calls with two arguments; zero-based idx 4
	/// reaches Lua as 5.
	/// </summary>
	void onUpdateItem(Transform item, int idx)
	{
		if (item && mUpdateFuncRef != -2) {
			LuaDLL.lua_rawgeti(wLua.L.L, LuaIndexes.LUA_REGISTRYINDEX, mUpdateFuncRef);
			
			LuaStatic.addGameObject2Lua(wLua.L.L, item.gameObject, "GameObject");
			LuaDLL.lua_pushinteger(wLua.L.L, idx + 1);
			
			wLua.L.Call(2);
		}
	}

	void OnDestroy()
	{
		if (wLua.L != null) {
			// Releases the registry slot that holds the Lua function. This is skipped when the Lua
			// state no longer exists.
			LuaDLL.luaL_unref(wLua.L.L, LuaIndexes.LUA_REGISTRYINDEX, mUpdateFuncRef);
		}
	}

	void Awake()
	{
		// Cached once. The three event relays at the bottom do nothing when no GUIMsgHandler
		// exists among the parents.
		mMsgHandler = NGUITools.FindInParents<GUIMsgHandler>(gameObject);
		
		UIScrollList li = gameObject.GetComponent<UIScrollList>();
		// Without a UIScrollList on the same object no events are hooked, and this component does
		// nothing.
		if (li) {
			li.onUpdateItem += onUpdateItem;
			li.onClick += _onClick;
			li.onPress += _onPress;
			li.onDoubleClick += _onDoubleClick;
		}
	}

	/// <summary>
	/// Lua call form is ScrollList_setCount(list, n). If the first argument is not a list, it
	/// raises a Lua error with a traceback.
	/// </summary>
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int ScrollList_setCount(IntPtr L)
	{
		UIScrollList li = Funcs.GetObj(L, 1) as UIScrollList;
		if (li == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		// lua_tointeger yields 0 for a non-number, so a bad count empties the list just as
		// ScrollList_clear does.
		int count = LuaDLL.lua_tointeger(L, 2);
		li.setCount(count);

		return 0;
	}

	/// <summary>
	/// Lua call form is ScrollList_setUpdateFunc(list, fn). Nothing changes if the object has no
	/// GUIScrollList or the second argument is not a function.
	/// </summary>
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int ScrollList_setUpdateFunc(IntPtr L)
	{
		UIScrollList li = Funcs.GetObj(L, 1) as UIScrollList;
		if (li == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		GUIScrollList gli = li.gameObject.GetComponent<GUIScrollList>();
		if (gli == null) {
			return 0;
		}

		if (LuaDLL.lua_isfunction(L, 2)) {
			// luaL_ref pops the top value, so the function is copied to the top first and argument
			// 2 stays in place.
			LuaDLL.lua_pushvalue(L, 2);
			gli.mUpdateFuncRef = LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);
		}

		return 0;
	}

	/// <summary>
	/// Two call forms. With (list, index) it returns the item at the one-based index, or nothing if
	/// the index is below 1 or no item exists there. With any other argument count it treats
	/// argument 1 as a GameObject and returns the enclosing list item's object and its one-based
	/// index.
	/// </summary>
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int ScrollList_getItem(IntPtr L)
	{
		if (LuaDLL.lua_gettop(L) == 2) {
			UIScrollList li = Funcs.GetObj(L, 1) as UIScrollList;
			if (li == null) {
				return 0;
			}

			int chidx = LuaDLL.lua_tointeger(L, 2);
			if (chidx > 0) {
				// Lua index 1 maps to item 0.
				Transform item = li.getItem(chidx - 1);
				if (item) {
					LuaStatic.addGameObject2Lua(L, item.gameObject, "GameObject");
					return 1;
				}
			}
			
			return 0;
		} else {
			GameObject item = Funcs.GetObj(L, 1) as GameObject;
			if (item != null) {
				// Searching the parents lets a child widget inside a row resolve to the row that
				// contains it.
				UIScrollList.UIScrollListItem li = NGUITools.FindInParents<UIScrollList.UIScrollListItem>(item);
				if (li) {
					LuaStatic.addGameObject2Lua(L, li.gameObject, "GameObject");
					LuaDLL.lua_pushinteger(L, li.mItemIndex + 1);
					return 2;
				}
			}
		}
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int ScrollList_getFirstIndex(IntPtr L)
	{
		UIScrollList li = Funcs.GetObj(L, 1) as UIScrollList;
		if (li == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		int fi = li.getFirstIndex();
		// Converted to one-based for Lua.
		LuaDLL.lua_pushinteger(L, fi + 1);
		return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int ScrollList_setFirstIndex(IntPtr L)
	{
		UIScrollList li = Funcs.GetObj(L, 1) as UIScrollList;
		if (li == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		int fi = LuaDLL.lua_tointeger(L, 2);
		// Indices below 1 are ignored. Lua index 3 becomes item 2.
		if (fi <= 0) return 0;

		li.setFirstIndex(fi - 1);

		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int ScrollList_clear(IntPtr L)
	{
		UIScrollList li = Funcs.GetObj(L, 1) as UIScrollList;
		if (li == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		// Clearing is the same as setting the count to zero.
		li.setCount(0);

		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int ScrollList_forceUpdate(IntPtr L)
	{
		UIScrollList li = Funcs.GetObj(L, 1) as UIScrollList;
		if (li == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		li.forceUpdate();

		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int ScrollList_scrollToBegin(IntPtr L)
	{
		UIScrollList li = Funcs.GetObj(L, 1) as UIScrollList;
		if (li == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}

		li.scrollToBegin();

		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int ScrollList_scrollToEnd(IntPtr L)
	{
		UIScrollList li = Funcs.GetObj(L, 1) as UIScrollList;
		if (li == null) {
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		li.scrollToEnd();
		
		return 0;
	}

	public static void Register(IntPtr L)
	{
		// Each pair pushes a static C function and stores it as a global under the same name; each
		// function finds its target from argument 1.
		LuaDLL.lua_pushstdcallcfunction(L, ScrollList_setCount);
		LuaDLL.lua_setfield(L, LuaIndexes.LUA_GLOBALSINDEX, "ScrollList_setCount");
		LuaDLL.lua_pushstdcallcfunction(L, ScrollList_setUpdateFunc);
		LuaDLL.lua_setfield(L, LuaIndexes.LUA_GLOBALSINDEX, "ScrollList_setUpdateFunc");
		LuaDLL.lua_pushstdcallcfunction(L, ScrollList_getItem);
		LuaDLL.lua_setfield(L, LuaIndexes.LUA_GLOBALSINDEX, "ScrollList_getItem");
		LuaDLL.lua_pushstdcallcfunction(L, ScrollList_getFirstIndex);
		LuaDLL.lua_setfield(L, LuaIndexes.LUA_GLOBALSINDEX, "ScrollList_getFirstIndex");
		LuaDLL.lua_pushstdcallcfunction(L, ScrollList_setFirstIndex);
		LuaDLL.lua_setfield(L, LuaIndexes.LUA_GLOBALSINDEX, "ScrollList_setFirstIndex");
		LuaDLL.lua_pushstdcallcfunction(L, ScrollList_clear);
		LuaDLL.lua_setfield(L, LuaIndexes.LUA_GLOBALSINDEX, "ScrollList_clear");
		LuaDLL.lua_pushstdcallcfunction(L, ScrollList_forceUpdate);
		LuaDLL.lua_setfield(L, LuaIndexes.LUA_GLOBALSINDEX, "ScrollList_forceUpdate");
		LuaDLL.lua_pushstdcallcfunction(L, ScrollList_scrollToBegin);
		LuaDLL.lua_setfield(L, LuaIndexes.LUA_GLOBALSINDEX, "ScrollList_scrollToBegin");
		LuaDLL.lua_pushstdcallcfunction(L, ScrollList_scrollToEnd);
		LuaDLL.lua_setfield(L, LuaIndexes.LUA_GLOBALSINDEX, "ScrollList_scrollToEnd");
	}

	void _onClick(GameObject go)
	{
		// Row clicks, presses and double clicks go to the same parent handler that other widgets
		// use.
		if (mMsgHandler) {
			mMsgHandler.OnClickHandle(go);
		}
	}

	void _onPress(GameObject go, bool state)
	{
		if (mMsgHandler) {
			mMsgHandler.OnPressHandle(go, state);
		}
	}

	void _onDoubleClick(GameObject go)
	{
		if (mMsgHandler) {
			mMsgHandler.OnDoubleClickHandle(go);
		}
	}
}
