// Stands in for HTMLEngine's NGUILinkText: marks the object of a clickable HTML link.
using UnityEngine;

public class NGUILinkText : MonoBehaviour
{
}
