/*
 * Boots the game. EntryPointParam holds the Lua folder and main module chosen at launch, and the
 * assets path, which is the persistent data path. Awake makes EntryPoint the singleton that
 * survives scene loads and prepares logging and native code. Start may set up log upload and query
 * a directory server, runs the resource update with its dialog, and starts Lua on success. Update
 * then calls the Lua global Tick each frame once it is found, and LateUpdate ticks ECGame once
 * resources are ready.
 */
using System;
using System.Collections;
using System.IO;
using System.Security;
using com.velvadex.sdk.bilog.UploadLogLib;
using GNET;
using GNET.IO;
using LuaInterface;
using UnityEngine;

public static class EntryPointParam
{
    public static string LuaPath;
    public static string MainModule;

    public static string AssetsPath
    {
        get { return Application.persistentDataPath; }
    }
}

public class EntryPoint : MonoBehaviour
{
    public static EntryPoint Instance { get; private set; }
    public static string DebugString;

    public bool WriteLogFile = true;
    public ECLogLevel WriteLogLevel = ECLogLevel.All;
    public bool SkipResourceUpdate;

    private bool m_luaTick;

    public bool ResourceReady { get; private set; }

    public string AssetsPath
    {
        get { return EntryPointParam.AssetsPath; }
    }

    public string BaseAssetsPath
    {
        get { return Path.Combine(Application.streamingAssetsPath, GetResBaseRelativePath()); }
    }

    public static string GetResBaseRelativePath()
    {
        return "res_base";
    }

    public bool IsEvaluation()
    {
        return false;
    }

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        Directory.CreateDirectory(AssetsPath);
        ECLogFile.Touch();
        ECDebug.init();
        ANativeRuntime.Init();
    }

    IEnumerator Start()
    {
        SecurityElement log = PlatformConfig.GetBiLogConfig();
        if (log != null)
            UploadLog.Init(log.Attribute("game_id"), log.Attribute("url"));
        SecurityElement dir = PlatformConfig.GetDirConfig();
        if (dir != null && !string.IsNullOrEmpty(dir.Attribute("address")))
        {
            // int.Parse throws if the port attribute is missing or not a number.
            Session session = DirClient.RequestInfo(dir.Attribute("address"), int.Parse(dir.Attribute("port")));
            // The wait is capped at 5 s of real time, unaffected by time scale; without info by
            // then the request is aborted and startup goes on.
            float timeout = Time.realtimeSinceStartup + 5f;
            while (DirClient.GetInstance().Requesting && Time.realtimeSinceStartup < timeout)
                yield return null;
            if (!DirClient.GetInstance().HasGotInfo())
                DirClient.AbortRequest(session);
        }
        UIPanelUpdate updatePanel = ECUpdateUIManagerInstance.Value.CreateDialog<UIPanelUpdate>("UIPanelUpdate");
        ReturnTuple<bool> result = new ReturnTuple<bool>();
        // Forwarding each yielded item runs the update inside this coroutine; its outcome comes
        // back in result.
        foreach (object item in ResourceUpdate.UpdateCoroutine(updatePanel, SkipResourceUpdate, result))
            yield return item;
        ResourceReady = result.value_0;
        if (ResourceReady)
            StartLua();
    }

    void StartLua()
    {
        AFileWrapper.exp_af_Initialize();
        AFileWrapper.af_InitPackageLayer(0, Application.streamingAssetsPath, true);
        // The bootstrap modules load from lua under streaming assets; only afterwards does a
        // LuaPath given at launch take over for the main module.
        LuaStatic.BaseDir = Path.Combine(Application.streamingAssetsPath, "lua");
        wLua.L = new LuaState();
        // If any require fails here or below, no tick is set up and Update does nothing.
        if (!wLua.L.DoString("require 'cs_index'\nrequire 'GameStat'"))
            return;
        wLua.L.RegisterCSFuncs();
        wLua.L.Preload();
        if (!string.IsNullOrEmpty(EntryPointParam.LuaPath))
            LuaStatic.BaseDir = EntryPointParam.LuaPath;
        if (string.IsNullOrEmpty(EntryPointParam.MainModule) || !wLua.L.DoString("require '" + EntryPointParam.MainModule + "'"))
            return;
        IntPtr L = wLua.L.L;
        LuaDLL.lua_getglobal(L, "Tick");
        // Tick is looked up once; without a Tick function, Update never calls into Lua. The pop
        // restores the Lua stack.
        m_luaTick = LuaDLL.lua_isfunction(L, -1);
        LuaDLL.lua_pop(L, 1);
    }

    void Update()
    {
        if (!m_luaTick)
            return;
        IntPtr L = wLua.L.L;
        LuaDLL.lua_getglobal(L, "Tick");
        LuaDLL.lua_pushnumber(L, Time.deltaTime);
        // Tick gets one argument, the frame's delta time.
        wLua.L.Call(1);
    }

    void LateUpdate()
    {
        if (ResourceReady)
            ECGame.Instance.LateTick(Time.deltaTime);
    }
}
