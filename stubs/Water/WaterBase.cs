// Stands in for the standard-asset water's WaterBase; WaterQuality is src/Code/Common/WaterQuality.cs.
using UnityEngine;

public class WaterBase : MonoBehaviour
{
	public WaterQuality waterQuality = WaterQuality.High;
}
