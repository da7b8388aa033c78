/*
 * Shared harness for the test assembly. Boot copies the Data folder to a fresh temp directory,
 * starts a directory server, writes a platform config pointing at it and boots the host. The
 * result is kept in a static field, so later calls return the same object. TickUntil advances the
 * player loop one frame step at a time. Lua waits for wLua.L to exist, and LuaString evaluates an
 * expression through a global.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GameServer;
using LuaInterface;
using UnityEngine;

static class TestGame
{
	public static readonly string DirServerList = "<servers><server name=\"一\" ip=\"127.0.0.1\" port=\"29000\"/></servers>" + new string('x', 5000);
	private static GameObject s_boot;
	private static DirServer s_dir;

	public static GameObject Boot()
	{
		if (s_boot == null)
		{
			// A new GUID per run gives an empty folder, so File.Copy in CopyDirectory never meets
			// an existing target.
			string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
			CopyDirectory(Path.Combine(AppContext.BaseDirectory, "Data"), data);
			s_dir = new DirServer(0, DirServerList, "1.0.7", "1.0.7\n1.0.6\n");
			// Starting and stopping a listener on port 0 yields a free port that nothing listens
			// on, so the bi_log URL points at a refused port.
			TcpListener refused = new TcpListener(IPAddress.Loopback, 0);
			refused.Start();
			refused.Stop();
			File.WriteAllText(Path.Combine(data, "StreamingAssets", "config", "platform_config.xml"), "<platform><resource_update project=\"warship\" packprefix=\"res_\" packext=\".pck\" address=\"\" backup_address=\"\"/>" +
				"<dir address=\"127.0.0.1\" port=\"" + s_dir.Port + "\"/><bi_log game_id=\"tests\" url=\"http://127.0.0.1:" + ((IPEndPoint)refused.LocalEndpoint).Port + "/log\"/></platform>");
			s_boot = GameHost.Boot(data);
		}
		return s_boot;
	}

	public static bool TickUntil(Func<bool> condition, int frames)
	{
		// Checks the condition before each frame, ticks at most frames times with a 1 ms sleep,
		// and re-checks once at the end so success on the last frame counts.
		for (int i = 0; i < frames && !condition(); i++)
		{
			PlayerLoop.Tick(GameHost.FrameStep);
			Thread.Sleep(1);
		}
		return condition();
	}

	public static LuaState Lua()
	{
		Boot();
		// Lua starts during boot frames, so up to 3000 frames are allowed before giving up.
		if (!TickUntil(() => wLua.L != null, 3000))
			throw new InvalidOperationException("Lua did not start");
		return wLua.L;
	}

	public static string LuaString(string expression)
	{
		IntPtr L = Lua().L;
		// DoString reports only success, so the value travels through the global __test_result. A
		// failing chunk yields null.
		if (!wLua.L.DoString("__test_result = tostring(" + expression + ")"))
			return null;
		LuaDLL.lua_getglobal(L, "__test_result");
		string value = LuaDLL.lua_tostring(L, -1);
		LuaDLL.lua_pop(L, 1);
		return value;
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
			// GetRelativePath keeps the subfolder layout under the new root.
			string target = Path.Combine(to, Path.GetRelativePath(from, file));
			Directory.CreateDirectory(Path.GetDirectoryName(target));
			File.Copy(file, target);
		}
	}
}
