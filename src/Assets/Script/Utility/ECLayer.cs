/*
 * Names Unity layer indices for GameObject.layer; numbering skips indices such as 3, 6 and 7, so
 * the values are not consecutive.
 */
using UnityEngine;

public enum ECLayer
{
    Default                 = 0,
    TransparentFX           = 1,
    IgnoreRaycast           = 2,
    Water                   = 4,
    UI                      = 5,
    Terrain                 = 8,
    Building                = 9,
    Player                  = 10,
    NPC                     = 11,
    UI_Camera               = 12,
    Matter                  = 13,
}
