/*
 * Cutscene event that sends dramaPath to Lua and binds the active WEvent components under the
 * object given to SetEvent to its own drama. It finishes once every one of them is finished or
 * destroyed.
 */
using System;
using LuaInterface;
using TALBELOR;
using UnityEngine;

public class CGLuaEventPlayOther : CGLuaEvent
{
    public string dramaPath;

    protected WEvent[] mEvents;

    protected override void PushDataToLua(IntPtr L)
    {
        LuaDLL.lua_pushstring(L, dramaPath);
        LuaDLL.lua_setfield(L, -2, "dramaPath");
    }

    public void SetEvent(GameObject eventObj)
    {
        mEvents = eventObj == null ? new WEvent[0] : eventObj.GetComponentsInChildren<WEvent>(false);
        foreach (WEvent e in mEvents)
        {
            e.SetDrama(mDrama);
        }
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        // Before SetEvent it waits; a null object gives an empty array, which finishes on the next
        // update.
        if (mEvents == null)
        {
            return;
        }
        foreach (WEvent e in mEvents)
        {
            if (e != null && !e.IsFinish())
            {
                return;
            }
        }
        Finish();
    }

    public override string GetEventType()
    {
        return "CGLuaEventPlayOther";
    }
}
