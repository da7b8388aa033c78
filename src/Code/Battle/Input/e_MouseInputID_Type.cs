/*
 * Enumerates mouse buttons, with implicit values Left 0, Right 1 and Middle 2.
 */
using UnityEngine;

public enum e_MouseInputID_Type
{
    Left,
    Right,
    Middle,
}
