/*
 * On click, calls the global Lua function NGUIHTMLClick with two arguments, the NGUILinkText
 * object and this component's param string, and logs any Lua error. Without NGUILinkText it only
 * warns.
 */
using System;
using LuaInterface;
using UnityEngine;

/// <summary>
/// hyperLink html
/// </summary>
public class ECComponentNGUIHtmlClick : HTMLEngine.NGUI.NGUIHtmlComponent
{
    void OnClick()
    {
        NGUILinkText htmlText = gameObject.GetComponent<NGUILinkText>();
        if (htmlText == null)
        {
            Debug.LogWarning(string.Format("ECComponentNGUIHtmlClick OnClick: no NGUILinkText"));
            return;
        }
        string paraV = param;
        IntPtr LuaState = wLua.L.L;
        {
            LuaDLL.lua_getglobal(LuaState, "NGUIHTMLClick");
            LuaStatic.addGameObject2Lua(LuaState, htmlText.gameObject, "GameObject");
            LuaDLL.lua_pushstring(LuaState, paraV);
            // A nonzero result means the call failed, and the error message is on top of the Lua
            // stack.
            if (LuaDLL.lua_pcall(LuaState, 2, 0, 0) != 0)
            {
                string err = LuaDLL.lua_tostring(LuaState, -1);
                Debug.LogError(err);
            }
        }
    }
}
