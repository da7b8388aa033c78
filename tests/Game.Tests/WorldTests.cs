/*
 * Checks world components by building small scenes and ticking engine frames through TestGame: a
 * plane formation, a Bezier shell, a chain of path-driven move events, the effect and sound
 * caches, and the water LOD grid. Tests that build their objects by hand destroy them in finally.
 * The cache tests hand sounds and effects back to their managers instead.
 */
using System.Collections.Generic;
using TALBELOR;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class WorldTests
{
	static void Frames(int frames)
	{
		TestGame.TickUntil(() => false, frames);
	}

	static void AssertNear(Vector3 expected, Vector3 actual, float tolerance)
	{
		// Compares by distance so float error is tolerated, and prints both positions on failure.
		Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + ", got " + actual);
	}

	[Fact]
	public void PlanesTakeOffClimbToTheirHeightAndJoinTheirPlacesInTheFormation()
	{
		GameObject group = new GameObject("world planes");
		// The PlaneModel1 to PlaneModel3 children exist before ECComponentPlane is added. Its
		// modelPos then holds three slots 0.5 apart along z, centred on the group.
		for (int i = 1; i <= 3; i++)
			new GameObject("PlaneModel" + i).transform.parent = group.transform;
		ECComponentPlane formation = group.AddComponent<ECComponentPlane>();
		ECComponentFly[] planes = new ECComponentFly[3];
		for (int i = 0; i < 3; i++)
		{
			Transform model = group.transform.FindChild("PlaneModel" + (i + 1));
			model.localPosition = new Vector3(-2f, 0, 0);
			planes[i] = model.gameObject.AddComponent<ECComponentFly>();
			planes[i].group = i + 1;
			planes[i].Height = 5f;
			planes[i].mDest = new Vector3(0, 0, 40);
			// State 1 sends each plane toward mDest at Height 5.
			planes[i].mState = 1;
		}
		try
		{
			Assert.Equal(new[] { new Vector3(0, 0, -0.5f), Vector3.zero, new Vector3(0, 0, 0.5f) }, formation.modelPos);
			Transform plane = planes[0].transform;
			Frames(10);
			// For the first 10 frames the plane rolls along the ground: y stays 0 while x moves
			// forward from -2.
			Assert.Equal(0f, plane.position.y);
			Assert.True(plane.position.x > -2f);

			float lastY = 0f;
			// Height must never fall from one frame to the next until it reaches 5, within 300
			// frames.
			Assert.True(TestGame.TickUntil(() =>
			{
				Assert.True(plane.position.y >= lastY);
				lastY = plane.position.y;
				return plane.position.y >= 5f;
			}, 300));
			float bank = plane.eulerAngles.z;
			Assert.True(bank > 0f && bank <= 45.5f, "bank " + bank);
			float before = Vector3.Distance(new Vector3(plane.position.x, 0, plane.position.z), planes[0].mDest);
			Frames(150);
			// DeltaAngle maps 360 to 0, so this checks the bank has levelled within 3 decimals.
			// Meanwhile the horizontal distance to mDest must shrink by more than 5.
			Assert.Equal(0f, Mathf.DeltaAngle(0f, plane.eulerAngles.z), 3);
			Assert.True(Vector3.Distance(new Vector3(plane.position.x, 0, plane.position.z), planes[0].mDest) < before - 5f);

			float[] away = new float[3];
			for (int i = 0; i < 3; i++)
			{
				away[i] = Vector3.Distance(formation.modelPos[i], planes[i].transform.localPosition);
				// State 2 sends each plane back to its formation slot. After 50 frames each must
				// be within 1% of its starting offset, with state back at 0.
				planes[i].mState = 2;
			}
			Frames(50);
			for (int i = 0; i < 3; i++)
			{
				Assert.True(Vector3.Distance(formation.modelPos[i], planes[i].transform.localPosition) < away[i] * 0.01f);
				Assert.Equal(0, planes[i].mState);
			}
		}
		finally
		{
			Object.DestroyImmediate(group);
		}
	}

	[Fact]
	public void BezierShellFliesAlongItsCurveAndIsDestroyedAtTheEnd()
	{
		GameObject shell = new GameObject("world bezier shell");
		ECComponentBezier bezier = shell.AddComponent<ECComponentBezier>();
		bezier.startPos = new Vector3(0, 10, 0);
		bezier.endPos = new Vector3(30, 0, 0);
		bezier.life = 1f;
		Frames(1);
		// On the first frame the shell sits at startPos.
		Assert.Equal(bezier.startPos, shell.transform.position);
		Frames(15);
		// After 16 frames in total the shell must be at this point on its curve, within 0.01.
		AssertNear(new Vector3(22.5f, 7.5f, 0), shell.transform.position, 0.01f);

		Vector3 last = shell.transform.position;
		// Keeps the last position seen while the shell exists. The shell destroys itself within 30
		// frames, ending within 1 of endPos.
		Assert.True(TestGame.TickUntil(() =>
		{
			if (shell != null)
				last = shell.transform.position;
			return shell == null;
		}, 30));
		AssertNear(bezier.endPos, last, 1f);
	}

	/// <summary>
	/// Builds a WPath from one child point per position, each with an mTime of 1.
	/// </summary>
	static GameObject Path(string name, params Vector3[] points)
	{
		GameObject path = new GameObject(name);
		for (int i = 0; i < points.Length; i++)
		{
			GameObject point = new GameObject("p" + i);
			point.transform.parent = path.transform;
			point.transform.position = points[i];
			point.AddComponent<WPathPoint>().mTime = 1f;
		}
		path.AddComponent<WPath>();
		return path;
	}

	/// <summary>
	/// Creates a WEventMove under parent that drives the given object along the path, using
	/// GAMEOBJECT driver type and CURVE direction.
	/// </summary>
	static WEventMove Move(GameObject parent, string name, GameObject path, GameObject driver)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		WEventMove move = go.AddComponent<WEventMove>();
		move.mPath = path.transform;
		move.mDriverType = WEventMove.DRIVERTYPE.GAMEOBJECT;
		move.mDriver = driver.transform;
		move.mDirType = WEventMove.DIRTIONTYPE.CURVE;
		return move;
	}

	[Fact]
	public void MoveEventDrivesAnObjectAlongThePathThenStartsTheEventItHolds()
	{
		GameObject path = Path("world path", Vector3.zero, new Vector3(10, 0, 0), new Vector3(10, 0, 10));
		GameObject boat = new GameObject("world boat");
		GameObject tug = new GameObject("world tug");
		tug.transform.position = new Vector3(0, 0, -20);
		GameObject drama = new GameObject("world drama");
		WEventMove first = Move(drama, "boat move", path, boat);
		// The tug move is a child of the boat move's object. It starts only after the boat
		// finishes, so the tug must stay at its start until then.
		WEventMove then = Move(first.gameObject, "tug move", path, tug);
		WDrama play = drama.AddComponent<WDrama>();
		try
		{
			Frames(1);
			Assert.Equal(Vector3.zero, boat.transform.position);
			// At the start the boat faces +x, toward the second point.
			Assert.True(boat.transform.forward.x > 0.99f);
			bool passedMiddle = false;
			int frames = 0;
			Assert.True(TestGame.TickUntil(() =>
			{
				passedMiddle |= (boat.transform.position - new Vector3(10, 0, 0)).magnitude < 0.6f;
				frames++;
				if (!first.IsFinish())
					Assert.Equal(new Vector3(0, 0, -20), tug.transform.position);
				return first.IsFinish();
			}, 300));
			Assert.True(passedMiddle);
			// The two legs, each with mTime 1, must take between 40 and 80 frames.
			Assert.InRange(frames, 40, 80);
			AssertNear(new Vector3(10, 0, 10), boat.transform.position, 0.05f);
			// The drama is not finished while the held tug move still has to run.
			Assert.False(play.IsFinish());

			Assert.True(TestGame.TickUntil(() => then.IsFinish(), 300));
			AssertNear(new Vector3(10, 0, 10), tug.transform.position, 0.05f);
			Assert.True(play.IsFinish());
		}
		finally
		{
			Object.DestroyImmediate(drama);
			Object.DestroyImmediate(path);
			Object.DestroyImmediate(boat);
			Object.DestroyImmediate(tug);
		}
	}

	static string WriteAsset(string name, string type)
	{
		// Writes a one-row bundle of the given asset type under the assets path and returns its
		// relative name.
		TestGame.Write(System.IO.Path.Combine(EntryPointParam.AssetsPath, name), "\n1\t" + type + "\n");
		return name;
	}

	[Fact]
	public void FxCacheManHandsOutAnFxOneAndTakesItBackWhenItEndsOrItsAssetIsMissing()
	{
		TestGame.Boot();
		string name = WriteAsset("effects/world/boom.prefab.u3dext", "GameObject");
		FxCacheMan man = FxCacheMan.Instance;
		int count = man.fxCount(-1);
		// RequestFx parents the new FxOne under the cache manager and raises fxCount(-1) by one.
		FxOne one = man.RequestFx(name, 5);
		Assert.Same(man.transform, one.transform.parent);
		Assert.Equal(count + 1, man.fxCount(-1));
		one.Play(2f);
		// The effect loads over later frames; mFx appears as a child of the FxOne.
		Assert.True(TestGame.TickUntil(() => one.mFx != null, 30));
		Assert.Same(one.transform, one.mFx.transform.parent);
		GameObject instance = one.mFx;
		Frames(30);
		Assert.True(one.IsPlaying());
		// After Play(2f) ends, the FxOne moves under "unused FxOne", is deactivated, drops mFx,
		// and the count returns to its start.
		Assert.True(TestGame.TickUntil(() => !one.IsPlaying(), 40));
		Assert.Equal("unused FxOne", one.transform.parent.name);
		Assert.False(one.gameObject.activeSelf);
		Assert.Null(one.mFx);
		Assert.Equal(count, man.fxCount(-1));

		FxOne again = man.RequestFx(name, 5);
		// The same name hands back the same FxOne, and playing it reuses the earlier instance.
		Assert.Same(one, again);
		again.Play(-1f);
		Assert.Same(instance, again.mFx);
		again.Stop();
		Assert.Equal("unused FxOne", again.transform.parent.name);

		FxOne missing = man.RequestFx("effects/world/none.prefab.u3dext", 5);
		missing.Play(-1f);
		// With the asset missing, Play ends by itself and the FxOne returns to the unused pool. A
		// later request for that name returns null.
		Assert.True(TestGame.TickUntil(() => !missing.IsPlaying(), 30));
		Assert.Equal("unused FxOne", missing.transform.parent.name);
		Assert.Null(man.RequestFx("effects/world/none.prefab.u3dext", 5));
		Assert.Equal(count, man.fxCount(-1));
	}

	[Fact]
	public void WaterLodBuildsRingsAndSeamsThatTileTheSeaAndRebuildsForANewQuality()
	{
		GameObject water = new GameObject("world water");
		water.AddComponent<WaterBase>();
		GameObject lods = new GameObject("lods");
		lods.transform.parent = water.transform;
		for (int i = 1; i <= 4; i++)
			new GameObject("Lod0" + i).transform.parent = lods.transform;
		for (int l = 1; l <= 3; l++)
			for (int d = 1; d <= 4; d++)
				new GameObject(l + "" + (l + 1) + "_" + d).transform.parent = lods.transform;
		ECComponentWaterLod lod = water.AddComponent<ECComponentWaterLod>();
		try
		{
			// The containers hold 16+32+160+704+16+32+64 = 1024 tiles. All lie within 128 of the
			// centre in x and z, and there are 32 × 32 = 1024 distinct positions, so no two tiles
			// overlap.
			lod.InitLodWaterNew(2, 4, 8, 16, 2);
			Assert.True(lod.IsInited);
			Assert.Equal(WaterQuality.Medium, water.GetComponent<WaterBase>().waterQuality);
			Assert.Equal(0, lod.InnerMostLodLevel);
			Assert.Equal(16f, lod.InnerMostWaterBound);
			Transform total = water.transform.FindChild("lodTotalContainer");
			string[] containers = { "ContainerLod0", "ContainerLod1", "ContainerLod2", "ContainerLod3", "ContainerLod01", "ContainerLod12", "ContainerLod23" };
			int[] tiles = { 16, 32, 160, 704, 16, 32, 64 };
			HashSet<Vector3> seen = new HashSet<Vector3>();
			for (int i = 0; i < containers.Length; i++)
			{
				Transform container = total.FindChild(containers[i]);
				Assert.Equal(tiles[i], container.childCount);
				for (int j = 0; j < container.childCount; j++)
				{
					Vector3 p = container.GetChild(j).localPosition;
					Assert.True(Mathf.Abs(p.x) < 16 * 8 && Mathf.Abs(p.z) < 16 * 8);
					seen.Add(p);
				}
			}
			Assert.Equal(32 * 32, seen.Count);

			// InitLodWater removes lodTotalContainer. Two frames later its containers sit directly
			// under the water object with the counts below.
			lod.InitLodWater(0, 3, 6, 10, 3);
			Assert.Null(water.transform.FindChild("lodTotalContainer"));
			Frames(2);
			Assert.Equal(0, water.transform.FindChild("ContainerLod0").childCount);
			Assert.Equal(36, water.transform.FindChild("ContainerLod1").childCount);
			Assert.Equal(208, water.transform.FindChild("ContainerLod3").childCount);
			Assert.Equal(1, lod.InnerMostLodLevel);
			Assert.Equal(24f, lod.InnerMostWaterBound);
			Assert.Equal(WaterQuality.High, water.GetComponent<WaterBase>().waterQuality);
			// SetQuality(1) switches the water to Low quality.
			lod.SetQuality(1);
			Assert.Equal(WaterQuality.Low, water.GetComponent<WaterBase>().waterQuality);
		}
		finally
		{
			Object.DestroyImmediate(water);
		}
	}

	static SoundOne InUse(string name)
	{
		// Searches the cache manager's direct children for a SoundOne with this mName, returning
		// null if none is found.
		Transform man = SoundCacheMan.Instance.transform;
		for (int i = 0; i < man.childCount; i++)
		{
			SoundOne sound = man.GetChild(i).GetComponent<SoundOne>();
			if (sound != null && sound.mName == name)
				return sound;
		}
		return null;
	}

	[Fact]
	public void SoundPlaysFromLuaCallsLuaBackWhenDoneAndReturnsToTheCache()
	{
		TestGame.Lua();
		WriteAsset("sound/world/boom.wav.u3dext", "AudioClip");
		// Requests a one-shot in group 'world' at priority 5 with a callback that counts
		// completions and records m_type.
		Assert.Equal("true", TestGame.LuaString("(function() worldDone = 0 worldSound = SoundCacheMan.Instance:RequestSound('sound/world/boom.wav.u3dext', 'world', 5) worldSound:Play(0, false, function(s) worldDone = worldDone + 1 worldGroup = s.m_type end) return worldSound.m_playing end)()"));
		SoundOne sound = InUse("sound/world/boom.wav.u3dext");
		// The one-shot finishes within 5 frames. The callback runs once with the group name, and
		// the sound returns inactive to the unused pool.
		Assert.True(TestGame.TickUntil(() => TestGame.LuaString("worldDone") == "1", 5));
		Assert.Equal("world", TestGame.LuaString("worldGroup"));
		Assert.Equal("unused SoundOne", sound.transform.parent.name);
		Assert.False(sound.gameObject.activeSelf);

		// With true as the second argument, the sound is still playing after 30 frames and its
		// callback has not run.
		Assert.Equal("true", TestGame.LuaString("(function() worldSound = SoundCacheMan.Instance:RequestSound('sound/world/boom.wav.u3dext', 'world', 5) worldSound:Play(0, true, function(s) worldDone = worldDone + 1 end) return worldSound.IsPlaying end)()"));
		sound = InUse("sound/world/boom.wav.u3dext");
		Frames(30);
		Assert.True(sound.IsPlaying);
		Assert.Equal("1", TestGame.LuaString("worldDone"));
		// Stop(0.5) fades out: 8 frames later the sound still plays at a volume between 0.2 and
		// 0.6. It stops within 15 more frames, the callback runs and the sound returns to the
		// cache.
		Assert.Equal("true", TestGame.LuaString("(function() worldSound:Stop(0.5) return worldSound.IsPlaying end)()"));
		Frames(8);
		Assert.True(sound.IsPlaying);
		Assert.InRange(sound.currentVolume, 0.2f, 0.6f);
		Assert.True(TestGame.TickUntil(() => !sound.IsPlaying, 15));
		Assert.Equal("2", TestGame.LuaString("worldDone"));
		Assert.Equal("unused SoundOne", sound.transform.parent.name);
	}

	[Fact]
	public void FullSoundGroupGivesWayOnlyToEqualOrHigherPriorityAndAppliesItsVolumeAndMute()
	{
		TestGame.Boot();
		string name = WriteAsset("sound/world/click.wav.u3dext", "AudioClip");
		SoundCacheMan man = SoundCacheMan.Instance;
		// Limits the 'world ui' group to one sound at a time.
		man.SetVolumeMaxCount("world ui", 1);
		SoundOne low = man.RequestSound(name, "world ui", 5);
		low.Play(0f, true, null);
		// In the full group, priority 7 is refused with null. Priority 3 takes the slot and stops
		// the priority 5 sound, so smaller numbers win.
		Assert.Null(man.RequestSound(name, "world ui", 7));
		Assert.True(low.IsPlaying);
		SoundOne high = man.RequestSound(name, "world ui", 3);
		Assert.Equal(3, high.priority);
		Assert.False(low.m_playing);

		// Volume 0.4 applies to the playing sound at once. After the mute call the playing sound
		// stays unmuted while the group reports muted, and the next requested sound starts muted
		// at 0.4.
		man.SetVolume("world ui", 0.4f, true);
		man.SetMute("world ui", true, false);
		Assert.Equal(0.4f, high.currentVolume);
		Assert.False(high.mute);
		Assert.True(man.GetMute("world ui"));
		man.GiveBack(high);
		SoundOne next = man.RequestSound(name, "world ui", 9);
		Assert.True(next.mute);
		Assert.Equal(0.4f, next.volume);
		// A missing asset returns null even at priority 1.
		Assert.Null(man.RequestSound("sound/world/none.wav.u3dext", "world ui", 1));
		man.GiveBack(next);
	}
}
