using UnityEngine;

/// <summary>
/// Tween the object's rotation by Euler angles, so that from and to may lie a full turn (360 degrees) or more apart.
/// </summary>
[AddComponentMenu("NGUI/Tween/Tween Rotation 360")]
public class TweenRotation360 : TweenRotation
{
}
