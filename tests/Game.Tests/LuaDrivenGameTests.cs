/*
 * Drives engine, UI and game components from Lua chunks run in the shared TestGame Lua state, then
 * checks the results from Lua globals and from the C# side. Run fails the test when a chunk fails,
 * and Frames advances a fixed number of ticks. Tests store results in luagame_-prefixed globals
 * and read them back as strings through TestGame.LuaString. The last two tests check how logs
 * reach Lua and how binding errors surface through pcall.
 */
using System;
using System.IO;
using System.Reflection;
using LuaInterface;
using UnityEngine;
using Xunit;

public class LuaDrivenGameTests
{
	static void Run(string chunk)
	{
		// DoString returns false when the chunk fails; the message points to the log for the Lua
		// error.
		Assert.True(TestGame.Lua().DoString(chunk), "Lua chunk failed (see the log)");
	}

	static void Frames(int frames)
	{
		TestGame.TickUntil(() => false, frames);
	}

	[Fact]
	public void LuaBuildsGameObjectsMovesTransformsAndFindsComponentsByName()
	{
		// The root is at (10, 0, 0) and the child at local (1, 2, 3), so the child's world x is
		// 11. Asking for a UILabel the child lacks gives nil.
		Run(@"
			local root = GameObject.GameObject('luagame_root')
			local child = GameObject.GameObject('luagame_child')
			child.transform.parent = root.transform
			root.transform.position = Vector3(10, 0, 0)
			child.transform.localPosition = Vector3(1, 2, 3)
			child:AddComponent('BoxCollider')
			luagame_engine = table.concat({ child.transform.position.x, root.transform.childCount,
				root.transform:Find('luagame_child').gameObject.name, tostring(child:GetComponent('BoxCollider') ~= nil),
				tostring(child:GetComponent('UILabel')), root:GetComponentInChildren('BoxCollider').gameObject.name }, ' ')");
		Assert.Equal("11 1 luagame_child true nil luagame_child", TestGame.LuaString("luagame_engine"));
		Transform child = GameObject.Find("luagame_root").transform.Find("luagame_child");
		Assert.Equal(new Vector3(11, 2, 3), child.position);
		Assert.NotNull(child.GetComponent<BoxCollider>());
		Run(@"
			RenderSettings.fog = true
			luagame_uibutton = GameObject.GameObject('luagame_uibutton'):AddComponent('UIButton')
			luagame_uibutton.hoverSprite = 'luagame_hover'
			GameObject.Find('luagame_root'):AddComponent('UIPanel')");
		// SystemInfo values must pass through to Lua unchanged, RealTime.time must equal
		// Time.unscaledTime, and dragHighlight must read false.
		Assert.Equal(SystemInfo.deviceModel + " " + SystemInfo.deviceUniqueIdentifier + " true true luagame_hover false", TestGame.LuaString(
			"SystemInfo.deviceModel .. ' ' .. SystemInfo.deviceUniqueIdentifier .. ' ' .. tostring(RenderSettings.fog) .. ' ' .. tostring(RealTime.time == Time.unscaledTime) .. ' ' .. luagame_uibutton.hoverSprite .. ' ' .. tostring(luagame_uibutton.dragHighlight)"));
		// GetComponents returns a Lua array indexed from 1 that holds exactly one panel.
		Assert.Equal("1 luagame_root", TestGame.LuaString("#GameObject.Find('luagame_root'):GetComponents('UIPanel') .. ' ' .. GameObject.Find('luagame_root'):GetComponents('UIPanel')[1].gameObject.name"));
	}

	[Fact]
	public void LuaSetsALabelSwitchesGroupedTogglesAndRunsATweenOverFrames()
	{
		Run(@"
			local label = GameObject.GameObject('luagame_label'):AddComponent('UILabel')
			label.text = 'Fleet ready'
			luagame_a = GameObject.GameObject('luagame_toggle_a'):AddComponent('UIToggle')
			luagame_b = GameObject.GameObject('luagame_toggle_b'):AddComponent('UIToggle')
			luagame_a.group = 7
			luagame_b.group = 7
			luagame_a.value = true
			luagame_tween = TweenPosition.Begin(label.gameObject, 0.5, Vector3(30, 0, 0))");
		Assert.Equal("Fleet ready", GameObject.Find("luagame_label").GetComponent<UILabel>().text);
		// Enum.Parse returns the numeric value, so both names come back as "2", including the
		// nested UILabel+Overflow type.
		Assert.Equal("2", TestGame.LuaString("Enum.Parse('UILabel+Overflow', 'ResizeFreely')"));
		Assert.Equal("2", TestGame.LuaString("Enum.Parse('UnityEngine.LogType', 'Warning')"));
		Run("luagame_panel_clip = GameObject.GameObject('luagame_clip'):AddComponent('UIPanel') luagame_panel_clip.baseClipRegion = Vector4(0, 0, 200, 100)");
		// The clip region's z and w, set here as 200 and 100, read back as width x height.
		Assert.Equal("200x100", TestGame.LuaString("luagame_panel_clip.baseClipRegion.z .. 'x' .. luagame_panel_clip.baseClipRegion.w"));
		Frames(1);
		Assert.Equal("true false luagame_toggle_a", TestGame.LuaString("tostring(luagame_a.value) .. ' ' .. tostring(luagame_b.value) .. ' ' .. UIToggle.GetActiveToggle(7).gameObject.name"));
		// Setting b to true unchecks a within the same call, with no tick in between.
		Run("luagame_b.value = true");
		Assert.Equal("false true luagame_toggle_b", TestGame.LuaString("tostring(luagame_a.value) .. ' ' .. tostring(luagame_b.value) .. ' ' .. UIToggle.GetActiveToggle(7).gameObject.name"));
		Frames(6);
		float x = float.Parse(TestGame.LuaString("luagame_tween.gameObject.transform.localPosition.x"));
		// After 6 ticks the tween to x = 30 is partway and still enabled; 15 more ticks finish it
		// at exactly 30 and disable it.
		Assert.InRange(x, 5f, 25f);
		Assert.Equal("true", TestGame.LuaString("luagame_tween.enabled"));
		Frames(15);
		Assert.Equal("30 false", TestGame.LuaString("luagame_tween.gameObject.transform.localPosition.x .. ' ' .. tostring(luagame_tween.enabled)"));
	}

	[Fact]
	public void ShipDrivenFromLuaGathersSpeedMovesAlongItsHeadingAndStopsAtZero()
	{
		// The ship needs a HostPlayer object and a model/hull/main_battery01_root hierarchy. With
		// fighting on, SetGunDirection(1, 90) turns that battery to 90 degrees.
		Run(@"
			GameObject.GameObject('HostPlayer')
			local go = GameObject.GameObject('luagame_ship')
			local model = GameObject.GameObject('model')
			model.transform.parent = go.transform
			local hull = GameObject.GameObject('hull')
			hull.transform.parent = model.transform
			GameObject.GameObject('main_battery01_root').transform.parent = hull.transform
			luagame_ship = go:AddComponent('ECComponentPlayer')
			luagame_ship.optInterval = false
			luagame_ship.attrGunRotateSpeed = 90
			ECGame.Instance.fighting = true
			luagame_ship:SetGunDirection(1, 90)
			luagame_ship.attrSpeed = 10
			luagame_ship.attrAcce = 2
			luagame_ship.attrAcceToFullSpeed = 5
			luagame_ship.attrWidth = 1
			luagame_ship.attrD0 = 50
			luagame_ship.speedLevel = 1");
		Frames(30);
		float speed = float.Parse(TestGame.LuaString("luagame_ship.speed"));
		// After 30 ticks at speed level 1 the ship is still gathering speed below its 10. Its x
		// travel is above 0.5 but below the current speed, and z stays 0.
		Assert.InRange(speed, 1f, 9f);
		Transform ship = GameObject.Find("luagame_ship").transform;
		Assert.InRange(ship.position.x, 0.5f, speed);
		Assert.Equal(0f, ship.position.z, 3);
		Assert.Equal(90f, ship.Find("model/hull/main_battery01_root").localEulerAngles.y, 3);
		// With speed level 0 and fighting off, the speed must reach exactly 0 within 90 ticks.
		Run("luagame_ship.speedLevel = 0 ECGame.Instance.fighting = false");
		Frames(90);
		Assert.Equal("0", TestGame.LuaString("luagame_ship.speed"));
		// Destroy is deferred to the end of the frame, unlike the DestroyImmediate calls used
		// elsewhere.
		UnityEngine.Object.Destroy(GameObject.Find("HostPlayer"));
		UnityEngine.Object.Destroy(ship.gameObject);
	}

	[Fact]
	public void PlaneTakesOffIntoFormationFliesToItsDestinationAndResetsForLaunch()
	{
		// State 4 hides the plane from the map; SetAirInfo then switches it to state 6 and shows
		// it.
		Run(@"
			local go = GameObject.GameObject('luagame_plane')
			for i = 1, 4 do
				GameObject.GameObject('PlaneModel' .. i).transform.parent = go.transform
			end
			luagame_plane = go:AddComponent('ECComponentPlane')
			luagame_plane.Speed = 3
			luagame_plane.SpeedMax = 6
			luagame_plane.TurnRadius = 5
			luagame_plane.Radius = 10
			luagame_plane.aroundshipRadius = 10
			luagame_plane.Height = 4
			luagame_plane:ChangeState(4)
			luagame_state = { luagame_plane.state, tostring(luagame_plane:IsShowMap()) }
			luagame_plane:SetAirInfo(0, 0, 0, 6, true, 20, 0, 0, nil, nil, nil, Vector3(0, 0, 0))
			table.insert(luagame_state, luagame_plane.state)
			table.insert(luagame_state, tostring(luagame_plane:IsShowMap()))");
		Assert.Equal("4 false 6 true", TestGame.LuaString("table.concat(luagame_state, ' ')"));
		Transform plane = GameObject.Find("luagame_plane").transform;
		for (int i = 0; i < 4; i++)
			Assert.Equal(new Vector3(0, 0, 0.5f * i - 0.75f), plane.Find("PlaneModel" + (i + 1)).localPosition);
		Frames(30);
		// After 30 ticks at Speed 3 the plane is near x = 3 and still at z = 0.
		Assert.InRange(plane.position.x, 2.5f, 3.5f);
		Assert.Equal(0f, plane.position.z, 3);
		Run("luagame_plane:ChangeState(2)");
		// State 2 hides the plane from the map and moves Destination.x to -1.
		Assert.Equal("2 false -1", TestGame.LuaString("luagame_plane.state .. ' ' .. tostring(luagame_plane:IsShowMap()) .. ' ' .. luagame_plane.Destination.x"));
	}

	[Fact]
	public void TorpedoPathRunsUntilItHitsAShipThenCallsItsLuaCallbackOnce()
	{
		// The torpedo starts at x = 5 with TimeHitShip set to 0.5, and the Lua callback records
		// the x where the hit happened.
		Run(@"
			local go = GameObject.GameObject('luagame_torpedo')
			luagame_torpedo = go:AddComponent('ECComponentTorpedoPath')
			luagame_torpedo:Init(Time.time, 1, Vector3(5, 0, 0), 3, 0, 0, 20)
			luagame_torpedo.TimeHitShip = 0.5
			luagame_hits = {}
			luagame_torpedo:Callback(function() table.insert(luagame_hits, go.transform.localPosition.x) end)");
		Frames(10);
		Assert.Equal("0", TestGame.LuaString("#luagame_hits"));
		// After 10 ticks there is no hit yet and the torpedo has moved to between 5.5 and 6.5.
		Assert.InRange(GameObject.Find("luagame_torpedo").transform.localPosition.x, 5.5f, 6.5f);
		Frames(20);
		// Twenty ticks later exactly one hit is recorded, at x = 6.5, and the callback field then
		// reads -2.
		Assert.Equal("1 6.5 -2", TestGame.LuaString("#luagame_hits .. ' ' .. luagame_hits[1] .. ' ' .. luagame_torpedo.callback"));
	}

	[Fact]
	public void CutsceneCallsDramaInitRunsItsLuaEventAndFinishesIntoLua()
	{
		// The Drama_ and DramaEvent_ globals are defined before CGLuaDrama is added, because
		// Drama_Init runs during AddComponent and is recorded before any tick.
		Run(@"
			luagame_drama = {}
			function Drama_Init(drama, id) table.insert(luagame_drama, 'init ' .. id) end
			function DramaEvent_Start(data, kind, id, evt) table.insert(luagame_drama, 'start ' .. kind .. ' ' .. id .. ' ' .. data.continueTime) end
			function DramaEvent_Release(data, kind, id, evt) table.insert(luagame_drama, 'release ' .. kind) end
			function Drama_Finish(id, drama) table.insert(luagame_drama, 'finish ' .. id) drama:ReleaseResource() end
			local go = GameObject.GameObject('luagame_cutscene')
			local step = GameObject.GameObject('luagame_step')
			step.transform.parent = go.transform
			step:AddComponent('CGLuaEventContinue')
			go:AddComponent('CGLuaDrama')");
		Assert.Equal("init luagame_cutscene", TestGame.LuaString("table.concat(luagame_drama, ', ')"));
		Frames(5);
		// The order is init, start with continueTime 0, finish, then release. Drama_Finish calls
		// ReleaseResource, which fires the release event after the finish.
		Assert.Equal("init luagame_cutscene, start CGLuaEventContinue luagame_cutscene 0, finish luagame_cutscene, release CGLuaEventContinue", TestGame.LuaString("table.concat(luagame_drama, ', ')"));
		Assert.True(GameObject.Find("luagame_cutscene").GetComponent<CGLuaDrama>().isFinished);
	}

	[Fact]
	public void GuiMsgHandlerDeliversClicksAndTogglesToItsLuaTableUntilUntouched()
	{
		Run(@"
			local panel = GameObject.GameObject('luagame_panel')
			luagame_handler = panel:AddComponent('GUIMsgHandler')
			for _, name in ipairs({ 'luagame_button', 'luagame_check' }) do
				local go = GameObject.GameObject(name)
				go.transform.parent = panel.transform
				go:AddComponent('BoxCollider')
			end
			GameObject.Find('luagame_check'):AddComponent('UIToggle')");
		// One tick passes before the message table is set and the panel touched.
		Frames(1);
		Run(@"
			local msgs = {}
			function msgs.onClick(frame, name) table.insert(frame.got, 'click ' .. name) end
			function msgs.onToggle(frame, name, on) table.insert(frame.got, 'toggle ' .. name .. ' ' .. tostring(on)) end
			luagame_frame = { got = {} }
			luagame_handler:SetMsgTable(msgs, luagame_frame)
			luagame_handler:Touch(GameObject.Find('luagame_panel'))");
		UICamera.Notify(GameObject.Find("luagame_button"), "OnClick", null);
		UICamera.Notify(GameObject.Find("luagame_check"), "OnClick", null);
		// For the toggle object, the toggle change reaches Lua before its click; the handlers get
		// the frame table as their first argument.
		Assert.Equal("click luagame_button, toggle luagame_check true, click luagame_check", TestGame.LuaString("table.concat(luagame_frame.got, ', ')"));
		Run("luagame_handler:UnTouch(GameObject.Find('luagame_panel'))");
		UICamera.Notify(GameObject.Find("luagame_button"), "OnClick", null);
		// After UnTouch, a click adds nothing, so three entries remain.
		Assert.Equal("3", TestGame.LuaString("#luagame_frame.got"));
		Run(@"
			local go = GameObject.GameObject('luagame_joystick')
			local joystick = go:AddComponent('UIJoystick')
			joystick.handle = GameObject.GameObject('luagame_handle').transform
			joystick.handle.parent = go.transform
			UICamera.currentCamera = go:AddComponent('Camera')
			UICamera.lastTouchPosition = Vector2(30, 40)
			UICamera.Notify(go, 'OnDrag', Vector2(3, 4))
			UICamera.currentCamera = nil
			luagame_joystick = tostring(joystick.JoyStickValue)");
		// The drag result is read back through tostring on JoyStickValue.
		Assert.Equal("(-0.89, -0.46, 0.00)", TestGame.LuaString("luagame_joystick"));
	}

	[Fact]
	public void EcDebugFromTheStartForwardsUnityLogsAndExceptionsToLuaOnUnityLog()
	{
		// Sets the private static _mainThreadId field to the current thread's id before this test
		// logs from it.
		typeof(BuglyAgent).GetField("_mainThreadId", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Environment.CurrentManagedThreadId);
		Run(@"
			luagame_logs = {}
			function OnUnityLog(kind, text) table.insert(luagame_logs, kind .. ' ' .. text) end");
		Debug.LogWarning("luagame warning");
		Debug.LogException(new InvalidOperationException("luagame boom"));
		Run("function OnUnityLog() end");
		// Log kinds arrive as Unity LogType numbers: 3 for Log, 2 for Warning, 4 for Exception.
		Assert.Contains("|3 Start update stages|", TestGame.LuaString("'|' .. table.concat(luagame_logs, '|') .. '|'"));
		Assert.Equal("2 luagame warning", TestGame.LuaString("luagame_logs[#luagame_logs - 2]"));
		Assert.Equal("4 System.InvalidOperationException: luagame boom", TestGame.LuaString("luagame_logs[#luagame_logs - 1]"));
		// One exception produces two entries: its message, then a stack traceback entry.
		Assert.StartsWith("4 \rException\nstack traceback:", TestGame.LuaString("luagame_logs[#luagame_logs]"));
	}

	[Fact]
	public void WrongArgumentsAndMissingModulesAreLuaErrorsThatPcallCatches()
	{
		LuaState lua = TestGame.Lua();
		// Records the Lua stack top, so the check further down shows the caught errors leave no
		// values behind.
		int top = LuaDLL.lua_gettop(lua.L);
		// The calls under pcall are SetActive without self, a string and a plain table where a
		// GameObject is expected, and require of an absent module.
		Run(@"
			local go = GameObject.GameObject('luagame_errors')
			local function err(f, ...) local ok, e = pcall(f, ...) return tostring(ok) .. ' ' .. tostring(e) end
			luagame_errors = {
				err(function() go.SetActive(false) end),
				err(TweenPosition.Begin, 'luagame_errors', 1, Vector3(0, 0, 0)),
				err(TweenPosition.Begin, {}, 1, Vector3(0, 0, 0)),
				err(require, 'luagame.missing'),
			}");
		Assert.StartsWith("false nullobj call", TestGame.LuaString("luagame_errors[1]"));
		Assert.Contains("InvalidCastException", TestGame.LuaString("luagame_errors[2]"));
		Assert.Contains("(GetObj: table with no wlua special type)", TestGame.LuaString("luagame_errors[3]"));
		string missing = TestGame.LuaString("luagame_errors[4]");
		Assert.StartsWith("false module 'luagame.missing' not found:", missing);
		// The not-found message lists the path the loader tried under LuaStatic.BaseDir.
		Assert.Contains("loader failed to read file with path: " + Path.Combine(LuaStatic.BaseDir, "luagame/missing.lua"), missing);
		Assert.Equal(top, LuaDLL.lua_gettop(lua.L));
		Assert.Equal("luagame_errors", TestGame.LuaString("GameObject.Find('luagame_errors').name"));
		// Console.Error is redirected to capture output and restored in finally even if Run fails.
		TextWriter console = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		try
		{
			Run("local go = GameObject.Find('luagame_errors') go:AddComponent('ShowQuitTips') luagame_quit_error = select(2, pcall(function() go:SendMessage('ShowQuitHint') end))");
		}
		finally
		{
			Console.SetError(console);
		}
		// SendMessage called with one argument fails on argument #2, and no [quittips] output
		// appears. Both results are joined into one string, so a failure shows them together.
		Assert.Equal("bad argument #2 to 'SendMessage' (GetObj: has wrong value type: no value) ran False", TestGame.LuaString("luagame_quit_error") + " ran " + log.ToString().Contains("[quittips]"));
	}
}
