/*
 * Checks free disk space through Android's StatFs; a negative result from the query is treated as
 * enough space.
 */
using UnityEngine;


public class ECPlatformInfo
{
    public static bool checkDiskFreeSpace(string path, ulong size)
    {
		long freeSpace = getDiskFreeSpace(path);
		if(freeSpace < 0)
			return true;

		return (ulong)freeSpace >= size;
	}
	
	public static long getDiskFreeSpace(string path)
	{
        AndroidJavaObject statObj = new AndroidJavaObject("android.os.StatFs", path);
        // Both factors are widened to long before multiplying, so large volumes don't overflow
        // int.
        return (long)statObj.Call<int>("getBlockSize") * (long)statObj.Call<int>("getAvailableBlocks");
	}
}
