using System;
using System.IO;
using UnityEngine;

static class TestGame
{
	private static GameObject s_boot;

	public static GameObject Boot()
	{
		if (s_boot == null)
		{
			string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
			CopyDirectory(Path.Combine(AppContext.BaseDirectory, "Data"), data);
			s_boot = GameHost.Boot(data);
		}
		return s_boot;
	}

	public static bool TickUntil(Func<bool> condition, int frames)
	{
		for (int i = 0; i < frames && !condition(); i++)
			PlayerLoop.Tick(GameHost.FrameStep);
		return condition();
	}

	public static void Write(string path, string text)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, text);
	}

	private static void CopyDirectory(string from, string to)
	{
		Directory.CreateDirectory(to);
		foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
		{
			string target = Path.Combine(to, Path.GetRelativePath(from, file));
			Directory.CreateDirectory(Path.GetDirectoryName(target));
			File.Copy(file, target);
		}
	}
}
