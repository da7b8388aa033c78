/*
 * Decides whether a Unity log type passes a configured ECLogLevel. The type is mapped to a level,
 * and it passes when that level is not greater than logLevel. Assert counts as Error, and unlisted
 * types map to All.
 */
using UnityEngine;

public static class ECLogLevelExtension
{
    public static bool IsIncluded(this ECLogLevel logLevel, LogType logType)
    {
        ECLogLevel temp;
        switch (logType)
        {
            case LogType.Error:
            case LogType.Assert:
                temp = ECLogLevel.Error;
                break;
            case LogType.Warning:
                temp = ECLogLevel.Warning;
                break;
            case LogType.Log:
                temp = ECLogLevel.Log;
                break;
            case LogType.Exception:
                temp = ECLogLevel.Exception;
                break;
            default:
                temp = ECLogLevel.All;
                break;
        }
        return temp <= logLevel;
    }
}
