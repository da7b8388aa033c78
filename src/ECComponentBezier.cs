/*
 * Moves the object along a quadratic Bezier from startPos to endPos over life seconds, then
 * destroys it.
 */
using UnityEngine;

public class ECComponentBezier : MonoBehaviour {
    public Vector3 startPos;
    public Vector3 endPos;
    private Vector3 P1;
    public float life = 1f;
    private float startTime;
    // Use this for initialization
    public void Awake()
    {
        
    }

    public void Start()
    {
        startTime = Time.time;
        // The control point takes the end's x and the start's y, with z fixed at 0.
        P1 = new Vector3(endPos.x, startPos.y, 0);
    }

    public void Update()
    {
        
        // Example: at diff 0.5 the position is 0.25 start + 0.5 control + 0.25 end.
        float diff = (Time.time - startTime) / life;
        Vector3 temp = startPos * Mathf.Pow((1 - diff), 2)
                      + 2 * diff * (1 - diff) * P1
                      + diff * diff * endPos;
        transform.position = temp;
        if (diff >= 1)
        {
            Destroy(transform.gameObject);
        }
    }
    
}
