/*
 * Moves a projectile along a ballistic arc and calls a Lua function when it arrives. Init sets the
 * launch data and derives the flight time. Update places the object from elapsed time each frame,
 * with gravity pulling down and a constant horizontal drag along the launch direction. It also
 * turns the object to face its motion and grows it over its first frames. SetDst can replace the
 * flight time after launch.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LuaInterface;

// 导弹弹道 采用匀加速处理
[AddComponentMenu("Game/MissileModel")]
public class ECComponentMissilePath : MonoBehaviour
{
	private Transform mTrans;
	private Vector3 initScale;
	private int loop = 0;
	
	// 给定的初始信息
	private Vector3 posStart, posTarget;
	
	private float speed;
	private float angle;
	private float timeStart;
	public float timeTotal;
	private float timeLife;
	
	private Vector3 speedXZ;
	private Vector3 velDir;
	private float speedY;
	
	// 全过程的弹道信息
	private List<Vector3> points = new List<Vector3>();
	
	// 以下是计算后的得到的信息
	private float gravity;
	
	private bool init = false;
	
	private float horiResistCoefficient;
	private float horiResist;
	
	public float timeHitHill;

	// 命中目标时回调
	[HideInInspector]
	public int callback = -2;
	
	// 诱饵弹的下落延迟
	public float pingTime = 0.2f;
	private float timeLifeScale = 1.0f;
	
	private void Awake()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
		initScale = Vector3.one / 5.0f;
		transform.localScale = initScale;

		loop = 0;
	}
	
	// 设置弹道各个参数
	public void Init(float timeStart, float g, Vector3 posStart, Vector3 posTarget, float speed, float angle, float timeHitHill, float hrc)
	{
		this.timeStart = timeStart;
		this.gravity = g;
		this.posStart = posStart;
		this.posTarget = posTarget;
		this.speed = speed;
		this.angle = angle;
		this.horiResistCoefficient = hrc;
		
		velDir = posTarget - posStart;
		velDir.y = 0f;
		velDir.Normalize();
		
		// 分解初速度
		speedXZ = velDir * speed * Mathf.Cos(angle);
		speedY = speed * Mathf.Sin(angle);
		
		float temp = speed * Mathf.Sin(angle);
		// Positive root of posStart.y + vy*t - g*t*t/2 = 0, i.e. the time the arc reaches y = 0.
		// E.g. vy 10, g 10 and start height 0 give 2 s.
		timeTotal = (temp + Mathf.Sqrt(temp*temp + 2 * gravity*posStart.y)) / gravity;
		
		horiResist = horiResistCoefficient*gravity;
		
		this.timeHitHill = timeHitHill;
		// A positive hill-hit time overrides the ground time and skips CalcTimeLifeScale, leaving
		// the previous scale in use.
		if (timeHitHill > 0f) {
			timeLife = timeHitHill;
		} else {
			timeLife = timeTotal;			
			CalcTimeLifeScale();
		}
		
		points.Clear();
		init = true;
		mTrans = transform;
				
	}

	void OnDisable()
	{
		init = false;
		
		loop = 0;
		transform.localScale = initScale;
	}
	
	public void SetDst(float t, Vector3 dst) {
		dst.y = 0f;
		posTarget = dst;
		
		timeLife = t;
		// A negative t means the time to come back to launch height, 2*vy/g.
		if (t < 0f) {
			timeLife = 2 * speedY / gravity;
		} else {
			timeLife = t;
		}
		
		CalcTimeLifeScale();
	}
	
	private void CalcTimeLifeScale() {
		// Slows flight time so the flight lasts about pingTime longer in real seconds, but by at
		// most 10%. E.g. timeLife 4 and pingTime 0.2 give 0.95; timeLife 1 gives 0.8, which is
		// raised to 0.9.
		timeLifeScale = (timeLife - pingTime) / timeLife;		
		if ( timeLifeScale < 0.9f ) {
			timeLifeScale = 0.9f;
		}		
	}

	// 逐帧更新  相对速度
	void Update( )
	{
		if (!init)
			return;
		
		Vector3 posTemp = mTrans.localPosition;
		Vector3 dir;
		
		float timeCurr = (Time.time - timeStart) * timeLifeScale;
		if (timeCurr > timeLife) {
			
			posTarget = posStart + speedXZ*timeLife - 0.5f*timeLife*timeLife*horiResist*velDir;
			posTarget.y = posStart.y + speedY*timeLife - 0.5f*timeLife*timeLife*gravity;
			
			points.Add( posTarget );
			mTrans.localPosition = posTarget;
			
			//命中目标
			if (callback != -2) {
				// The function is pushed twice. The success path pops the remaining copy, and the
				// failure path pops the error and that copy. The reference is then released and
				// set to -2, the no-callback marker, and updates stop.
				IntPtr L = wLua.L.L;
				LuaDLL.lua_rawgeti(L, LuaIndexes.LUA_REGISTRYINDEX, callback);
				LuaDLL.lua_pushvalue(L, -1);
				
				if (wLua.L.PCallWithFunctionInfo(0, 0))
				{
					LuaDLL.lua_pop(L, 1);
				}
				else
				{
					string error = LuaDLL.lua_tostring(L, -1);
					LuaDLL.lua_pop(L, 2);
					Debug.LogError(error);
				}
				LuaDLL.luaL_unref(wLua.L.L, LuaIndexes.LUA_REGISTRYINDEX, callback);
				callback = -2;
				
				
				init = false;
				return;
			}

			return;
		}
		
		float t2 = timeCurr*timeCurr;
		Vector3 posCurr = posStart + speedXZ*timeCurr - 0.5f*t2*horiResist*velDir;
		posCurr.y = posStart.y + speedY*timeCurr - 0.5f*t2*gravity;
					
		if (posCurr != posTemp)
		{
			dir = posCurr - posTemp;
			dir.Normalize();
			mTrans.forward = dir;
		}
		
		mTrans.localPosition = posCurr;

		points.Add(posCurr);
		
		if (loop <= 18) {
			loop++;
			// loop/4 is integer division, so the scale steps from 0.2 up to 1.0 (reached at loop
			// 16) instead of growing smoothly.
			mTrans.localScale = initScale * (1 + loop/4);
		}
	}
}
