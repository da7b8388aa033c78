/*
 * Requests creation of the host player in Lua, sending id, scale, a hide flag and an optional
 * start Transform. In the editor it draws a magenta sphere of radius 0.2 at that start point, or
 * at this object when none is set.
 */
using System;
using LuaInterface;
using UnityEngine;

public class CGLuaEventCreateHostPlayer : CGLuaEvent 
{
    public string id = "hostplayer";
    public float scale = 1.0f;
    public Transform initPos;
    public bool hide = false;


    protected override void PushDataToLua(IntPtr L)
    {
        LuaDLL.lua_pushstring(L, id);
        LuaDLL.lua_setfield(L, -2, "id");

		LuaDLL.lua_pushnumber(L, scale);
        LuaDLL.lua_setfield(L,-2,"scale");
		LuaDLL.lua_pushboolean(L, hide);
        LuaDLL.lua_setfield(L, -2, "hide");
        // Without initPos, the table has no initPos field.
        if (initPos != null)
        {
			LuaStatic.addGameObject2Lua(L, initPos, "Transform");
            LuaDLL.lua_setfield(L, -2, "initPos");
        }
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
		Gizmos.DrawSphere (p, 0.2f);
		
		Gizmos.color = oldColor;
	}

    public override string GetEventType()
    {
        return "CGLuaEventCreateHostPlayer";
    }
}
