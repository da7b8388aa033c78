/*
 * Single-bit layer masks formed by shifting 1 by each ECLayer index, e.g. Player is 1 << 10 =
 * 1024; combine members with OR to test several layers at once.
 */
using UnityEngine;

public enum ECLayerMask
{
    Default = 1 << (int)ECLayer.Default,
    TransparentFX = 1 << (int)ECLayer.TransparentFX,  
    IgnoreRaycast = 1 << (int)ECLayer.IgnoreRaycast,
    Water = 1 << (int)ECLayer.Water,
    UI = 1 << (int)ECLayer.UI,
    Terrain = 1 << (int)ECLayer.Terrain,
    Building = 1 << (int)ECLayer.Building,
    Player = 1 << (int)ECLayer.Player,
    NPC = 1 << (int)ECLayer.NPC,
    UI_Camera= 1 << (int)ECLayer.UI_Camera,
}
