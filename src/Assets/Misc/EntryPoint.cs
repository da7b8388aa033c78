using System;
using System.IO;
using UnityEngine;

public static class EntryPointParam
{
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
    }
}
