/*
 * Moves a torpedo in a straight line on the XZ plane from elapsed time and calls a Lua function
 * once its run time is over. Init sets the start point, heading and run length. TimeHitShip can
 * replace the run length later, and Reset releases the callback.
 */
using UnityEngine;
using System;
using LuaInterface;

[AddComponentMenu("Game/TorpedoModel")]
public class ECComponentTorpedoPath : MonoBehaviour
{
	private Transform mTrans;
	
	private Vector3 posStart;
	
	private Vector3 dirMove;
	private float angY;
	
	// y轴上的高度
	private float posY = 0;

	public float speed;
		
	private float timeStart;
	private float timeTotal;
	// 游曳时间
	private float timeLife;
	
	// 遇到敌船时间
	private float timeHitShip;
	public float TimeHitShip {
		set {
			timeHitShip = value;
			timeLife = timeHitShip;
		}
	}
	
	// 探测范围
	public float DetectabilityRange = 0f;
	
	public Vector3 dir;// 判断鱼雷是否搜索到目标时用 
	
	private bool init = false;
	
	// 命中目标后回调
	[HideInInspector]
	public int callback = -2;
	
	void Awake ()
	{
	}
	
	// Use this for initialization
	void Start()
	{
		posY = 0.5f;
	}
	
	public void Init(float timeStart, float timeTotal, Vector3 posStart, float speed, float angle, float timeHitHill, float DetectabilityRange)
	{
		this.posStart = posStart;
		this.timeTotal = timeTotal;
		this.posStart = posStart;
		this.timeStart = timeStart;
		this.speed = speed;
		
		if (timeHitHill > 0f) {
			this.timeLife = timeHitHill;
		} else {
			this.timeLife = timeTotal;
		}
		
		this.dirMove = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle));
		this.dirMove *= speed;
		this.DetectabilityRange = DetectabilityRange;
		
		dir = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle));
		init = true;
		mTrans = transform;
	}
	
	public void Reset() {
		// luaL_unref does nothing for -2 (LUA_NOREF), so calling this without a callback leaves
		// the registry unchanged.
		LuaDLL.luaL_unref(wLua.L.L, LuaIndexes.LUA_REGISTRYINDEX, callback);
		callback = -2;
		
		init = false;
	}
	
	// 逐帧更新  相对速度
	void Update( )
	{
		if (!init)
			return;
		
		Vector3 posTemp = mTrans.localPosition;
		Vector3 posCurr;
		
		float timeCurr = Time.time - timeStart;
		// Slightly slows elapsed time. Both branches give 9.8 at 10 s, so the position does not
		// jump at the switch. E.g. 5 s becomes 4.9, and 20 s becomes 19.8.
		if (timeCurr < 10) {
			timeCurr *= 0.98f;
		} else {
			timeCurr -= 0.2f;
		}
		
		// Without a callback the torpedo stays where it last was, and this branch repeats each
		// frame.
		if (timeCurr > timeLife) {
			if (callback != -2) {
				posCurr = posStart + dirMove * timeLife;
				posCurr.y = 0;
				mTrans.localPosition = posCurr;
				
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
				
				Reset();
			}
			
			return;
		}
		
		posCurr = posStart+dirMove*timeCurr;
		
		// y方向上的变化缓冲
		if (posY > 0f) {
			posY -= 0.05f;
			if (posY < 0f) {
				posY = 0f;
			}
		}
		posCurr.y = posY;		
		mTrans.localPosition = posCurr;
	}
	
	void OnDestroy()
	{
	}
	
	void OnDisable()
	{
		init = false;
	}
}
