/*
 * Pools particle-effect instances (FxOne) and per-name effect templates (FxCache) under one scene
 * object that is found or created on first access. RequestFx gets or builds the template for a
 * name, takes an FxOne from the unused holder or makes a new one, adds it to the active list and
 * lets the template bind it. GiveBack moves it back to the unused holder. When the active list is
 * past its limit, a request may evict a non-stable effect by priority. Every 600 frames Update
 * drops one idle template and trims the unused holder, while static lod fields map a global
 * quality level to an index of 1, 0 or -1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class FxCacheMan : MonoBehaviour {
	/// <summary>
	/// Parent of returned FxOne objects and so the reuse pool; GiveBack appends as last child, so
	/// the oldest returned sits at the lowest index.
	/// </summary>
	private Transform m_unusedFxOne = null;
	/// <summary>
	/// Parent of every FxCache template; Update and ClearCache scan its children, while m_fxCaches
	/// indexes the same objects by name.
	/// </summary>
	private Transform m_fxAssets = null;
	private Dictionary<string, FxCache> m_fxCaches = new Dictionary<string, FxCache>();
	/// <summary>
	/// Effects handed out and not yet given back or removed; RequestFx compares its count with
	/// m_maxFxones.
	/// </summary>
	private List<FxOne> m_fxs = new List<FxOne>();
	private int m_maxFxones = 20;
	private int m_maxUnusedFxs = 20;

	private static FxCacheMan s_instance = null;
	public static FxCacheMan Instance
	{
		get
		{
			if (s_instance == null)
			{
		    	// Reuses a manager already in the scene before creating a new object with the
		    	// component.
		    	s_instance = FindObjectOfType(typeof(FxCacheMan)) as FxCacheMan;
				if (s_instance == null) 
				{
					GameObject fxMan = new GameObject("FxCacheMan");
		    		s_instance = fxMan.AddComponent<FxCacheMan>();
			    }
			}
		    
			return s_instance;
		} 
	}
	
	private bool mRenderHide = false;
	public bool RenderHide
	{
		get {return mRenderHide;}
		set {mRenderHide=value;}
	}

	public int maxFxCount{
		get{return m_maxFxones;} 
		// Zero or negative values are ignored, so the limit stays positive.
		set{
			if(value > 0){
				m_maxFxones = value;
			}
		}}
	public int maxUnusedFxCount{
		get{return m_maxUnusedFxs;} 
		set{
			if(value > 0){
				m_maxUnusedFxs = value;
			}
		}}
	
	// ** lod *******************************************
	// 对容器来说，lodLevel越大消耗越大
	//lodLevel 10高质量lod等级
	//lodLevel 5中间lod值
	static private int m_lodLevel = 10;
	static public int lodLevel{
		get{return m_lodLevel;}
		set{
			m_lodLevel = value;
			// With high 10 and mid 5, level 7 gives index 0, 10 gives 1 and 3 gives -1; the
			// thresholds are read only here, so changing them takes effect on the next set.
			if(m_lodLevel >= mHighLodLevel){
				mCurLodIndex = 1;
			}else if(m_lodLevel >= mMidLodLevel){
				mCurLodIndex = 0;
			}else{
				mCurLodIndex = -1;
			}
		}}
	static int mHighLodLevel = 10;
	static public int HighLodLevel{
		get{return mHighLodLevel;}
		set{mHighLodLevel = value;}
	}
	static int mMidLodLevel = 5;
	static public int MidLodLevel{
		get{return mMidLodLevel;}
		set{mMidLodLevel = value;}
	}
	//lodIndex 1:高, 0:中, -1:低;
	static int[,] mMaxLodCostLevelCount = new int[,]{{5, 3, 1}, {5, 3, 1}};
	static int[,] mCurLodCostLevelCount = new int[2, 3];
	static int mCurLodIndex = 1;
	static public int LodIndex{
		get{return mCurLodIndex;}
	}
	static public int GetMaxLodCostLevelCount(int lodIndedx, int costIndex){
		return mMaxLodCostLevelCount[lodIndedx, costIndex];
	}
	static public void SetMaxLodCostLevelCount(int lodIndedx, int costIndex, int count){
		mMaxLodCostLevelCount[lodIndedx, costIndex] = count;
	}
	static public int GetCurLodCostLevelCount(int lodIndedx, int costIndex){
		return mCurLodCostLevelCount[lodIndedx, costIndex];
	}
	static public void SetCurLodCostLevelCount(int lodIndedx, int costIndex, int count){
		mCurLodCostLevelCount[lodIndedx, costIndex] = count;
	}
	// **************************************************

	void Awake()
	{
		// Both holders are made here, so Update, ClearCache and RequestFx depend on Awake having
		// run.
		GameObject obj = new GameObject("unused FxOne");
		m_unusedFxOne = obj.transform;
		m_unusedFxOne.parent = this.transform;
		
		obj = new GameObject("assets");
		m_fxAssets = obj.transform;
		m_fxAssets.parent = this.transform;
	}
	void Start()
	{
	}
	
	void Update()
	{
		if(Time.frameCount % 600 == 0)
		{			
			for(int i = 0; i < m_fxAssets.childCount; i++)
			{
				Transform tr = m_fxAssets.GetChild(i);
			
				FxCache cache = tr.GetComponent<FxCache>();
				// A template is dropped only when nothing uses it and its last release was at
				// least 1000 seconds ago; Time.time is in seconds.
				if(cache.m_usedCount == 0								// 没有被使用
					&& (Time.time - cache.lastReleaseTime) >= 1000)		// 超时时间
				{
					m_fxCaches.Remove(cache.gameObject.name);
					cache.SetDestroy();
					Destroy(cache.gameObject);
					
					// At most one template is removed per cleanup pass.
					break;
				}
			}
			
			// Keeps at most m_maxUnusedFxs pooled objects: with 25 children and a limit of 20, the
			// first five, given back earliest, are destroyed.
			int delCount = m_unusedFxOne.childCount - m_maxUnusedFxs;
			if(delCount > 0)
			{
				GameObject[] toDestroys = new GameObject[delCount];
				for(int i = 0; i < delCount; i++)
				{
					Transform tr = m_unusedFxOne.GetChild(i);
					toDestroys[i] = tr.gameObject;
				}
				
				for(int i = 0; i < toDestroys.Length; i++)
					Destroy(toDestroys[i]);
			}
		}
	}

	public void ClearCache()
	{
		// Destroy is deferred to the end of the frame, so childCount and the child indices stay
		// unchanged while this loop runs.
		for(int i = 0; i < m_fxAssets.childCount; i++)
		{
			Transform tr = m_fxAssets.GetChild(i);
		
			FxCache cache = tr.GetComponent<FxCache>();
			if(cache.m_usedCount == 0)
			{
				m_fxCaches.Remove(cache.gameObject.name);
				cache.SetDestroy();
				Destroy(cache.gameObject);
			}
		}
	}
	
	// request fx
	public FxOne RequestFx(string name, int priority)
	{
		// Eviction is considered only once the active list is already past the limit; stable
		// effects are skipped in both the count and the choice.
		if(m_fxs.Count > m_maxFxones)
		{
			// This ends as the highest priority number among non-stable effects, so a request is
			// refused only when its number is greater than all of theirs.
			int minPri = -1;
			int cnt = 0;
			for(int i = 0; i < m_fxs.Count; i++)
			{
				FxOne one = m_fxs[i];
				if(one.Stable) continue;
				
				if(one.priority > minPri)
				{
					minPri = one.priority;
				}
				cnt++;
			}
			
			if(cnt > m_maxFxones)
			{
				if(priority > minPri)
				{
					String debugInfo = String.Format("can't play fx:{0} due to too lower priority", name);
					Debug.Log(debugInfo);
					return null;
				}
				
				// Removes and stops the first non-stable effect whose priority number is at least
				// the requested one; a destroyed entry found first is removed instead and nothing
				// is stopped.
				for(int i = 0; i < m_fxs.Count; i++)
				{
					FxOne one = m_fxs[i];
					if(one == null){
						m_fxs.Remove(one);
						break;
					}
					if(!one.Stable && one.priority >= priority)
					{
						m_fxs.Remove(one);
						if(one != null)
							one.Stop();
						break;
					}
				}
			}
		}

		FxCache cache = null;
		// A template is created once per effect name, placed at the origin with unit scale, loaded
		// from the name, then kept inactive as a source.
		if(!m_fxCaches.TryGetValue(name, out cache))
		{
			GameObject go = new GameObject(name);
			cache = go.AddComponent<FxCache>();
			cache.transform.parent = m_fxAssets;

			m_fxCaches[name] = cache;
			
			// 设置到000
			cache.transform.position = Vector3.zero;
			cache.transform.localScale = Vector3.one;
			cache.transform.rotation = Quaternion.identity;
			
			cache.InitWithPrefab(name);
			cache.gameObject.SetActive(false);
		}
		
		// The FxOne is already in m_fxs here, so a failed Touch must hand it back to take it out
		// again.
		FxOne fxone = GetFxOneFromCache();
		fxone.priority = priority;
		// -1 means no per-effect lod cap, so TurnEnable uses the global level.
		fxone.lodLevel = -1;
		if(cache.Touch(fxone) == false)
		{
			GiveBack(fxone);
			return null;
		}
		
		return fxone;
	}
	
	private FxOne GetFxOneFromCache()
	{
		FxOne fxone = null;
		if(m_unusedFxOne.childCount > 0)
		{
			Transform tr = m_unusedFxOne.GetChild(0);
			fxone = tr.GetComponent<FxOne>();
			tr.parent = this.transform;
		}
		else
		{
			GameObject go = new GameObject("fx");
			go.transform.parent = this.transform;
			
			fxone = go.AddComponent<FxOne>();
		}

		// Resets layer, transform and name, since a pooled object keeps whatever its previous use
		// left.
		fxone.gameObject.layer = 0;
		fxone.transform.position = Vector3.zero;
		fxone.transform.localScale = Vector3.one;
		fxone.transform.rotation = Quaternion.identity;
		fxone.gameObject.name = "fx";

		m_fxs.Add(fxone);
		
		return fxone;
	}
	
	public void GiveBack(FxOne fxone)
	{
		RemoveFx(fxone);
		
		// The object is renamed and deactivated so it waits in the pool until GetFxOneFromCache
		// takes it again.
		fxone.gameObject.name = "fx_del";
		fxone.transform.parent = m_unusedFxOne;
		fxone.gameObject.SetActive(false);
	}
	
	public void RemoveFx(FxOne fxone)
	{
		m_fxs.Remove(fxone);
	}
	
	/// <summary>
	/// A negative cost counts every active effect; otherwise only those whose mFx has an FxLOD of
	/// that cost level, skipping any without mFx.
	/// </summary>
	public int fxCount(int cost){
		if(cost < 0){
			return m_fxs.Count;
		}
		int count = 0;
		for(int i=0; i<m_fxs.Count; ++i){
			FxOne fx = m_fxs[i];
			if((fx.mFx == null))
				continue;
			FxLOD fxLod = fx.mFx.GetComponent<FxLOD>();
			if(fxLod && fxLod.costLevel == cost){
				count++;
			}
		}
		return count;
	}
	
	/// <summary>
	/// Sorts by value in descending order.
	/// </summary>
	static int Comparison(KeyValuePair<string, int> a,KeyValuePair<string, int> b)
	{
		if(a.Value > b.Value)
			return -1;
		if(a.Value < b.Value)
			return 1;
		return 0;		
	}
	
	public void printInfo()
	{
		// Logs each active effect name as name:(cost)count, most frequent first; the cost comes
		// from the first instance seen with that name, 0 when it has no FxLOD.
		Dictionary<string, int> dictName = new Dictionary<string, int>();
		Dictionary<string, int> dictCost = new Dictionary<string, int>();
		for(int i=0; i<m_fxs.Count; ++i){
			FxOne fx = m_fxs[i];
			if((fx.mFx == null))
				continue;
			string fxName = fx.mFx.name;
			if(dictName.ContainsKey(fxName))
				dictName[fxName] = dictName[fxName] + 1;
			else{
				dictName[fxName] = 1;
				dictCost[fxName] = 0;
				
				FxLOD fxLod = fx.mFx.GetComponent<FxLOD>(); 
				if(fxLod){
					dictCost[fxName] = fxLod.costLevel;
				}
			}
		}
		List<KeyValuePair<string, int>> items = new List<KeyValuePair<string, int>>(dictName);
		items.Sort(Comparison);
		
		foreach(KeyValuePair<string,int> kv in items)
		{
			Debug.Log(kv.Key + ":(" + dictCost[kv.Key] + ")" + kv.Value);
		}
	}
	public void EraseAll(){
		for(int i=0; i<m_fxs.Count; ++i){
			FxOne one = m_fxs[i];
			one.Stop();
		}
	}
}
