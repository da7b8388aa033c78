/*
 * Base for cutscene events driven from Lua. On start, a subclass fills a fresh table with its
 * settings, and DramaEvent_Start receives that table, the event type, the drama identity and the
 * event object. The table is kept in the registry until ReleaseResource passes it to
 * DramaEvent_Release and frees it.
 */
using System;
using UnityEngine;
using LuaInterface;
using TALBELOR;

// 通用的调用lua创建/控制event的方式
public abstract class CGLuaEvent : WEvent {

    protected int mLuaDataTable = LUA.LUA_NOREF;

	protected abstract void PushDataToLua(IntPtr L);
	
	protected override void OnStart()
	{
		base.OnStart();

        if (mDrama == null)
            return;

		IntPtr L = wLua.L.L;
        LuaDLL.lua_newtable(L);
		PushDataToLua(L);
		LuaDLL.lua_getglobal(L, "DramaEvent_Start");
		// Duplicates the table so one copy becomes the call's first argument and the other stays
		// on the stack for luaL_ref to pop and store.
		LuaDLL.lua_pushvalue(L,-2);
		LuaDLL.lua_pushstring(L, GetEventType());
		LuaDLL.lua_pushstring(L,mDrama.identity);
		AddEventToLua(L);
		wLua.L.Call(4);
        mLuaDataTable = LuaDLL.luaL_ref(L, LUA.LUA_REGISTRYINDEX);
	}

	protected virtual void AddEventToLua(IntPtr L)
	{
		LuaStatic.addGameObject2Lua(L,this, "WEvent");
	}

	protected override void OnUpdate () 
	{
		base.OnUpdate();
	}

	public override void ReleaseResource()
	{
		base.ReleaseResource ();
        if (mLuaDataTable == LUA.LUA_NOREF)
            return;

		IntPtr L = wLua.L.L;
        LuaDLL.lua_rawgeti(L, LUA.LUA_REGISTRYINDEX, mLuaDataTable);
        LuaDLL.lua_getglobal(L, "DramaEvent_Release");
		LuaDLL.lua_pushvalue(L,-2);
		LuaDLL.lua_pushstring(L, GetEventType());
		LuaDLL.lua_pushstring(L,mDrama.identity);
		AddEventToLua(L);
		wLua.L.Call(4);

        LuaDLL.lua_pop(L, 1);
        LuaDLL.luaL_unref(L, LUA.LUA_REGISTRYINDEX, mLuaDataTable);
        mLuaDataTable = LUA.LUA_NOREF;
	}
}
