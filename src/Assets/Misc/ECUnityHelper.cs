/*
 * Finds child objects by path or by name, and fans the engine's log messages out to several
 * listeners through one handler.
 */
using System;
using UnityEngine;

public static class ECUnityHelper
{
    private static Application.LogCallback m_logCallbacks;

    /// <summary>
    /// Transform.Find takes a slash-separated path relative to the parent; a null parent or no
    /// match gives null.
    /// </summary>
    public static GameObject FindChild(GameObject parent, string path)
    {
        if (parent == null)
            return null;
        Transform t = parent.transform.Find(path);
        return t == null ? null : t.gameObject;
    }

    /// <summary>
    /// Depth-first: each child's name is checked before its subtree, so the first match in child
    /// order wins, not the shallowest.
    /// </summary>
    public static GameObject FindChildRecursively(GameObject parent, string name)
    {
        if (parent == null)
            return null;
        foreach (Transform child in parent.transform)
        {
            if (child.name == name)
                return child.gameObject;
            GameObject found = FindChildRecursively(child.gameObject, name);
            if (found != null)
                return found;
        }
        return null;
    }

    public static void RegisterLogCallback(Application.LogCallback callback)
    {
        // OnLog is handed to Application only while no callback is stored; once one is added here,
        // the chain is not emptied again.
        if (m_logCallbacks == null)
            Application.RegisterLogCallback(OnLog);
        // Removing first keeps a single copy when the same callback is registered twice.
        m_logCallbacks -= callback;
        m_logCallbacks += callback;
    }

    private static void OnLog(string condition, string stackTrace, LogType type)
    {
        if (m_logCallbacks != null)
            m_logCallbacks(condition, stackTrace, type);
    }

    public static void PreprocessLog(ref string condition, ref string stackTrace, ref LogType type)
    {
        // Null becomes empty and trailing whitespace is cut; type is left unchanged.
        condition = condition == null ? string.Empty : condition.TrimEnd();
        stackTrace = stackTrace == null ? string.Empty : stackTrace.TrimEnd();
    }
}
