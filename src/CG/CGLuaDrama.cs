/*
 * A drama that reports its life cycle to Lua. The first enable calls Drama_Init with the drama and
 * its identity. Finishing, either naturally once creation events are done or through Stop, calls
 * Drama_Finish with the identity and then the drama. The started and isFinished flags make each
 * call happen once per run, and finishing clears started so a later enable initialises again.
 */
using System;
using UnityEngine;
using LuaInterface;
using TALBELOR;

public class CGLuaDrama : WDrama {
	
	public CGLuaDrama()
	{
	}

    protected override void OnUpdate()
    {
        base.OnUpdate();
		if(!createEventsFinished&&IsCreationEventsFinish())
		{
			createEventsFinished=true;
		}
		if(!isFinished&&IsFinish()&&createEventsFinished)
		{
			CallLua2ReleaseResource();
		}
    }
    //强制退出
    public void Stop()
    {
		if(isFinished)
		{
			// 已经stop,正在退出
			return;
		}
		CallLua2ReleaseResource();
    }

    public void Restart()
    {
        RestartDrama();
    }

    private void CallLua2ReleaseResource()
    {
        isFinished = true;
		started=false;
		IntPtr L = wLua.L.L;
		LuaDLL.lua_getglobal(L, "Drama_Finish");
		LuaDLL.lua_pushstring(L,identity);
		LuaStatic.addGameObject2Lua(L,this, "CGLuaDrama");
		wLua.L.Call(2);
    }

	private bool started=false;
	// 被Drama创建的时候不会调用,只有在别的Drama里作为event被被insert到预置event时会第一次调用
	void	OnEnable()
	{
		if(started)
		{
			return;
		}
		started=true;
		IntPtr L = wLua.L.L;
		LuaDLL.lua_getglobal(L, "Drama_Init");
		LuaStatic.addGameObject2Lua(L,this, "CGLuaDrama");
		LuaDLL.lua_pushstring(L,identity);
		wLua.L.Call(2);
	}
}
