// The example host: plays Unity's part for the game: sets the paths, makes the boot scene and ticks frames.
using System;
using System.IO;
using UnityEngine;

public static class GameHost
{
	public const float FrameStep = 1f / 30f;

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

	public static int RunFrames(int frames)
	{
		int ticked = 0;
		while (ticked < frames && !PlayerLoop.QuitRequested)
		{
			PlayerLoop.Tick(FrameStep);
			ticked++;
		}
		return ticked;
	}

	public static int Main(string[] args)
	{
		string dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
		int frames = 300;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--data")
				dataPath = args[i + 1];
			else if (args[i] == "--frames")
				frames = int.Parse(args[i + 1]);
		}
		Boot(dataPath);
		int ticked = RunFrames(frames);
		Console.WriteLine("ticked " + ticked + " frames");
		return 0;
	}
}
