// The example host: plays Unity's part for the game: sets the paths, makes the boot scene and ticks frames.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;

public static class GameHost
{
	public const float FrameStep = 1f / 30f;

	/// <summary>
	/// Makes the data folder absolute and points the Application paths at it and its Persistent,
	/// StreamingAssets and Temp subfolders before EntryPoint is added, since EntryPoint uses them.
	/// </summary>
	public static GameObject Boot(string dataPath)
	{
		dataPath = Path.GetFullPath(dataPath);
		Application.dataPath = dataPath;
		Application.persistentDataPath = Path.Combine(dataPath, "Persistent");
		Application.streamingAssetsPath = Path.Combine(dataPath, "StreamingAssets");
		Application.temporaryCachePath = Path.Combine(dataPath, "Temp");
		GameObject boot = new GameObject("EntryPoint");
		boot.AddComponent<EntryPoint>();
		return boot;
	}

	/// <summary>
	/// Ticks a fixed 1/30 s step and sleeps while ahead of the wall clock: after 30 frames the
	/// target is about 1000 ms, so at 950 ms it sleeps about 50. When behind, it ticks again at
	/// once.
	/// </summary>
	public static int RunFrames(int frames)
	{
		int ticked = 0;
		Stopwatch clock = Stopwatch.StartNew();
		while (ticked < frames && !PlayerLoop.QuitRequested)
		{
			PlayerLoop.Tick(FrameStep);
			ticked++;
			int ahead = (int)(ticked * FrameStep * 1000 - clock.ElapsedMilliseconds);
			if (ahead > 0)
				Thread.Sleep(ahead);
		}
		return ticked;
	}

	/// <summary>
	/// A flag given last, with no value, counts as positional; the first positional becomes the
	/// full Lua path, and later ones overwrite MainModule, so the last wins.
	/// </summary>
	public static int Main(string[] args)
	{
		string dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
		int frames = 300;
		int positional = 0;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data" && i + 1 < args.Length)
				dataPath = args[++i];
			else if (args[i] == "--frames" && i + 1 < args.Length)
				frames = int.Parse(args[++i]);
			else if (positional++ == 0)
				EntryPointParam.LuaPath = Path.GetFullPath(args[i]);
			else
				EntryPointParam.MainModule = args[i];
		}
		Boot(dataPath);
		int ticked = RunFrames(frames);
		Console.WriteLine("ticked " + ticked + " frames");
		return 0;
	}
}
