/*
 * Rocks the child "hull" back and forth around local x (roll) and z (pitch). Elapsed time is split
 * into cycles for each axis. Within each cycle the rotation moves one way in the middle half and
 * the other way in the outer quarters. At each new cycle, the amplitude is rescaled by the host
 * player's current speed and that axis's angle is reset to zero.
 */
using UnityEngine;

public class ECShipRoll : MonoBehaviour
{
    private Transform mTrans;
	public static ECShipRoll instance;
	private GameObject _hostPlayer;
	private ECComponentPlayer hostComponent;
	public float mRollcycle;
	public float mPitchcycle;
	public float mRollAngle;
	public float mPitchAngle;
	public string name;
	
	private float mRollspeed;
	private float mPitchspeed;
	private float timestart;
	private int mRolltick;
	private int mPitchtick;

	void Awake ()   
	{
		instance = this;
		mTrans = transform.FindChild("hull");
	}

	void onAwake ()   
	{
		instance = this;
	}

	void Start()
    {
		// The host player is looked up by the public name field; without a host, the initial
		// speeds stay in use.
		_hostPlayer = GameObject.Find(name);
		if (_hostPlayer) {
			hostComponent = _hostPlayer.GetComponent<ECComponentPlayer>();
		}
		mRollspeed = mRollAngle / mRollcycle;
		mPitchspeed = mPitchAngle / mPitchcycle;
    }

    void Update()
    {
		timestart += Time.deltaTime;
		int lastRollTick = mRolltick;
		int lastPitchTick = mPitchtick;
		int cycledown = calRollCycle (timestart);
		int cycleup = calPitchCycle (timestart);
		if (mRolltick - lastRollTick > 0) {
			if (hostComponent) {
				float speed = hostComponent.attrSpeed;
				if(Mathf.Abs(speed) < 0.0001f){
					speed = 0.8f;
				}
				// The amplitude is 25% fixed plus up to 75% scaled by speed over attrSpeed. For
				// example, speed 4 against attrSpeed 8 gives 0.625 of mRollAngle.
				float angle = mRollAngle * (Mathf.Abs(hostComponent.speed) / speed) * 0.75f + 0.25f * mRollAngle;
				mRollspeed = 4f * angle / mRollcycle ;
			}
			Vector3 rotation = mTrans.localEulerAngles;
			rotation.y = 0;
			rotation.x = 0;
			mTrans.localEulerAngles = rotation;
		}
		if (mPitchtick - lastPitchTick > 0) {
			if (hostComponent) {
				float speed = hostComponent.attrSpeed;
				if(Mathf.Abs(speed) < 0.0001f){
					speed = 0.8f;
				}
				float angle = mPitchAngle * (Mathf.Abs(hostComponent.speed) / speed) * 0.75f + 0.25f * mPitchAngle;
				mPitchspeed = 4f * angle / mPitchcycle ;
			}
			Vector3 rotation = mTrans.localEulerAngles;
			rotation.y = 0;
			rotation.z = 0;
			mTrans.localEulerAngles = rotation;
		}
		Vector3 tmprota = mTrans.localEulerAngles;
		tmprota.y = 0;
		tmprota.z = tmprota.z + cycleup * mPitchspeed * Time.deltaTime;
		tmprota.x = tmprota.x + cycledown * mRollspeed * Time.deltaTime;
		mTrans.localEulerAngles = tmprota;
    }
	
	private int calRollCycle(float t)
	{
		mRolltick = 0;
		while(t > mRollcycle) {
			mRolltick ++;
			t = t - mRollcycle;
		}
		// Returns +1 for a phase in (cycle/4, 3·cycle/4] and -1 otherwise, so each half cycle of
		// motion covers 4·angle/cycle × cycle/4 = angle.
		if( t > mRollcycle / 4 && t <= mRollcycle*3/4)
			return 1;
		else
			return -1;
	}
	
	private int calPitchCycle(float t)
	{
		mPitchtick = 0;
		while(t > mPitchcycle) {
			mPitchtick ++;
			t = t - mPitchcycle;
		}
		if( t > mPitchcycle / 4 && t <= mPitchcycle*3/4)
			return 1;
		else
			return -1;
	}
}
