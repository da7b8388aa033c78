/*
 * Marks a GameObject as a ship unit model and holds no data.
 */
using UnityEngine;

[AddComponentMenu("ECPhysics/ShipUnitModel")]
public class ECShipUnitModel : MonoBehaviour
{
    void Awake ()
    {
    }	

}
