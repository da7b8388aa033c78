using System;
using System.IO;
using System.Reflection;
using LuaInterface;
using UnityEngine;
using Xunit;

public class LuaJobTests
{
	static void Run(string chunk)
	{
		Assert.True(TestGame.Lua().DoString(chunk), "Lua chunk failed (see the log)");
	}

	static void Frames(int frames)
	{
		TestGame.TickUntil(() => false, frames);
	}

	[Fact]
	public void LuaBuildsGameObjectsMovesTransformsAndFindsComponentsByName()
	{
		Run(@"
			local root = GameObject.GameObject('luajob_root')
			local child = GameObject.GameObject('luajob_child')
			child.transform.parent = root.transform
			root.transform.position = Vector3(10, 0, 0)
			child.transform.localPosition = Vector3(1, 2, 3)
			child:AddComponent('BoxCollider')
			luajob_engine = table.concat({ child.transform.position.x, root.transform.childCount,
				root.transform:Find('luajob_child').gameObject.name, tostring(child:GetComponent('BoxCollider') ~= nil),
				tostring(child:GetComponent('UILabel')), root:GetComponentInChildren('BoxCollider').gameObject.name }, ' ')");
		Assert.Equal("11 1 luajob_child true nil luajob_child", TestGame.LuaString("luajob_engine"));
		Transform child = GameObject.Find("luajob_root").transform.Find("luajob_child");
		Assert.Equal(new Vector3(11, 2, 3), child.position);
		Assert.NotNull(child.GetComponent<BoxCollider>());
		Run(@"
			RenderSettings.fog = true
			luajob_button = GameObject.GameObject('luajob_button'):AddComponent('UIButton')
			luajob_button.hoverSprite = 'luajob_hover'
			GameObject.Find('luajob_root'):AddComponent('UIPanel')");
		Assert.Equal(SystemInfo.deviceModel + " " + SystemInfo.deviceUniqueIdentifier + " true true luajob_hover false", TestGame.LuaString(
			"SystemInfo.deviceModel .. ' ' .. SystemInfo.deviceUniqueIdentifier .. ' ' .. tostring(RenderSettings.fog) .. ' ' .. tostring(RealTime.time == Time.unscaledTime) .. ' ' .. luajob_button.hoverSprite .. ' ' .. tostring(luajob_button.dragHighlight)"));
		Assert.Equal("1 luajob_root", TestGame.LuaString("#GameObject.Find('luajob_root'):GetComponents('UIPanel') .. ' ' .. GameObject.Find('luajob_root'):GetComponents('UIPanel')[1].gameObject.name"));
	}

	[Fact]
	public void LuaSetsALabelSwitchesGroupedTogglesAndRunsATweenOverFrames()
	{
		Run(@"
			local label = GameObject.GameObject('luajob_label'):AddComponent('UILabel')
			label.text = 'Fleet ready'
			luajob_a = GameObject.GameObject('luajob_toggle_a'):AddComponent('UIToggle')
			luajob_b = GameObject.GameObject('luajob_toggle_b'):AddComponent('UIToggle')
			luajob_a.group = 7
			luajob_b.group = 7
			luajob_a.value = true
			luajob_tween = TweenPosition.Begin(label.gameObject, 0.5, Vector3(30, 0, 0))");
		Assert.Equal("Fleet ready", GameObject.Find("luajob_label").GetComponent<UILabel>().text);
		Assert.Equal("2", TestGame.LuaString("Enum.Parse('UILabel+Overflow', 'ResizeFreely')"));
		Assert.Equal("2", TestGame.LuaString("Enum.Parse('UnityEngine.LogType', 'Warning')"));
		Run("luajob_panel_clip = GameObject.GameObject('luajob_clip'):AddComponent('UIPanel') luajob_panel_clip.baseClipRegion = Vector4(0, 0, 200, 100)");
		Assert.Equal("200x100", TestGame.LuaString("luajob_panel_clip.baseClipRegion.z .. 'x' .. luajob_panel_clip.baseClipRegion.w"));
		Frames(1);
		Assert.Equal("true false luajob_toggle_a", TestGame.LuaString("tostring(luajob_a.value) .. ' ' .. tostring(luajob_b.value) .. ' ' .. UIToggle.GetActiveToggle(7).gameObject.name"));
		Run("luajob_b.value = true");
		Assert.Equal("false true luajob_toggle_b", TestGame.LuaString("tostring(luajob_a.value) .. ' ' .. tostring(luajob_b.value) .. ' ' .. UIToggle.GetActiveToggle(7).gameObject.name"));
		Frames(6);
		float x = float.Parse(TestGame.LuaString("luajob_tween.gameObject.transform.localPosition.x"));
		Assert.InRange(x, 5f, 25f);
		Assert.Equal("true", TestGame.LuaString("luajob_tween.enabled"));
		Frames(15);
		Assert.Equal("30 false", TestGame.LuaString("luajob_tween.gameObject.transform.localPosition.x .. ' ' .. tostring(luajob_tween.enabled)"));
	}

	[Fact]
	public void ShipDrivenFromLuaGathersSpeedMovesAlongItsHeadingAndStopsAtZero()
	{
		Run(@"
			GameObject.GameObject('HostPlayer')
			local go = GameObject.GameObject('luajob_ship')
			local model = GameObject.GameObject('model')
			model.transform.parent = go.transform
			local hull = GameObject.GameObject('hull')
			hull.transform.parent = model.transform
			GameObject.GameObject('main_battery01_root').transform.parent = hull.transform
			luajob_ship = go:AddComponent('ECComponentPlayer')
			luajob_ship.optInterval = false
			luajob_ship.attrGunRotateSpeed = 90
			ECGame.Instance.fighting = true
			luajob_ship:SetGunDirection(1, 90)
			luajob_ship.attrSpeed = 10
			luajob_ship.attrAcce = 2
			luajob_ship.attrAcceToFullSpeed = 5
			luajob_ship.attrWidth = 1
			luajob_ship.attrD0 = 50
			luajob_ship.speedLevel = 1");
		Frames(30);
		float speed = float.Parse(TestGame.LuaString("luajob_ship.speed"));
		Assert.InRange(speed, 1f, 9f);
		Transform ship = GameObject.Find("luajob_ship").transform;
		Assert.InRange(ship.position.x, 0.5f, speed);
		Assert.Equal(0f, ship.position.z, 3);
		Assert.Equal(90f, ship.Find("model/hull/main_battery01_root").localEulerAngles.y, 3);
		Run("luajob_ship.speedLevel = 0 ECGame.Instance.fighting = false");
		Frames(90);
		Assert.Equal("0", TestGame.LuaString("luajob_ship.speed"));
		UnityEngine.Object.Destroy(GameObject.Find("HostPlayer"));
		UnityEngine.Object.Destroy(ship.gameObject);
	}

	[Fact]
	public void PlaneTakesOffIntoFormationFliesToItsDestinationAndResetsForLaunch()
	{
		Run(@"
			local go = GameObject.GameObject('luajob_plane')
			for i = 1, 4 do
				GameObject.GameObject('PlaneModel' .. i).transform.parent = go.transform
			end
			luajob_plane = go:AddComponent('ECComponentPlane')
			luajob_plane.Speed = 3
			luajob_plane.SpeedMax = 6
			luajob_plane.TurnRadius = 5
			luajob_plane.Radius = 10
			luajob_plane.aroundshipRadius = 10
			luajob_plane.Height = 4
			luajob_plane:ChangeState(4)
			luajob_state = { luajob_plane.state, tostring(luajob_plane:IsShowMap()) }
			luajob_plane:SetAirInfo(0, 0, 0, 6, true, 20, 0, 0, nil, nil, nil, Vector3(0, 0, 0))
			table.insert(luajob_state, luajob_plane.state)
			table.insert(luajob_state, tostring(luajob_plane:IsShowMap()))");
		Assert.Equal("4 false 6 true", TestGame.LuaString("table.concat(luajob_state, ' ')"));
		Transform plane = GameObject.Find("luajob_plane").transform;
		for (int i = 0; i < 4; i++)
			Assert.Equal(new Vector3(0, 0, 0.5f * i - 0.75f), plane.Find("PlaneModel" + (i + 1)).localPosition);
		Frames(30);
		Assert.InRange(plane.position.x, 2.5f, 3.5f);
		Assert.Equal(0f, plane.position.z, 3);
		Run("luajob_plane:ChangeState(2)");
		Assert.Equal("2 false -1", TestGame.LuaString("luajob_plane.state .. ' ' .. tostring(luajob_plane:IsShowMap()) .. ' ' .. luajob_plane.Destination.x"));
	}

	[Fact]
	public void TorpedoPathRunsUntilItHitsAShipThenCallsItsLuaCallbackOnce()
	{
		Run(@"
			local go = GameObject.GameObject('luajob_torpedo')
			luajob_torpedo = go:AddComponent('ECComponentTorpedoPath')
			luajob_torpedo:Init(Time.time, 1, Vector3(5, 0, 0), 3, 0, 0, 20)
			luajob_torpedo.TimeHitShip = 0.5
			luajob_hits = {}
			luajob_torpedo:Callback(function() table.insert(luajob_hits, go.transform.localPosition.x) end)");
		Frames(10);
		Assert.Equal("0", TestGame.LuaString("#luajob_hits"));
		Assert.InRange(GameObject.Find("luajob_torpedo").transform.localPosition.x, 5.5f, 6.5f);
		Frames(20);
		Assert.Equal("1 6.5 -2", TestGame.LuaString("#luajob_hits .. ' ' .. luajob_hits[1] .. ' ' .. luajob_torpedo.callback"));
	}

	[Fact]
	public void CutsceneCallsDramaInitRunsItsLuaEventAndFinishesIntoLua()
	{
		Run(@"
			luajob_drama = {}
			function Drama_Init(drama, id) table.insert(luajob_drama, 'init ' .. id) end
			function DramaEvent_Start(data, kind, id, evt) table.insert(luajob_drama, 'start ' .. kind .. ' ' .. id .. ' ' .. data.continueTime) end
			function DramaEvent_Release(data, kind, id, evt) table.insert(luajob_drama, 'release ' .. kind) end
			function Drama_Finish(id, drama) table.insert(luajob_drama, 'finish ' .. id) drama:ReleaseResource() end
			local go = GameObject.GameObject('luajob_cutscene')
			local step = GameObject.GameObject('luajob_step')
			step.transform.parent = go.transform
			step:AddComponent('CGLuaEventContinue')
			go:AddComponent('CGLuaDrama')");
		Assert.Equal("init luajob_cutscene", TestGame.LuaString("table.concat(luajob_drama, ', ')"));
		Frames(5);
		Assert.Equal("init luajob_cutscene, start CGLuaEventContinue luajob_cutscene 0, finish luajob_cutscene, release CGLuaEventContinue", TestGame.LuaString("table.concat(luajob_drama, ', ')"));
		Assert.True(GameObject.Find("luajob_cutscene").GetComponent<CGLuaDrama>().isFinished);
	}

	[Fact]
	public void GuiMsgHandlerDeliversClicksAndTogglesToItsLuaTableUntilUntouched()
	{
		Run(@"
			local panel = GameObject.GameObject('luajob_panel')
			luajob_handler = panel:AddComponent('GUIMsgHandler')
			for _, name in ipairs({ 'luajob_button', 'luajob_check' }) do
				local go = GameObject.GameObject(name)
				go.transform.parent = panel.transform
				go:AddComponent('BoxCollider')
			end
			GameObject.Find('luajob_check'):AddComponent('UIToggle')");
		Frames(1);
		Run(@"
			local msgs = {}
			function msgs.onClick(frame, name) table.insert(frame.got, 'click ' .. name) end
			function msgs.onToggle(frame, name, on) table.insert(frame.got, 'toggle ' .. name .. ' ' .. tostring(on)) end
			luajob_frame = { got = {} }
			luajob_handler:SetMsgTable(msgs, luajob_frame)
			luajob_handler:Touch(GameObject.Find('luajob_panel'))");
		UICamera.Notify(GameObject.Find("luajob_button"), "OnClick", null);
		UICamera.Notify(GameObject.Find("luajob_check"), "OnClick", null);
		Assert.Equal("click luajob_button, toggle luajob_check true, click luajob_check", TestGame.LuaString("table.concat(luajob_frame.got, ', ')"));
		Run("luajob_handler:UnTouch(GameObject.Find('luajob_panel'))");
		UICamera.Notify(GameObject.Find("luajob_button"), "OnClick", null);
		Assert.Equal("3", TestGame.LuaString("#luajob_frame.got"));
		Run(@"
			local go = GameObject.GameObject('luajob_joystick')
			local joystick = go:AddComponent('UIJoystick')
			joystick.handle = GameObject.GameObject('luajob_handle').transform
			joystick.handle.parent = go.transform
			UICamera.currentCamera = go:AddComponent('Camera')
			UICamera.lastTouchPosition = Vector2(30, 40)
			UICamera.Notify(go, 'OnDrag', Vector2(3, 4))
			UICamera.currentCamera = nil
			luajob_joystick = tostring(joystick.JoyStickValue)");
		Assert.Equal("(-0.89, -0.46, 0.00)", TestGame.LuaString("luajob_joystick"));
	}

	[Fact]
	public void EcDebugFromTheStartForwardsUnityLogsAndExceptionsToLuaOnUnityLog()
	{
		typeof(BuglyAgent).GetField("_mainThreadId", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Environment.CurrentManagedThreadId);
		Run(@"
			luajob_logs = {}
			function OnUnityLog(kind, text) table.insert(luajob_logs, kind .. ' ' .. text) end");
		Debug.LogWarning("luajob warning");
		Debug.LogException(new InvalidOperationException("luajob boom"));
		Run("function OnUnityLog() end");
		Assert.Contains("|3 Start update stages|", TestGame.LuaString("'|' .. table.concat(luajob_logs, '|') .. '|'"));
		Assert.Equal("2 luajob warning", TestGame.LuaString("luajob_logs[#luajob_logs - 2]"));
		Assert.Equal("4 System.InvalidOperationException: luajob boom", TestGame.LuaString("luajob_logs[#luajob_logs - 1]"));
		Assert.StartsWith("4 \rException\nstack traceback:", TestGame.LuaString("luajob_logs[#luajob_logs]"));
	}

	[Fact]
	public void WrongArgumentsAndMissingModulesAreLuaErrorsThatPcallCatches()
	{
		LuaState lua = TestGame.Lua();
		int top = LuaDLL.lua_gettop(lua.L);
		Run(@"
			local go = GameObject.GameObject('luajob_errors')
			local function err(f, ...) local ok, e = pcall(f, ...) return tostring(ok) .. ' ' .. tostring(e) end
			luajob_errors = {
				err(function() go.SetActive(false) end),
				err(TweenPosition.Begin, 'luajob_errors', 1, Vector3(0, 0, 0)),
				err(TweenPosition.Begin, {}, 1, Vector3(0, 0, 0)),
				err(require, 'luajob.missing'),
			}");
		Assert.StartsWith("false nullobj call", TestGame.LuaString("luajob_errors[1]"));
		Assert.Contains("InvalidCastException", TestGame.LuaString("luajob_errors[2]"));
		Assert.Contains("(GetObj: table with no wlua special type)", TestGame.LuaString("luajob_errors[3]"));
		string missing = TestGame.LuaString("luajob_errors[4]");
		Assert.StartsWith("false module 'luajob.missing' not found:", missing);
		Assert.Contains("loader failed to read file with path: " + Path.Combine(LuaStatic.BaseDir, "luajob/missing.lua"), missing);
		Assert.Equal(top, LuaDLL.lua_gettop(lua.L));
		Assert.Equal("luajob_errors", TestGame.LuaString("GameObject.Find('luajob_errors').name"));
		TextWriter console = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		try
		{
			Run("local go = GameObject.Find('luajob_errors') go:AddComponent('ShowQuitTips') luajob_quit_error = select(2, pcall(function() go:SendMessage('ShowQuitHint') end))");
		}
		finally
		{
			Console.SetError(console);
		}
		Assert.Equal("bad argument #2 to 'SendMessage' (GetObj: has wrong value type: no value) ran False", TestGame.LuaString("luajob_quit_error") + " ran " + log.ToString().Contains("[quittips]"));
	}
}
