/*
 * Checks three components against hand-worked numbers: a grid that culls its items inside a
 * clipped scroll view, a path built from child point objects, and a generator that builds meshes
 * from JSON files in a folder. Each test builds its own scene objects and destroys them when done.
 */
using System;
using System.IO;
using TALBELOR;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class WidgetPathAndModelTests
{
	[Fact]
	public void BetterGridStacksItsItemsAndCullsThoseOutsideTheScrollView()
	{
		GameObject view = new GameObject("view");
		UIPanel panel = view.AddComponent<UIPanel>();
		panel.clipping = UIDrawCall.Clipping.SoftClip;
		// A 100-high clip centred on the origin shows y from -50 to 50, and zero softness keeps
		// that edge sharp.
		panel.baseClipRegion = new Vector4(0, 0, 100, 100);
		panel.clipSoftness = Vector2.zero;
		UIScrollView scroll = view.AddComponent<UIScrollView>();
		scroll.movement = UIScrollView.Movement.Vertical;
		GameObject content = new GameObject("grid");
		content.transform.parent = view.transform;
		UIBetterGrid grid = content.AddComponent<UIBetterGrid>();
		grid.cullContent = true;
		for (int i = 0; i < 10; i++)
		{
			UISprite item = new GameObject("item" + i).AddComponent<UISprite>();
			item.width = 100;
			item.height = 40;
			grid.AddChild(item.transform);
		}
		// Items stack downward by their 40 height, so item 3 sits at 3 × -40 = -120.
		Assert.Equal(new Vector3(0, -120, 0), grid.GetChild(3).localPosition);
		Assert.True(grid.GetChild(1).gameObject.activeSelf);
		// Item 1 at -40 lies inside the clip, but item 9 at -360 lies far below it.
		Assert.False(grid.GetChild(9).gameObject.activeSelf);

		// Scrolling up 300 moves item 0 to 300, out of view, and item 8 from -320 to -20, into
		// view.
		scroll.MoveRelative(new Vector3(0, 300, 0));
		Assert.False(grid.GetChild(0).gameObject.activeSelf);
		Assert.True(grid.GetChild(8).gameObject.activeSelf);

		// Removing an item restacks the rest, so the old item 1 moves up to the origin.
		grid.RemoveAt(0);
		Assert.Equal(9, grid.GetChildListCount());
		Assert.Equal(Vector3.zero, grid.GetChild(0).localPosition);

		grid.AutoScrollDown();
		// The scroll settles over later frames, so the test runs frames before it compares the
		// panel's bottom edge with the content bounds.
		GameHost.RunFrames(3);
		Vector4 clip = panel.finalClipRegion;
		Assert.Equal(scroll.bounds.min.y, clip.y - clip.w * 0.5f, 2);
		Assert.True(grid.GetChild(8).gameObject.activeSelf);
		Object.DestroyImmediate(view);
	}

	[Fact]
	public void PathMeasuresItsPointsThroughITweenAndDerivesSpeedsAndFovs()
	{
		GameObject root = new GameObject("path");
		// Gaps of 10 and 20 make a length of 30, so the points fall at 0, 1/3 and 1 of the path.
		float[] xs = { 0, 10, 30 };
		for (int i = 0; i < xs.Length; i++)
		{
			GameObject point = new GameObject("p" + i);
			point.transform.parent = root.transform;
			point.transform.position = new Vector3(xs[i], 0, 0);
			WPathPoint info = point.AddComponent<WPathPoint>();
			info.mTime = 2f;
			// Point 1 keeps its own field of view of 45, and the -1 points are expected to come
			// back as 60.
			info.mFov = i == 1 ? 45f : -1f;
		}
		WPath path = root.AddComponent<WPath>();
		float[] percents = path.GetPointPercents();
		Assert.Equal(0f, percents[0]);
		Assert.Equal(1f / 3f, percents[1], 3);
		Assert.Equal(1f, percents[2], 3);
		Vector3[] speeds = path.GetSpeeds();
		Assert.Equal(5, speeds.Length);
		// Each segment takes 2 seconds, so a third of the path gives 1/6 per second and two thirds
		// give 1/3.
		Assert.Equal(1f / 6f, speeds[0].y, 3);
		Assert.Equal(1f / 3f, speeds[4].y, 3);
		Assert.Equal(new[] { 60f, 45f, 60f }, Array.ConvertAll(path.GetFovs(), f => f.x));

		// The speed arrays are computed again only after CalcData is called.
		path.mInitSpeed = 0.5f;
		path.CalcData();
		Assert.Equal(0.51f, path.GetSpeeds()[0].y, 3);
		Object.DestroyImmediate(root);

		GameObject single = new GameObject("single path");
		GameObject only = new GameObject("p0");
		only.transform.parent = single.transform;
		only.transform.position = new Vector3(10, 0, 0);
		only.AddComponent<WPathPoint>().mTime = 2f;
		WPath one = single.AddComponent<WPath>();
		// A single point gets a start point added at the origin, and covering the whole path in 2
		// seconds gives 0.5.
		one.AddInitPoint(Vector3.zero, Vector3.forward, Vector3.up, 50f);
		Assert.Equal(2, one.GetPointsPos().Length);
		Assert.Equal(0.5f, one.GetSpeedAtPoints()[1].y, 3);
		Object.DestroyImmediate(single);
	}

	[Fact]
	public void ModelGenBuildsArmourMeshesFromTheShipModelJsonFiles()
	{
		string dir = Path.Combine(Path.GetTempPath(), "models-" + Guid.NewGuid().ToString("N"));
		TestGame.Write(Path.Combine(dir, "AGM067_6in50_Mk5.json"), "{ \"materials\": { \"deck\": { \"type\": 100 }, \"belt\": { \"type\": 40 } },\n"
			+ " \"objects\": { \"armor\": { \"vertices\": [0, 0, 0, 1, 0, 0, 0, 1.5, -2],\n"
			+ " \"groups\": [ { \"material\": \"deck\", \"indices\": [0, 1, 2] }, { \"material\": \"belt\", \"indices\": [2, 1, 0] } ] } } }");
		// No child is expected for this file, because only the two groups in the JSON file produce
		// children.
		TestGame.Write(Path.Combine(dir, "notes.txt"), "not a model");
		GameObject go = new GameObject("models");
		try
		{
			GameModelGen gen = go.AddComponent<GameModelGen>();
			gen.path = dir;
			gen.Init();
			Assert.Equal(2, go.transform.childCount);
			Transform belt = go.transform.GetChild(1);
			// The child for the second group takes the file name plus its group index.
			Assert.Equal("AGM067_6in50_Mk5_1", belt.name);
			Mesh mesh = belt.GetComponent<MeshFilter>().sharedMesh;
			Assert.Equal(new Vector3(0, 1.5f, -2), mesh.vertices[2]);
			Assert.Equal(new[] { 2, 1, 0 }, mesh.triangles);
			// The armour value comes from the type field of the group's material.
			Assert.Equal(40, belt.GetComponent<ECShipArmourModelNew>().armor);
			Assert.Equal(0.2f, mesh.uv[1].x, 4);
		}
		finally
		{
			Object.DestroyImmediate(go);
		}
	}
}
