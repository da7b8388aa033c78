// Stand-in for NGUI's UILocalize: marks a label as localized (nothing calls its members).
using UnityEngine;

public class UILocalize : MonoBehaviour
{
}
