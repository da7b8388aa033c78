/*
 * Timeout kinds and a timeout record. OT_Invalid is zero, so a default OVERTIME has type Invalid,
 * Check false and zero times.
 */
using GNET;
using System;

public enum e_OT
{
    OT_Invalid = 0,
    OT_Challenge = 1,
    OT_RoleList = 2,
    OT_SelectRole = 3,
    OT_SelfDefInfo = 4,
    OT_EnterGame = 5,
    OT_Lag = 6,
    OT_LagOffLine = 7,
    OT_SelfAllData = 8,
    OT_GetClientData = 9,
}

public struct OVERTIME
{
    public bool Check;
    public e_OT Type;
    public float TTL;
    public float LifeTime;
}
