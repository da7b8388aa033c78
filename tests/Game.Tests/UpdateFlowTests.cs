using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using AssetUtility;
using PatcherSpace;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class UpdateFlowTests
{
	static object RunFlow(UIPanelUpdate panel, ReturnTuple<bool> result, List<Patcher.UpdateStage> stages)
	{
		IEnumerator flow = ResourceUpdate.UpdateCoroutine(panel, false, result).GetEnumerator();
		// Up to 3000 steps. When MoveNext returns false the flow has ended and null is returned.
		for (int frame = 0; frame < 3000 && flow.MoveNext(); frame++)
		{
			// A WaitForSeconds yield is returned at once, without stepping further; the failing
			// run below expects exactly this.
			if (flow.Current is WaitForSeconds)
				return flow.Current;
			Patcher.UpdateStage stage = Patcher.instance().getUpdateStage();
			// A stage is added only when it differs from the last one, so the list holds the
			// sequence of stage changes.
			if (stages.Count == 0 || stages[stages.Count - 1] != stage)
				stages.Add(stage);
			TestGame.TickUntil(() => false, 1);
		}
		return null;
	}

	static string Bundle(string text)
	{
		// One-row TextAsset bundle with base64 content, in the same text format as the resource
		// tests.
		return "\n1\tTextAsset\t" + Convert.ToBase64String(Encoding.UTF8.GetBytes(text)) + "\n";
	}

	[Fact]
	public void UpdateFlowRunsEachPatcherStageAgainstAFolderServerAndShowsAFailingStagesError()
	{
		TestGame.Boot();
		Assert.True(TestGame.TickUntil(() => EntryPoint.Instance.ResourceReady, 3000));
		string assets = EntryPointParam.AssetsPath;
		string server = Path.Combine(Path.GetTempPath(), "update-server-" + Guid.NewGuid().ToString("N"));
		// Server layout: version holds the latest number, numbered folders hold that version's
		// files, and expansion holds pack files.
		TestGame.Write(Path.Combine(server, "version"), "3");
		TestGame.Write(Path.Combine(server, "2/updflow/a.u3dext"), Bundle("v2"));
		TestGame.Write(Path.Combine(server, "3/updflow/a.u3dext"), Bundle("v3"));
		TestGame.Write(Path.Combine(server, "3/updflow/b.u3dext"), "b");
		TestGame.Write(Path.Combine(server, "expansion/updflow/pack.txt"), "pack");
		// Sum of the three versioned files' sizes. The finished progress text shows this byte
		// count as both done and total.
		long total = 0;
		foreach (string file in new[] { "2/updflow/a.u3dext", "3/updflow/a.u3dext", "3/updflow/b.u3dext" })
			total += new FileInfo(Path.Combine(server, file)).Length;
		string config = Path.Combine(Application.streamingAssetsPath, "config", "platform_config.xml");
		string original = File.ReadAllText(config);
		List<Object> dialogs = new List<Object>();
		try
		{
			File.WriteAllText(config, "<platform><resource_update project=\"warship\" packprefix=\"res_\" packext=\".pck\" address=\"file://" + server + "\" backup_address=\"\"/></platform>");
			UIPanelUpdate panel = ECUpdateUIManagerInstance.Value.CreateDialog<UIPanelUpdate>("UIPanelUpdate");
			ReturnTuple<bool> result = new ReturnTuple<bool>();
			List<Patcher.UpdateStage> stages = new List<Patcher.UpdateStage>();
			Assert.Null(RunFlow(panel, result, stages));
			Assert.True(result.value_0);
			Assert.Equal(new[] { Patcher.UpdateStage.InitResource, Patcher.UpdateStage.ExpansionPackUpdate, Patcher.UpdateStage.Update }, stages);
			Assert.Equal("3", File.ReadAllText(Path.Combine(assets, "version")));
			// Version 3's a.u3dext replaced version 2's.
			Assert.Equal("v3", ((TextAsset)ResourceManager.LoadResourceAndCleanUp("updflow/a.u3dext")).text);
			Assert.True(File.Exists(Path.Combine(assets, "updflow/b.u3dext")));
			Assert.Equal("pack", File.ReadAllText(Path.Combine(assets, "expansion/updflow/pack.txt")));
			Assert.Equal(1f, panel.sub_progress.value);
			Assert.Equal(GameUpdateManager.Instance.GetString("resources up to date"), panel.sub_statusText.text);
			// The status text is the localized string, not the lookup key.
			Assert.NotEqual("resources up to date", panel.sub_statusText.text);
			Assert.Equal(string.Format("{0:0.0} B/{0:0.0} B", total), panel.sub_progressText.text);
			// One frame after the flow ends the panel is destroyed, and Unity's == then treats it
			// as null.
			TestGame.TickUntil(() => false, 1);
			Assert.True(panel == null);

			string nowhere = Path.Combine(server, "nowhere");
			File.WriteAllText(config, "<platform><resource_update project=\"warship\" packprefix=\"res_\" packext=\".pck\" address=\"" + nowhere + "\" backup_address=\"\"/></platform>");
			panel = ECUpdateUIManagerInstance.Value.CreateDialog<UIPanelUpdate>("UIPanelUpdate");
			dialogs.Add(panel.gameObject);
			stages.Clear();
			Assert.IsType<WaitForSeconds>(RunFlow(panel, result, stages));
			Assert.False(result.value_0);
			// The flow fails in ExpansionPackUpdate and pauses with result false.
			Assert.Equal(Patcher.UpdateStage.ExpansionPackUpdate, stages[stages.Count - 1]);
			UpdateMessageBox box = Object.FindObjectOfType<UpdateMessageBox>();
			dialogs.Add(box.gameObject);
			string failed = GameUpdateManager.Instance.GetString("update failed");
			Assert.Equal(failed, box.messageText.text);
			Assert.Equal(failed, panel.sub_statusText.text);
			Assert.Contains("Error message: cannot reach the update server " + nowhere, File.ReadAllText(Path.Combine(EntryPoint.Instance.AssetsPath, "logs", "gamelog.txt")));
		}
		finally
		{
			// Restores the shared config and destroys the dialogs even when an assertion fails,
			// since later tests reuse the booted game.
			File.WriteAllText(config, original);
			foreach (Object dialog in dialogs)
				Object.DestroyImmediate(dialog);
		}
	}
}
