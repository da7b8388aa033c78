/*
 * Forwards click, press and double-click from a UIFixedList to a GUIMsgHandler found in its
 * parents, and registers two Lua global functions that read list counts and items. Lua indices are
 * 1-based and are converted to and from the list's 0-based indices.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using LuaInterface;

public class GUIFixedList : MonoBehaviour
{
	private GUIMsgHandler mMsgHandler = null;
	/// <summary>
	/// Removes UIEventListener and GUITouch from template colliders, including inactive ones, that
	/// carry a UIFixedListEventListener.
	/// </summary>
	void trimListener(UIFixedList list){
		foreach(BoxCollider c  in list.TemplateItem.GetComponentsInChildren<BoxCollider>(true)){
			if(c.gameObject != null
				&& c.gameObject.GetComponent<UIFixedList.UIFixedListEventListener>() != null)
			{
				UIEventListener l = (UIEventListener)c.gameObject.GetComponent<UIEventListener>();
				if(l != null){
					Object.Destroy(l);
				}
				GUITouch tl = (GUITouch)c.gameObject.GetComponent<GUITouch>();
				if(tl != null){
					Object.Destroy(tl);
				}
			}
		}
	}
	
	void Awake()
	{
		// The handler may be absent; each forwarder checks it before calling.
		mMsgHandler = NGUITools.FindInParents<GUIMsgHandler>(this.gameObject);
		
		UIFixedList fixedlist = this.gameObject.GetComponent<UIFixedList>();
		if (fixedlist)
		{
			fixedlist.onClick += _onClick;
			fixedlist.onPress += _onPress;
			fixedlist.onDoubleClick += _onDoubleClick;
			
		}
	}
	
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int FixedList_getCount(IntPtr L)
    {
        // Lua argument 1 is the list; a null object raises a Lua error with a traceback.
        UIFixedList list = Funcs.GetObj(L, 1) as UIFixedList;
        if (list == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
			return 1;
        }
        int ret = list.getCount();
		LuaDLL.lua_pushinteger(L, ret);
		
		return 1;
    }
	
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int FixedList_getItem(IntPtr L)
	{
		// With two arguments this takes a list and a 1-based index and returns that item's
		// GameObject, so index 3 reads item 2; an index of 0 or less, a null list or a missing
		// item returns nothing.
		if(LuaDLL.lua_gettop(L) == 2){
			UIFixedList list = Funcs.GetObj(L, 1) as UIFixedList;
			if (list == null)
			{
				return 0;
			}
			
			int index = LuaDLL.lua_tointeger(L, 2);
			if(index <=0)
				return 0;
			Transform item = list.getItem(index-1);
			if(item){
				LuaStatic.addGameObject2Lua(L, item.gameObject, "GameObject");
				return 1;
			}
		}
		else{
			// Otherwise argument 1 is a GameObject inside an item, and this returns the item's
			// GameObject plus its 1-based index, or nothing if it is not inside an item.
			GameObject item = Funcs.GetObj(L, 1) as GameObject;
			if(item != null){
				UIFixedList.UIFixedListItem fitem = NGUITools.FindInParents<UIFixedList.UIFixedListItem>(item);
				if(fitem){
					LuaStatic.addGameObject2Lua(L, fitem.gameObject, "GameObject");
					LuaDLL.lua_pushinteger(L, fitem.mItemIndex+1);
					return 2;
				}
			}
		}
		return 0;
	}
		
    public static void Register(IntPtr L)
    {
		// Both functions become Lua globals under their C# names.
		LuaDLL.lua_pushstdcallcfunction(L, FixedList_getCount);
		LuaDLL.lua_setfield(L, LuaIndexes.LUA_GLOBALSINDEX, "FixedList_getCount");
		LuaDLL.lua_pushstdcallcfunction(L, FixedList_getItem);
		LuaDLL.lua_setfield(L, LuaIndexes.LUA_GLOBALSINDEX, "FixedList_getItem");
    }
	
	void _onClick(GameObject go) 
	{
		if(mMsgHandler)
		{
			mMsgHandler.OnClickHandle(go);
		}
	}

	void _onPress(GameObject go, bool state)
	{
		if(mMsgHandler)
		{
			mMsgHandler.OnPressHandle(go, state);
		}
	}
	
	void _onDoubleClick(GameObject go)   
	{			
		if(mMsgHandler)
		{
			mMsgHandler.OnDoubleClickHandle(go);
		}	
	}
}
