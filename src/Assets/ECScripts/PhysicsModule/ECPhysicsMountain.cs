/*
 * Component whose only data is a public list of Vector3 bounds; its Awake does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("ECPhysics/Mountain(Obsolete)")]
public class ECPhysicsMountain : MonoBehaviour
{
    //分别对应2=南；3=东；4=北；5=西；6=东南；7=东北；8=西北；9=西南方向
    public List<Vector3> mBounds = new List<Vector3>();

    void Awake()
    {
    }
}
