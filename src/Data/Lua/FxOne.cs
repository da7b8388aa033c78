/*
 * Wraps one effect instance: Play2 activates the object, enables its FxLOD at the effective lod
 * level and, for a non-negative duration, schedules LifeEnd, while Stop cancels the schedule and
 * runs LifeEnd at once. LifeEnd disables and deactivates the effect, reports STOP and, unless the
 * effect is stable, calls the end handler. The effective lod level is the lower of
 * FxCacheMan.lodLevel and this effect's own non-negative lodLevel.
 */
using LuaInterface;
using UnityEngine;

public class FxOne : MonoBehaviour {

	public string mName;
	public int id;
	private ECGFXEventHandler m_OnLifeEnd = null;//销毁时回调
	private ECGFXPlayOrStopEventHandler m_OnPlayOrStop = null;
	private bool m_playing = false;
	private float mStartTime;
	public  GameObject mFx;
	public  int mOldLayer;
	public  float mDuration = -1f;
	public  int priority = 10;
	int mRealLodIndex = -1;
	public int lodLevel = -1;
	bool mStable = false;
	bool mNeedHightLod=false;
	public float GetStartTime(){
		return mStartTime;
	}
	void Start()
    {    
    }
	
	void Awake(){

	}
		
	private bool m_isQuiting;
	void OnApplicationQuit()
	{
		m_isQuiting = true;
	}
	void OnDestroy()
	{
		// Destroying a playing effect, except during application quit, still reports its end, with
		// true as the second argument where LifeEnd passes false.
		if(m_playing && !m_isQuiting)
		{
			if(IsInvoking())
				CancelInvoke();
			
			if(m_OnLifeEnd != null)
				m_OnLifeEnd(this, true);
		}

    }
	public bool IsPlaying()
	{
		return m_playing;
	}
	
	public bool Stable
	{
		get {return mStable;}
		set {mStable = value;}
	}
	
	public void SetEndHandler(ECGFXEventHandler handler)
	{
		m_OnLifeEnd = handler;
	}
	public void SetPlayOrStopHandler(ECGFXPlayOrStopEventHandler handler)
	{
		m_OnPlayOrStop = handler;
	}
	public void Play2(float duration, bool needHighLod)
	{
		// A non-stable effect ignores Play while playing; a stable one is stopped and restarted.
		if(m_playing)
		{
			if(!mStable)
				return;
			Stop();
		}
		m_playing = true;
		
		if(IsInvoking())
			CancelInvoke();
		
		mDuration = -1f;
		mStartTime = Time.time;

		// A negative duration schedules no end, so the effect plays until Stop is called.
		if(duration >= 0f)
			mDuration = duration;
		if(mDuration >= 0f)
			Invoke("LifeEnd", mDuration);
		mNeedHightLod = needHighLod;
		PlayDo();
	}
	public void Play(float duration)
	{
		Play2(duration, false);
	}
	
	public void SetInvoke(float t)
	{
		// Schedules an end only when none is pending and the time is positive.
		if(IsInvoking())
			return;
		
		if(t > 0f)
			Invoke("LifeEnd", t);
	}
	
	protected void LifeEnd()
	{
		m_playing = false;

		TurnEnable(false);
		gameObject.SetActive(false);
		id = 0;
		
		if(m_OnPlayOrStop != null)
				m_OnPlayOrStop(this, FXEVENT_ENUM.STOP);
		
		if(!mStable && m_OnLifeEnd != null)
			m_OnLifeEnd(this, false);
	}
	
	public void PlayDo()
	{
		if(m_OnPlayOrStop != null)
				m_OnPlayOrStop(this, FXEVENT_ENUM.PLAY);
			
		gameObject.SetActive(true);
		
		// reset all particle system
		TurnEnable(true);
	}

	public void Stop()
	{
		if(IsInvoking())
			CancelInvoke();
		
		LifeEnd();
	}
	
	void TurnEnable(bool enable)
	{
		if(mFx != null)
		{
			int lodLv=FxCacheMan.lodLevel;
			// A global level of 10 with lodLevel 5 enables at 5, while lodLevel -1 leaves 10.
			if(lodLevel < lodLv && lodLevel >= 0){
				lodLv = lodLevel;
			}
			FxLOD fxLOD = mFx.GetComponent<FxLOD>();
			if(fxLOD != null)
			{
				fxLOD.TurnEnable(enable, lodLv);
			}
		}
	}
	
	public void SwitchThreshold(int lv)
	{
		if(mFx != null)
		{
			int lodLv = FxCacheMan.lodLevel;
			if(lv < lodLv) lodLv = lv;
			
			// Stores the capped level so later TurnEnable calls use it too.
			lodLevel = lodLv;
			FxLOD fxLOD = mFx.GetComponent<FxLOD>();
			if(fxLOD != null)
			{
				fxLOD.SwitchThreshold(lodLv);
			}
		}
	}
}
