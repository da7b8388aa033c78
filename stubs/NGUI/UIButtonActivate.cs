// Stand-in for NGUI's UIButtonActivate, which the callers only name.
using UnityEngine;

public class UIButtonActivate : MonoBehaviour
{
}
