// Stand-in for NGUI's UI2DSpriteAnimation: a frame animation of Unity 2D sprites (nothing calls its members).
using UnityEngine;

public class UI2DSpriteAnimation : MonoBehaviour
{
}
