/*
 * Enums for sub-effect quality tiers and directions, each numbered from zero in declaration order.
 */
using UnityEngine;

public enum SubFxQuality
{
    White,
    Blue,
    Yellow,
    Green,
    Purple
}

public enum SubFxDirection
{
    Left,
    TopLeft,
    TopRight,
    Right,
    Bottom
}
