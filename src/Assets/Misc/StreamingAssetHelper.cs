/*
 * Reads a whole text file by a path relative to the streaming assets folder.
 */
using System.IO;
using UnityEngine;

public static class StreamingAssetHelper
{
    public static string ReadFileText(string path)
    {
        return File.ReadAllText(Path.Combine(Application.streamingAssetsPath, path));
    }
}
