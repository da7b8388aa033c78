/*
 * Writes a timestamped game log to logs/gamelog.txt under the entry point's assets path and marks
 * runs that logged errors. On creation the component copies the previous log into logs/backup,
 * deletes the old log and the has-error flag, and starts a fresh file with device info. Only then
 * does it register LogCallback. Each callback filters by the entry point's settings, formats a
 * line by log type and appends it. Errors and exceptions also create the flag file, so its
 * presence after a run shows one occurred.
 */
using System;
using System.IO;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class ECLogFile : MonoBehaviour
{
    private static ECLogFile m_instance;
    static string LogDir;
    static string FilePath;
    static string ErrorFlagFile;

    public static void Touch()
    {
        if (Instance == null) throw new System.Exception("failed to initialize");
    }

    // Use this for initialization
    void Awake()
    {
        GameObject.DontDestroyOnLoad(gameObject);

        LogDir = Path.Combine(EntryPoint.Instance.AssetsPath, "logs");
        FilePath = Path.Combine(LogDir, "gamelog.txt");
        ErrorFlagFile = Path.Combine(LogDir, "has-error");
        // This must run before the deletes below, or the previous run's log is lost. It also
        // creates the logs folder that File.Create needs.
        BackupAndStartSubmit();
        if (File.Exists(ErrorFlagFile))
        {
            File.Delete(ErrorFlagFile);
        }
        if(File.Exists(FilePath))
        {
            File.Delete(FilePath);
        }
        using (File.Create(FilePath))
        {
            Debug.Log("GameLog path: " + FilePath);
        }
        Log(ECGameUtility.GenerateDeviceInfo(), "systeminfo");

        ECUnityHelper.RegisterLogCallback(LogCallback);
    }

    void BackupAndStartSubmit()
    {
        string backupDir = Path.Combine(LogDir, "backup");
        try
        {
            Directory.CreateDirectory(backupDir);
            string backupFile = Path.Combine(backupDir, "gamelog.txt");
            // Overwrites any earlier backup. A missing previous log throws FileNotFoundException,
            // an IOException, and is skipped.
            File.Copy(FilePath, backupFile, true);
        }
        catch (IOException)
        {
            // Ignore IO Exception
        }

    }

    void Start()
    {

    }

    public void Log(string message, string type)
    {
        string str;
        if (string.IsNullOrEmpty(type))
        {
            str = message;
        }
        else
        {
            // e.g. message x with type systeminfo becomes "[systeminfo] x"; a null or empty type
            // writes the message bare.
            str = string.Format("[{0}] {1}", type, message);
        }
        WriteLog(str);
    }

    private static void WriteLog(string message)
    {
        // Opens and closes the file for every line, prefixing the local time in the culture's
        // general date format.
        using (StreamWriter writer = File.AppendText(FilePath))
        {
            string msg = string.Format("{0:G}: {1}", System.DateTime.Now, message);
            writer.WriteLine(msg);
        }
    }

    public static ECLogFile Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType(typeof(ECLogFile)) as ECLogFile;
            }

            if (m_instance == null)
            {
                GameObject go = new GameObject("ECLogFile");
                m_instance = go.AddComponent<ECLogFile>();
            }

            return m_instance;
        }
    }

    void LogCallback(string condition, string stackTrace, LogType type)
    {
        if (!EntryPoint.Instance.WriteLogFile)
            return;

        ECUnityHelper.PreprocessLog(ref condition, ref stackTrace, ref type);
        // Plain logs tagged [info] are written whatever WriteLogLevel allows; the first-character
        // test avoids StartsWith for most messages.
        if (type == LogType.Log && !string.IsNullOrEmpty(condition) && condition[0] == '[' && condition.StartsWith("[info]"))
        {
            LogFileReport(condition, stackTrace, type);
        }
        else if (EntryPoint.Instance.WriteLogLevel.IsIncluded(type))
        {
            LogFileReport(condition, stackTrace, type);
        }
    }

    void LogFileReport(string condition, string stackTrace, LogType type)
    {
        switch (type)
        {
            case LogType.Log:
                WriteLog(string.Format("{0}", condition));
                break;
            case LogType.Warning:
                WriteLog(string.Format("[warning] {0}", condition));
                break;
            case LogType.Exception:
                WriteLog(string.Format("[exception] {0}:\n{1}", condition, stackTrace));
                break;
            case LogType.Error:
                WriteLog(string.Format("[error] {0}:\n{1}", condition, stackTrace));
                break;
            default:
                // Assert lands here and is written without its stack trace.
                WriteLog(string.Format("[unknownerror] {0}", condition));
                break;
        }
        if(type == LogType.Error || type == LogType.Exception)
            using (File.Create(ErrorFlagFile)) { }
    }
}
