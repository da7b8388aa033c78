/*
 * Checks the booted host: EntryPoint is the singleton on the boot object, RunFrames advances
 * Time.frameCount, and warnings reach the log file. It then checks that Lua can require a config
 * from streaming assets and create engine objects. Parallel test runs are turned off for the whole
 * assembly because every test shares the one booted game in TestGame's static state.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
	[Fact]
	public void HostBootsEntryPointTicksFramesAndWritesTheLogFile()
	{
		GameObject boot = TestGame.Boot();
		Assert.Same(EntryPoint.Instance, boot.GetComponent<EntryPoint>());
		int before = Time.frameCount;
		// RunFrames returns the number of frames it ran, and frameCount advances by the same
		// amount.
		Assert.Equal(5, GameHost.RunFrames(5));
		Assert.Equal(before + 5, Time.frameCount);
		Debug.LogWarning("start test warning");
		string log = File.ReadAllText(Path.Combine(EntryPoint.Instance.AssetsPath, "logs", "gamelog.txt"));
		Assert.Contains("[systeminfo]", log);
		Assert.Contains("[warning] start test warning", log);
	}

	[Fact]
	public void StartRunsTheUpdateFlowThenLuaWithTheEngineBound()
	{
		TestGame.Write(Path.Combine(Application.streamingAssetsPath, "Configs", "starttest.lua"), "return 'config from streaming assets'");
		// The module name Configs.starttest maps to Configs/starttest.lua under streaming assets.
		Assert.Equal("config from streaming assets", TestGame.LuaString("require 'Configs.starttest'"));
		Assert.True(EntryPoint.Instance.ResourceReady);
		Assert.Equal("ship 3", TestGame.LuaString("(function() local go = GameObject.GameObject('ship') go.transform.position = Vector3(1, 2, 3) return go.name .. ' ' .. go.transform.position.z end)()"));
		Assert.NotNull(GameObject.Find("ship"));
	}
}
