/*
 * Cutscene event that sends tintTime to Lua. Once SetUISprite gives it a sprite, it fades that
 * sprite's color from fromColor to toColor over tintTime, then finishes.
 */
using System;
using LuaInterface;
using UnityEngine;

public class CGLuaEventScreenTint : CGLuaEvent
{
    public Color fromColor = new Color(0f, 0f, 0f, 0f);
    public Color toColor = Color.black;
    public float tintTime = 1.0f;

    protected UISprite mSprite;
    protected float mTintTime;

    protected override void PushDataToLua(IntPtr L)
    {
        LuaDLL.lua_pushnumber(L, tintTime);
        LuaDLL.lua_setfield(L, -2, "tintTime");
    }

    public void SetUISprite(UISprite sprite)
    {
        mSprite = sprite;
        mTintTime = 0f;
        if (mSprite != null)
        {
            mSprite.color = fromColor;
        }
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        if (mSprite == null)
        {
            return;
        }
        mTintTime += Time.deltaTime;
        // The public fields are read every frame; with tintTime 2, after 0.5 s the default fade is
        // a quarter of the way to opaque black.
        float t = tintTime > 0f ? Mathf.Clamp01(mTintTime / tintTime) : 1f;
        mSprite.color = Color.Lerp(fromColor, toColor, t);
        if (t >= 1f)
        {
            Finish();
        }
    }

    public override string GetEventType()
    {
        return "CGLuaEventScreenTint";
    }
}
