/*
 * Holds inspector settings for billboards: target, size, scale, and fixed, gradient or random
 * color.
 */
using UnityEngine;

public class BatchedBillboardCreator : MonoBehaviour
{
	public Transform target;
	public Gradient gradient;
	public bool randomColor;
	public float width = 1f;
	public float height = 1.6f;
	public float scale = 1f;
	public Color color = new Color(1f, 1f, 1f, 1f);
}
