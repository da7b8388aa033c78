/*
 * Warns the host player about incoming torpedoes with a ring of direction markers and a sound, and
 * reports the highest warning level to Lua. Candidate torpedo transforms are added through
 * AddForecastTorpedos and stay listed until ClearForecastTorpedos runs, because Update never
 * empties the list. Each frame Update finds missileContainer and the host, then rates each
 * candidate with host.AlarmLevel, keeping up to MAX_ALARM_COUNT positive results. It then drives
 * the marker pool built in Start, and calls the Lua global TorpedoAlarmLevelUpdateEvent only when
 * the maximum level changes.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;

public class ECComponentAlarmTorpedos : MonoBehaviour
{
    /// <summary>
    /// One rated torpedo for this frame: its warning code and its world position when rated.
    /// </summary>
    private class AlarmLevel
    {
        public int code;
        public Vector3 pos;
    }

    private class AlarmUI
    {
        public Transform obj;
        public Transform slightObj;
        public Transform fatalObj;
    }


    /// <summary>
    /// Pool size, read in Start. UpdateUI indexes the pool up to this value, so it has to match the
    /// number of markers created.
    /// </summary>
    public int MAX_ALARM_COUNT = 6;

    private List<AlarmLevel> alarmLevelsList;
    private List<AlarmUI> alarmUIsList;

    public GameObject missileContainer;
    public ECComponentHostPlayer host;
		
    private List<Transform> forecastTList;

    public Transform alarmItem;
    public Transform alarmSound;

    /// <summary>
    /// Starts at 0, so Lua is first notified when some torpedo gets a positive level, and is sent 0
    /// again once all warnings clear.
    /// </summary>
    private int currentMaxAlarmLevel;//第一次，是0

    void Awake()
    {
        alarmLevelsList = new List<AlarmLevel>();
        alarmUIsList = new List<AlarmUI>();
        forecastTList = new List<Transform>();
    }


    // Use this for initialization
    void Start()
    {
        InitUI();
    }

    // Update is called once per frame
    void Update()
    {

        // Both lookups are retried every frame until they succeed; until then nothing is rated or
        // shown.
        if (missileContainer == null)
        {
            missileContainer = GameObject.Find("missileContainer");
        }
        if (missileContainer == null)
        {
            return;
        }
        if (host == null)
        {
            var hostPlayer = GameObject.Find("HostPlayer");
            if (hostPlayer)
            {
                host = hostPlayer.GetComponent<ECComponentHostPlayer>();
            }
        }
        if (host == null)
        {
            return;
        }
        //更新alarmLevels然后显示，完成后判断警示等级是否改变。如果改变，则调用lua接口，通知

        CreateAlarmLevelInfos();
        UpdateUI();
        var maxAlarmLevel = GetMaxAlarmLevel();
		
		if (currentMaxAlarmLevel != maxAlarmLevel)
        {
			// Calls TorpedoAlarmLevelUpdateEvent(maxAlarmLevel) with one argument and no results.
			// A failing call logs the error message from the top of the Lua stack.
			IntPtr l = wLua.L.L;
			LuaDLL.lua_getglobal(l, "TorpedoAlarmLevelUpdateEvent");
			LuaDLL.lua_pushnumber(l, maxAlarmLevel);
                if (LuaDLL.lua_pcall(l, 1, 0, 0) != 0)
                {
                    string error = LuaDLL.lua_tostring(l, -1);
                    Debug.LogError(error);
                }       
			
            currentMaxAlarmLevel = maxAlarmLevel;
        }


    }

    private void InitUI()
    {
        alarmUIsList.Clear();
        alarmItem = this.transform.FindChild("Container_Awareness/center/Container_Torpedo01");
        alarmSound = this.transform.FindChild("Container_Awareness/center/sound");
        for (var i = 0; i < MAX_ALARM_COUNT; i++)
        {
            // Each clone is placed under the template's parent, and each one needs SlightWarn and
            // FatalWarn children, which are cached here.
            GameObject go = (GameObject)GameObject.Instantiate(this.alarmItem.gameObject);
            go.transform.parent = this.alarmItem.parent;
            go.transform.localScale = Vector3.one;
            go.transform.position = Vector3.zero;
            var alarmUI = new AlarmUI();
            alarmUI.obj = go.transform;
            alarmUI.slightObj = ECUnityHelper.FindChild(go, "SlightWarn").transform;
            alarmUI.fatalObj = ECUnityHelper.FindChild(go, "FatalWarn").transform;
            alarmUIsList.Add(alarmUI);
        }
    }

    public int GetMaxAlarmLevel()
    {
        // Returns 0 when no torpedo is rated, which is the same value as "no warning".
        var max = 0;
        if (alarmLevelsList != null)
        {
            for (int i = 0; i < alarmLevelsList.Count; i++)
            {
                var alarm = alarmLevelsList[i];
                if (alarm.code > max)
                {
                    max = alarm.code;
                }
            }
        }
        return max;
    }

    private void CreateAlarmLevelInfos()
    {
        alarmLevelsList.Clear();
        var numMsl = this.forecastTList.Count;
        for (var i = 0; i < numMsl; i++)
        {
            // The cap keeps the count at or below the pool size, which UpdateUI relies on when it
            // indexes markers by position.
            if (alarmLevelsList.Count >= MAX_ALARM_COUNT)
            {
                break;
            }
            var t = this.forecastTList[i];
            // Destroyed transforms compare equal to null in Unity, so stale entries are skipped
            // but stay in the list.
            if (t == null)
                continue;
            var cpt = t.GetComponent<ECComponentTorpedoPath>();
            if (!cpt)
                continue;
            // Only positive levels are kept; torpedoes rated 0 or below get no marker.
            var alarmLevel = host.AlarmLevel(t.position, cpt.dir, cpt.speed, cpt.DetectabilityRange);
            if (alarmLevel > 0)
            {
                var alarm = new AlarmLevel();
                alarm.code = alarmLevel;
                alarm.pos = t.position;
                alarmLevelsList.Add(alarm);
            }
        }
    }

    public void AddForecastTorpedos(Transform t)
    {
        if (this.forecastTList != null)
        {
            this.forecastTList.Add(t);
        }
    }

    public void ClearForecastTorpedos()
    {
        if (this.forecastTList != null)
        {
            this.forecastTList.Clear();
        }
    }

    // create forecastTList from missileContainer
    private void CreateForecastTorpedos()
    {

        var numMsl = missileContainer.transform.childCount;
        for (var i = 0; i < numMsl; i++)
        {
            var t = missileContainer.transform.GetChild(i);
            var cpt = t.GetComponent<ECComponentTorpedoPath>();
            if (!cpt)
                continue;
            Vector3 vTp = host.transform.position - t.position;
            // Squared distance in the x-z plane, compared with the squared range to avoid a square
            // root. Example: with DetectabilityRange 100 the range is 150 and range2 is 22500. A
            // torpedo at dx 120, dz 90 gives 14400+8100=22500, which is not less, so it is left
            // out.
            float distTp2 = vTp.x * vTp.x + vTp.z * vTp.z;
            float range = cpt.DetectabilityRange * 1.5f;//1.5倍DetectabilityRange
            float range2 = range * range;
            if (distTp2 < range2)
            {
                AddForecastTorpedos(t);
            }
        }
    }

    private void UpdateUI()
    {
        //get camera y
        var cameraY = MainCamera.controledCamera.transform.eulerAngles.y;
        if (alarmLevelsList.Count > 0)
        {
            for (var i = 0; i < alarmLevelsList.Count; i++)
            {
                var alarm = alarmLevelsList[i];
                var alarmUI = alarmUIsList[i];
                //set active
                if (!alarmUI.obj.gameObject.activeSelf)
                {
                    alarmUI.obj.gameObject.SetActive(true);
                }
                //set slight and fatal
                if (alarm.code >= 11)
                {
                    if (alarmUI.slightObj.gameObject.activeSelf)
                    {
                        alarmUI.slightObj.gameObject.SetActive(false);
                    }
                    if (!alarmUI.fatalObj.gameObject.activeSelf)
                    {
                        alarmUI.fatalObj.gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (!alarmUI.slightObj.gameObject.activeSelf)
                    {
                        alarmUI.slightObj.gameObject.SetActive(true);
                    }
                    if (alarmUI.fatalObj.gameObject.activeSelf)
                    {
                        alarmUI.fatalObj.gameObject.SetActive(false);
                    }
                }

                //set pos
                var pos = alarm.pos;
                var hostPos = host.transform.position;

                var newAngle = alarmUI.obj.localEulerAngles;
                // Bearing from host to torpedo minus 90, plus the camera yaw. Example: a torpedo
                // straight along +z with camera yaw 0 gives atan2(1,0)=90, so z is 0.
                newAngle.z = Mathf.Rad2Deg * Mathf.Atan2(pos.z - hostPos.z, pos.x - hostPos.x) - 90 + cameraY;
                alarmUI.obj.localEulerAngles = newAngle;

            }
        }

        // The sound object stays active for as long as any warning is shown.
        if (alarmLevelsList.Count > 0)
        {
            if (!alarmSound.gameObject.activeSelf)
            {
                alarmSound.gameObject.SetActive(true);
            }
        }
        else
        {
            if (alarmSound.gameObject.activeSelf)
            {
                alarmSound.gameObject.SetActive(false);
            }
        }

        //hid rest
        for (var i = alarmLevelsList.Count; i < MAX_ALARM_COUNT; i++)
        {
            if (alarmUIsList[i].obj.gameObject.activeSelf)
            {
                alarmUIsList[i].obj.gameObject.SetActive(false);
            }
        }


    }

    public void OnDestroy()
    {

    }

}
