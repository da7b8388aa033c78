/*
 * Exercises core Unity-side game parts inside the test host: the UI root built by GUIRoot, the
 * main camera's plane and trace-fire modes, ship rolling, grouped UIToggleEx with
 * GUIKeyInputDeliver, and fill tweens next to the cooldown widgets. Time advances only through
 * TestGame.TickUntil, which Frames wraps so a fixed number of ticks always runs. The camera tests
 * boot the game, wait for resources, and then give MainCamera its camera and targets through
 * static fields before switching modes. Every test builds its own GameObjects and destroys them in
 * a finally block, so nothing stays in the scene for later tests.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class GameCoreTests
{
	/// <summary>
	/// The predicate is never true, so TickUntil cannot stop early and runs exactly the given
	/// number of ticks; its result is ignored.
	/// </summary>
	static void Frames(int frames)
	{
		TestGame.TickUntil(() => false, frames);
	}

	/// <summary>
	/// Maps a Unity Euler angle from 0..360 into -180..180 so that small tilts either way compare
	/// as small numbers: 359.5 becomes -0.5, 12 stays 12, and 180 stays 180.
	/// </summary>
	static float Signed(float angle)
	{
		return angle > 180f ? angle - 360f : angle;
	}

	/// <summary>
	/// Passes when the camera's forward and the unit direction to the target have a dot product
	/// above 0.999, that is, less than about 2.6 degrees apart. If the camera and the target share
	/// a position, the direction normalizes to zero, the dot product is 0 and the check fails.
	/// </summary>
	static void AssertLooksAt(Camera cam, GameObject target)
	{
		Vector3 toTarget = (target.transform.position - cam.transform.position).normalized;
		Assert.True(Vector3.Dot(cam.transform.forward, toTarget) > 0.999f, "camera does not look at " + target.name);
	}

	[Fact]
	public void GUIRootBuildsTheUIRootWithItsOrthographicUICameraAndPanel()
	{
		int ui = LayerMask.NameToLayer("UI");
		GameObject root = GUIRoot.GetUIRootObj();
		UIRoot uiRoot = GUIRoot.GetUIRoot();
		Assert.Same(root, uiRoot.gameObject);
		Assert.Equal(UIRoot.Scaling.FixedSize, uiRoot.scalingStyle);
		// The 1.0 factor makes the aspect ratio a double rather than an integer quotient. A
		// 1024x768 screen (1.33) expects a manual height of 768, and 1920x1080 (1.78) expects 640.
		Assert.Equal(1.0 * Screen.width / Screen.height < 1.49 ? 768 : 640, uiRoot.manualHeight);
		Assert.Equal(ui, root.layer);
		Assert.NotNull(root.GetComponent<UIPanel>());

		Camera cam = GUIRoot.GetCamera();
		Assert.Same(root.transform, cam.transform.parent);
		Assert.Same(cam.gameObject, GUIRoot.GetCameraObj());
		Assert.True(cam.orthographic);
		// The culling mask must be exactly the UI layer's bit, so this camera draws nothing else;
		// with UI on layer 5 the mask is 32.
		Assert.Equal(1 << ui, cam.cullingMask);
		Assert.Equal(ui, cam.gameObject.layer);
		Assert.Same(cam.gameObject, GUIRoot.GetUICamera().gameObject);
		// A second call returns the same root, so the root is built once and then reused.
		Assert.Same(root, GUIRoot.GetUIRootObj());
	}

	[Fact]
	public void PlaneCameraFollowsItsTargetThroughTheGamesLateTickAndClampsItsZoom()
	{
		TestGame.Boot();
		// Fails unless EntryPoint reports its resources ready within 3000 ticks.
		Assert.True(TestGame.TickUntil(() => EntryPoint.Instance.ResourceReady, 3000));
		// The camera sits under its own root with a child named listener; destroying that root in
		// finally removes all three objects.
		Camera cam = new GameObject("core camera").AddComponent<Camera>();
		cam.transform.parent = new GameObject("core camera root").transform;
		new GameObject("listener").transform.parent = cam.transform;
		// An object named HostPlayer has to exist while the camera follows; destroying it further
		// down is what makes the camera stop.
		GameObject host = new GameObject("HostPlayer");
		GameObject plane = new GameObject("core plane");
		plane.transform.position = new Vector3(10, 5, 20);
		MainCamera.controledCamera = cam;
		MainCamera.targetPlane = plane;
		MainCamera game = ECGame.Instance.MainCamera;
		try
		{
			// Starting from EMPTY makes the following switch into plane mode a real mode change.
			game.ChangeMode((int)CameraModeType.EMPTY, 0);
			// The switch is made from Lua with mode 6, and the next assertion shows it lands on
			// PLANE in the same MainCamera instance.
			Assert.True(TestGame.Lua().DoString("ECGame.Instance.MainCamera:ChangeMode(6, 0)"));
			Frames(1);
			Assert.Equal((int)CameraModeType.PLANE, MainCamera.gameCamMode);
			// The camera keeps a fixed offset of (-2, 0, 2) from the plane: a plane at (10, 5, 20)
			// puts it at (8, 5, 22).
			Assert.Equal(plane.transform.position + new Vector3(-2, 0, 2), cam.transform.position);
			AssertLooksAt(cam, plane);

			plane.transform.position = new Vector3(100, 30, -50);
			Frames(1);
			// One tick after the plane jumps to (100, 30, -50), the camera is already at (98, 30,
			// -48), with no lag behind the target.
			Assert.Equal(plane.transform.position + new Vector3(-2, 0, 2), cam.transform.position);
			AssertLooksAt(cam, plane);

			game.ManualAdjustCamera("zoom", -100f);
			Frames(1);
			// The starting distance is the offset length, sqrt(8) ≈ 2.83. A zoom of -100 pushes it
			// out to the upper limit of 30, and +100 pulls it in to the lower limit of 2.
			Assert.Equal(30f, (cam.transform.position - plane.transform.position).magnitude, 3);
			game.ManualAdjustCamera("zoom", 100f);
			Frames(1);
			Assert.Equal(2f, (cam.transform.position - plane.transform.position).magnitude, 3);

			// With HostPlayer gone, the camera stays put even though the plane moves to the
			// origin.
			Object.DestroyImmediate(host);
			Vector3 still = cam.transform.position;
			plane.transform.position = Vector3.zero;
			Frames(1);
			Assert.Equal(still, cam.transform.position);
		}
		finally
		{
			Object.DestroyImmediate(host);
			Object.DestroyImmediate(plane);
			Object.DestroyImmediate(cam.transform.parent.gameObject);
		}
	}

	[Fact]
	public void TraceCameraFollowsTheShellAndGoesBackToThePreviousModeWhenTheShellIsGone()
	{
		TestGame.Boot();
		Assert.True(TestGame.TickUntil(() => EntryPoint.Instance.ResourceReady, 3000));
		Camera cam = new GameObject("trace camera").AddComponent<Camera>();
		cam.transform.parent = new GameObject("trace camera root").transform;
		new GameObject("listener").transform.parent = cam.transform;
		GameObject host = new GameObject("HostPlayer");
		GameObject plane = new GameObject("trace plane");
		GameObject salvo = new GameObject("trace salvo");
		// The shell is a child of the salvo, so deactivating the salvo also hides the shell.
		GameObject shell = new GameObject("trace shell");
		shell.transform.parent = salvo.transform;
		shell.transform.position = new Vector3(0, 3, 0);
		MainCamera.controledCamera = cam;
		MainCamera.targetPlane = plane;
		MainCamera.targetTrace = shell;
		MainCamera game = ECGame.Instance.MainCamera;
		try
		{
			// The path EMPTY, PLANE, TRACE_FIRE makes PLANE the previous mode that trace mode goes
			// back to.
			game.ChangeMode((int)CameraModeType.EMPTY, 0);
			game.ChangeMode((int)CameraModeType.PLANE, 0);
			game.ChangeMode((int)CameraModeType.TRACE_FIRE, 0);
			Frames(1);
			// The camera trails 5 units from the shell, behind it on z and above its height of 3,
			// and looks at it.
			Assert.Equal(5f, (cam.transform.position - shell.transform.position).magnitude, 3);
			Assert.True(cam.transform.position.z < 0f && cam.transform.position.y > 3f);
			AssertLooksAt(cam, shell);

			shell.transform.position = new Vector3(0, 3, 50);
			Frames(1);
			Assert.Equal(5f, (cam.transform.position - shell.transform.position).magnitude, 3);
			AssertLooksAt(cam, shell);

			// After the salvo is hidden, the camera stays in TRACE_FIRE for at least 30 ticks and
			// must be back in PLANE within 40 more.
			salvo.SetActive(false);
			Frames(30);
			Assert.Equal((int)CameraModeType.TRACE_FIRE, MainCamera.gameCamMode);
			Assert.True(TestGame.TickUntil(() => MainCamera.gameCamMode == (int)CameraModeType.PLANE, 40));
			Frames(1);
			AssertLooksAt(cam, plane);
		}
		finally
		{
			Object.DestroyImmediate(host);
			Object.DestroyImmediate(plane);
			Object.DestroyImmediate(salvo);
			Object.DestroyImmediate(cam.transform.parent.gameObject);
		}
	}

	[Fact]
	public void ShipRollRocksTheHullOverFramesAndRollsHarderWithItsHostAtSpeed()
	{
		// The host name matches no object, so this ship rolls only with its own settings.
		GameObject calm = RollingShip("core calm ship", "core no such host");
		GameObject hostShip = new GameObject("core roll host");
		GameObject model = new GameObject("model");
		model.transform.parent = hostShip.transform;
		new GameObject("hull").transform.parent = model.transform;
		// The host ship is at full speed: speed equals attrSpeed, both 10.
		ECComponentPlayer player = hostShip.AddComponent<ECComponentPlayer>();
		player.attrSpeed = 10f;
		player.speed = 10f;
		GameObject rough = RollingShip("core rough ship", "core roll host");
		try
		{
			List<Vector3> calmAngles = new List<Vector3>(), roughAngles = new List<Vector3>();
			// Records the hull's local Euler angles for both ships on each of 240 ticks.
			for (int i = 0; i < 30 * 8; i++)
			{
				Frames(1);
				calmAngles.Add(calm.transform.FindChild("hull").localEulerAngles);
				roughAngles.Add(rough.transform.FindChild("hull").localEulerAngles);
			}
			// The calm ship shows the same peak-to-peak rocking, 1 in roll and 0.5 in pitch, in
			// its first 120 samples and in samples 122 to 239. The ship following the fast host
			// rocks four times as far in the later window, 4 and 2.
			AssertRocks(calmAngles.GetRange(0, 120), 1f, 0.5f);
			AssertRocks(calmAngles.GetRange(122, 118), 1f, 0.5f);
			AssertRocks(roughAngles.GetRange(122, 118), 4f, 2f);
		}
		finally
		{
			Object.DestroyImmediate(calm);
			Object.DestroyImmediate(rough);
			Object.DestroyImmediate(hostShip);
		}
	}

	static GameObject RollingShip(string name, string hostName)
	{
		GameObject ship = new GameObject(name);
		new GameObject("hull").transform.parent = ship.transform;
		ECShipRoll roll = ship.AddComponent<ECShipRoll>();
		roll.name = hostName;
		// Roll and pitch share a cycle of 4, with roll angle 2 and pitch angle 1.
		roll.mRollcycle = 4f;
		roll.mPitchcycle = 4f;
		roll.mRollAngle = 2f;
		roll.mPitchAngle = 1f;
		return ship;
	}

	/// <summary>
	/// x is treated as roll and z as pitch. Yaw must stay at 0, and each peak-to-peak range must
	/// match within 0.15: x swinging between -0.5 and 0.5 gives a range of 1.
	/// </summary>
	static void AssertRocks(List<Vector3> angles, float rollRange, float pitchRange)
	{
		// The extremes start at opposite ends, so the first sample sets both min and max;
		// float.MinValue is the most negative float.
		float minX = float.MaxValue, maxX = float.MinValue, minZ = float.MaxValue, maxZ = float.MinValue;
		foreach (Vector3 e in angles)
		{
			Assert.Equal(0f, Signed(e.y), 3);
			minX = Mathf.Min(minX, Signed(e.x));
			maxX = Mathf.Max(maxX, Signed(e.x));
			minZ = Mathf.Min(minZ, Signed(e.z));
			maxZ = Mathf.Max(maxZ, Signed(e.z));
		}
		Assert.Equal(rollRange, maxX - minX, 0.15f);
		Assert.Equal(pitchRange, maxZ - minZ, 0.15f);
	}

	[Fact]
	public void ToggleExKeepsOneCheckedPerGroupAndHandsTheChangeToGUIKeyInputDeliver()
	{
		GameObject group = new GameObject("core toggles");
		UIToggleEx a = Toggle(group, "core toggle A", true);
		UIToggleEx b = Toggle(group, "core toggle B", false);
		List<UIToggleEx> delivered = new List<UIToggleEx>();
		// Both deliverers append to one shared list, so the list records the order in which the
		// toggles reported a change.
		a.gameObject.AddComponent<GUIKeyInputDeliver>().OnToggleExHandle += t => delivered.Add(t);
		b.gameObject.AddComponent<GUIKeyInputDeliver>().OnToggleExHandle += t => delivered.Add(t);
		try
		{
			Frames(1);
			Assert.True(a.value);
			Assert.False(b.value);
			Assert.Same(a, UIToggleEx.GetActiveToggle(7));
			// A checked toggle shows its active sprite at alpha 1 and hides its inactive one; an
			// unchecked toggle does the reverse.
			Assert.Equal(new[] { 1f, 0f, 0f, 1f }, new[] { a.activeSprite.alpha, a.inactiveSprite.alpha, b.activeSprite.alpha, b.inactiveSprite.alpha });

			delivered.Clear();
			// The click is handled synchronously inside SendMessage: A reports its uncheck first,
			// then B reports its check. The sprite alphas only settle after 10 ticks.
			b.SendMessage("OnClick");
			Assert.True(b.value);
			Assert.False(a.value);
			Assert.Same(b, UIToggleEx.GetActiveToggle(7));
			Assert.Equal(new[] { a, b }, delivered);
			Frames(10);
			Assert.Equal(new[] { 0f, 1f, 1f, 0f }, new[] { a.activeSprite.alpha, a.inactiveSprite.alpha, b.activeSprite.alpha, b.inactiveSprite.alpha });

			// While B is the only checked toggle in the group, neither clicking it again nor
			// setting value to false unchecks it, and no further changes are delivered.
			b.SendMessage("OnClick");
			b.value = false;
			Assert.True(b.value);
			Assert.Equal(2, delivered.Count);
			// Once optionCanBeNone is set, a click turns B off and group 7 has no active toggle.
			b.optionCanBeNone = true;
			b.SendMessage("OnClick");
			Assert.Null(UIToggleEx.GetActiveToggle(7));
		}
		finally
		{
			Object.DestroyImmediate(group);
		}
	}

	static UIToggleEx Toggle(GameObject parent, string name, bool on)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		UIToggleEx toggle = go.AddComponent<UIToggleEx>();
		// Both helper toggles share group 7, which GetActiveToggle is queried with.
		toggle.group = 7;
		toggle.startsActive = on;
		GameObject active = new GameObject("active");
		active.transform.parent = go.transform;
		toggle.activeSprite = active.AddComponent<UISprite>();
		GameObject inactive = new GameObject("inactive");
		inactive.transform.parent = go.transform;
		toggle.inactiveSprite = inactive.AddComponent<UISprite>();
		return toggle;
	}

	[Fact]
	public void TweenFillAmountFillsOverItsDurationAndCooldownTimerShowsTheTimeLeft()
	{
		GameObject go = new GameObject("core cooldown");
		UISprite sprite = go.AddComponent<UISprite>();
		sprite.fillAmount = 1f;
		// The child label is named Time; the test reads its text as the seconds left.
		UILabel label = new GameObject("Time").AddComponent<UILabel>();
		label.transform.parent = go.transform;
		GameObject cd = new GameObject("core cd");
		// The cooldown object stays inactive until slot 5 has been set from Lua, and is then
		// activated.
		cd.SetActive(false);
		UISprite cdSprite = cd.AddComponent<UISprite>();
		ECCoolDownComponent cooldown = cd.AddComponent<ECCoolDownComponent>();
		cooldown.CDIndex = 5;
		cooldown.TimeLeft = new GameObject("core cd time").AddComponent<UILabel>();
		try
		{
			// Sets cooldown slot 5 through the Lua TimeMgr; the 2 matches the 2-second tween
			// below.
			TestGame.Lua().DoString("ECGame.Instance.TimeMgr:SetCoolDown(5, 0, 2)");
			cd.SetActive(true);
			TweenFillAmount tween = TweenFillAmount.Begin(go, 2f, 0f);
			bool finished = false;
			EventDelegate.Add(tween.onFinished, () => finished = true);
			go.AddComponent<CooldownTimer>();
			Frames(30);
			// After 30 ticks the tween and the cooldown are both about halfway, and the label
			// shows about 1 of the 2 seconds left.
			Assert.Equal(0.5f, sprite.fillAmount, 0.05f);
			Assert.Equal(0.5f, cdSprite.fillAmount, 0.05f);
			Assert.Equal(1f, float.Parse(label.text), 0.1f);
			Assert.False(finished);
			// The tween must finish within 40 more ticks, end at exactly 0 and disable itself; one
			// tick later the label is empty.
			Assert.True(TestGame.TickUntil(() => finished, 40));
			Assert.Equal(0f, sprite.fillAmount);
			Assert.False(tween.enabled);
			Frames(1);
			Assert.Equal(string.Empty, label.text);

			// A duration of 0 applies the target fill at once, with no tick in between.
			TweenFillAmount.Begin(go, 0f, 0.25f);
			Assert.Equal(0.25f, sprite.fillAmount);
		}
		finally
		{
			Object.DestroyImmediate(go);
			Object.DestroyImmediate(cd);
			Object.DestroyImmediate(cooldown.TimeLeft.gameObject);
		}
	}
}
