/*
 * Builds a one-line, comma-separated summary of platform, OS version, processor count, engine
 * version and system language.
 */
using System;
using UnityEngine;

public static class ECGameUtility
{
    public static string GenerateDeviceInfo()
    {
        return string.Format("platform: {0}, os: {1}, processors: {2}, unity: {3}, language: {4}",
            Application.platform, Environment.OSVersion, Environment.ProcessorCount, Application.unityVersion, Application.systemLanguage);
    }
}
