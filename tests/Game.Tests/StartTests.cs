using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
	[Fact]
	public void HostBootsEntryPointTicksFramesAndWritesTheLogFile()
	{
		PlayerLoop.Reset();
		string data = Path.Combine(Path.GetTempPath(), "game-start-" + System.Guid.NewGuid().ToString("N"));
		GameObject boot = GameHost.Boot(data);
		Assert.Same(EntryPoint.Instance, boot.GetComponent<EntryPoint>());
		int before = Time.frameCount;
		Assert.Equal(5, GameHost.RunFrames(5));
		Assert.Equal(before + 5, Time.frameCount);
		Debug.LogWarning("start test warning");
		string log = File.ReadAllText(Path.Combine(EntryPoint.Instance.AssetsPath, "logs", "gamelog.txt"));
		Assert.Contains("[systeminfo]", log);
		Assert.Contains("[warning] start test warning", log);
	}
}
