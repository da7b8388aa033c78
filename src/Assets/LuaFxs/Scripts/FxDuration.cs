/*
 * Holds an effect's duration value, 1 by default, with no behaviour.
 */
using UnityEngine;


public class FxDuration : MonoBehaviour {
	
	public float duration = 1.0f;
}
