/*
 * Moves one aircraft model held under a plane object through a state machine in mState. TAKEOFF
 * speeds up and climbs along the current heading to Height, then steers toward mDest. INLIST eases
 * the model back to its slot in the parent ECComponentPlane's modelPos and, after 1.5 s, drops to
 * INVALID, where nothing happens. This class only ever sets INVALID, so TAKEOFF and INLIST must be
 * set from outside.
 */
using UnityEngine;

public class ECComponentFly : MonoBehaviour
{
    public Vector3 mDest;
    public float Height = 0f;
    public float mSpeedMax = 5f;
    public int group;

    private float mSpeed = 1f;
    private float acceletor = 2f;

    public ECComponentPlane mAir;
    private float startTime;
    private Vector3 mListPos;

    public int mState = (int)Mode.INVALID;
    private enum Mode
    {
        INVALID = 0,
        TAKEOFF,
        INLIST
    };

    void Awake()
    {
        mAir = transform.parent.GetComponent<ECComponentPlane>();
    }

    void Start()
    {
        // group is 1-based, so group 1 reads modelPos[0].
        mListPos = mAir.modelPos[group - 1];
    }

    /// <summary>
    /// Sets pitch (x) to -20 for mode 0, 20 for mode 1 and 0 for mode 2, and leaves it unchanged
    /// for other modes.
    /// </summary>
    private void TurnDirection(int mode)
    {
        Vector3 angle = transform.eulerAngles;
        if (mode == 1)
        {
            angle.x = 20f;
        }
        else if (mode == 0)
        {
            angle.x = -20f;
        }
        else if (mode == 2)
        {
            angle.x = 0f;
        }
        transform.eulerAngles = angle;
    }

    void Update()
    {
        float time = Time.deltaTime;
        if (mState == (int)Mode.TAKEOFF)
        {
            Vector3 pos = transform.position;
            float angle = transform.eulerAngles.y;
            // Heading from yaw: 0° points along +X and 90° along -Z.
            Vector3 unitVector = new Vector3(Mathf.Cos(angle / 180 * Mathf.PI), 0, -Mathf.Sin(angle / 180 * Mathf.PI));
            if (pos.y < Height)
            {
                //上升
                if (mSpeed > 2f)
                {
                    // The climb starts only once speed exceeds 2, which is 0.5 s after starting at
                    // 1 with acceleration 2. It rises at half the forward speed and rolls toward
                    // 45° at 20°/s.
                    pos.y += time * mSpeed / 2;
                    Vector3 angles = transform.eulerAngles;
                    if (angles.z < 45)
                    {
                        angles.z += time * 20;
                    }
                    transform.eulerAngles = angles;
                }
                pos += unitVector * mSpeed * time;
                transform.position = pos;
                if (mSpeed < mSpeedMax)
                {
                    mSpeed += time * acceletor;
                }
                else mSpeed = mSpeedMax;
            }
            else
            {
                //角度调整
                Vector3 angles = transform.eulerAngles;
                // Roll is levelled once Height is reached, and from then on FlyToPos steers at
                // that constant height.
                angles.z = 0;
                transform.eulerAngles = angles;

                //向mDest行驶
                FlyToPos(time, mDest);
            }
        }
        else if (mState == (int)Mode.INLIST)
        {
            FlyInList(time);
        }
        else if (mState == (int)Mode.INVALID)
        {
        }
    }

    private void FlyInList(float time)
    {
        startTime += time;
        // This frame's lerp still runs after the switch to INVALID, and speed goes back to 1 for
        // the next takeoff.
        if (startTime > 1.5)
        {
            startTime = 0f;
            mState = (int)Mode.INVALID;
            mSpeed = 1f;
        }
        // Exponential ease that closes 3·deltaTime of the remaining gap each frame, about 5% at 60
        // fps.
        transform.localPosition = Vector3.Lerp(transform.localPosition, mListPos, time * 3);
    }

    private void FlyToPos(float time, Vector3 position)
    {
        Vector3 pos = transform.position;
        float angle = transform.eulerAngles.y;
        Vector3 unitVector = new Vector3(Mathf.Cos(angle / 180 * Mathf.PI), 0, -Mathf.Sin(angle / 180 * Mathf.PI));
        bool clockWise = true;
        // Moves at half speed along the heading from before this frame's turn.
        pos += unitVector * mSpeed * time / 2;
        Vector3 _angles = transform.eulerAngles;
        Vector3 dirVector = position - pos;
        // Uses the same yaw convention as the heading: a target along -Z gives 450, which angDist
        // wraps to 90.
        float targetAngle = 360 - Mathf.Atan2(dirVector.z, dirVector.x) * 180 / Mathf.PI;
        float dt = angDist(targetAngle, _angles.y);
        // A dt below 180 means increasing yaw is the shorter way round.
        clockWise = (dt >= 0 && dt < 180) ? true : false;
        if (dt >= 0.01 && dt < 359.99)
        {
            // Turns at 150°/s, and yaw snaps to the target when a step would overshoot it.
            float _changeangle = 150 * time;
            //左转
            if (clockWise)
            {
                if (_changeangle > dt)
                {
                    _angles.y = targetAngle;
                }
                else
                {
                    _angles.y += _changeangle;
                }
                TurnDirection(0);
            }
            //右转
            else
            {
                if (_changeangle > (360 - dt))
                {
                    _angles.y = targetAngle;
                }
                else
                {
                    _angles.y -= _changeangle;
                }
                TurnDirection(1);
            }

        }
        else
        {
            _angles.y = targetAngle;
            TurnDirection(2);
        }
        transform.eulerAngles = _angles;

        transform.position = pos;
    }

    float angDist(float a1, float a2)
    {
        // Wraps a1 - a2 into [0, 360): 10 and 350 give -340, which becomes 20.
        float ret = a1 - a2;
        for (; ret < 0; ret += 360) ;
        for (; ret >= 360; ret -= 360) ;
        return ret;
    }

    private void ArrivePos()
    {
        Vector3 pos = transform.position;
        pos.y = 0;
        float dist = (mDest - pos).magnitude;
        if (dist < 0.3f)
        {
        }
    }
}
