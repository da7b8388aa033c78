/*
 * Component with an empty Awake that only adds a menu entry.
 */
using UnityEngine;

[AddComponentMenu("ECPhysics/MountainGenerator")]
public class ECPhysicsMountainGenerator : MonoBehaviour
{
    void Awake()
    {
    }
}
