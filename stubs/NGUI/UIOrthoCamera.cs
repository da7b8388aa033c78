// Stand-in for NGUI's UIOrthoCamera: a camera whose orthographic size follows the screen (nothing calls its members).
using UnityEngine;

public class UIOrthoCamera : MonoBehaviour
{
}
