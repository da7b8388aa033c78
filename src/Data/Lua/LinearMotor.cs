/*
 * Moves the object toward its target at constant speed each frame and turns it to face the target,
 * reporting arrival when the step brings it within tolerance.
 */
using UnityEngine;

public class LinearMotor : Motor
{
    protected override void OnParamReady()
    {
        // A zero step faces the target without moving.
        OnMove(0.0f);
    }

    protected override bool OnMove(float dt)
    {
        Vector3 destPos = this.GetDestPos();
        Vector3 diff = destPos - transform.position;
        float magnitude = diff.magnitude;

        float dtill = (dt * this.speed);
        bool arriving = false;
        // Distance 1, speed 3 and dt 0.3 give a step of 0.9, leaving 0.1, below the default 0.2
        // tolerance, so this frame returns false.
        if ((magnitude - dtill) < this.tolerance)
        {
            arriving = true;
        }

        transform.position += diff.normalized * this.speed * dt;
        Vector3 up = Vector3.up;
        // Builds an up vector perpendicular to the travel direction, in the plane of world up, for
        // LookAt.
        if (up != diff)
        {
            Vector3 up2 = Vector3.right;
            up2 = Vector3.Cross(up, diff);

            up = Vector3.Cross(diff, up2);
        }
        transform.LookAt(destPos, up);

        return (!arriving);
    }
}
