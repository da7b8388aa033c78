/*
 * Requests creation of a player in Lua, sending parentId, id, resourceID as an integer, scale,
 * hide and, when set, the start Transform. In the editor it marks the start point, or this
 * object's position, with a magenta sphere of radius 0.02.
 */
using System;
using LuaInterface;
using UnityEngine;

public class CGLuaEventCreatePlayer : CGLuaEvent {

    public string parentId;
    public string id;
    public int resourceID;
	public UnityEngine.Transform initPos;
	public bool hide = false;

    public float scale = 1.0f;
    

    protected override void PushDataToLua(IntPtr L)
    {
        LuaDLL.lua_pushstring(L,parentId);
        LuaDLL.lua_setfield(L,-2,"parentId");
        LuaDLL.lua_pushstring(L,id);
        LuaDLL.lua_setfield(L,-2,"id");
        LuaDLL.lua_pushinteger(L,resourceID);
        LuaDLL.lua_setfield(L,-2,"resourceID");
		LuaDLL.lua_pushnumber(L, scale);
		LuaDLL.lua_setfield(L, -2, "scale");
		LuaDLL.lua_pushboolean(L, hide);
		LuaDLL.lua_setfield(L, -2, "hide");
        // initPos is optional; Lua receives nil for it when unset.
        if(initPos != null)
		{
			LuaStatic.addGameObject2Lua(L,initPos, "Transform");
			LuaDLL.lua_setfield(L, -2, "initPos");
		}
    }

    public override string GetEventType()
    {
        return "CGLuaEventCreatePlayer";
    }

	void OnDrawGizmos()
	{
		Color oldColor = Gizmos.color;
		Gizmos.color = Color.magenta;
		
		Vector3 p = transform.position;
		if (initPos != null)
		{
			p = initPos.position;
		}
		Gizmos.DrawSphere (p, 0.02f);
		
		Gizmos.color = oldColor;
	}
}
