/*
 * Exercises the native Lua bridge on a fresh state for each test, without booting the game host.
 * NewState opens the standard libraries, points LuaStatic.BaseDir at the repository's lua folder
 * and installs a C# loader ahead of the built-in module searchers. DoString runs a chunk under a
 * protected call and returns its first result as text, or that text prefixed with "ERROR: " on
 * failure. The tests check three things: C# errors reach Lua's pcall with their messages, modules
 * load through the file layer, and Vector3 values cross between C# and Lua through Funcs.
 */
using System;
using System.IO;
using LuaInterface;
using UnityEngine;
using Xunit;

public class LuaRuntimeTests
{
	static IntPtr NewState()
	{
		IntPtr L = LuaDLL.luaL_newstate();
		LuaDLL.luaL_openlibs(L);
		// Walks up from the test binary's folder until it finds Game.sln, so the lua folder is
		// resolved against the repository root wherever the tests run from.
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "Game.sln")))
			dir = Path.GetDirectoryName(dir);
		LuaStatic.BaseDir = Path.Combine(dir, "lua");
		Register(L, "csloader", LuaStatic.loader);
		// Inserting at index 1 puts csloader ahead of the built-in searchers, so require tries
		// LuaStatic.loader first.
		DoString(L, "table.insert(package.loaders, 1, csloader)");
		return L;
	}

	static void Register(IntPtr L, string name, lua_CFunction f)
	{
		LuaDLL.lua_pushcfunction(L, f);
		LuaDLL.lua_setglobal(L, name);
	}

	static string DoString(IntPtr L, string chunk)
	{
		// Records the stack height so the result or error is popped afterwards, leaving the stack
		// as it was for the next call.
		int top = LuaDLL.lua_gettop(L);
		// The && short-circuits, so a chunk that fails to load is never called. Both a load
		// failure and a runtime failure leave their message on top of the stack, which the next
		// line reads. pcall keeps one result.
		bool ok = LuaStatic.loadbuffer(L, chunk, "chunk") == 0 && LuaDLL.lua_pcall(L, 0, 1, 0) == 0;
		string result = (ok ? "" : "ERROR: ") + LuaDLL.lua_tostring(L, -1);
		LuaDLL.lua_settop(L, top);
		return result;
	}

	[Fact]
	public void ErrorsRaisedInCSharpReachLuasPcallWithTheirMessage()
	{
		IntPtr L = NewState();
		// argfail raises through luaL_argerror first, and the expected message on the assert below
		// comes from that call alone.
		Register(L, "argfail", l => { LuaDLL.luaL_argerror(l, 1, "number expected"); LuaDLL.luaL_error_dotnet(l, "second error"); return 0; });
		Register(L, "throws", l => { throw new InvalidOperationException("boom from C#"); });
		// calllua invokes its first argument from C#, so an error raised in that Lua function must
		// pass back through C# to the outer pcall with its chunk position prefix intact.
		Register(L, "calllua", l => { LuaDLL.lua_pushvalue(l, 1); LuaDLL.lua_call(l, 0, 1); return 1; });
		Assert.Equal("bad argument #1 to 'argfail' (number expected)", DoString(L, "local ok, e = pcall(function() return argfail({}) end) return e"));
		Assert.Contains("InvalidOperationException: boom from C#", DoString(L, "local ok, e = pcall(throws) return e"));
		Assert.Equal("[string \"chunk\"]:1: inner", DoString(L, "local ok, e = pcall(calllua, function() error('inner') end) return e"));
		// Outside any protected call, Lua's error called from C# surfaces as a LuaException whose
		// Message is the error value.
		LuaDLL.lua_getglobal(L, "error");
		LuaDLL.lua_pushstring(L, "outside");
		Assert.Equal("outside", Assert.Throws<LuaException>(() => LuaDLL.lua_call(L, 1, 0)).Message);
		LuaDLL.lua_close(L);
	}

	[Fact]
	public void LoaderReadsModulesThroughTheFileLayerAndFailsCleanlyOnAMissingOne()
	{
		IntPtr L = NewState();
		// Vector3's tostring prints each component with two decimals.
		Assert.Equal("(1.00, 2.00, 3.00)", DoString(L, "require 'Types.Vector3' return tostring(Vector3(1, 2, 3))"));
		string missing = DoString(L, "local ok, e = pcall(require, 'Types.Missing') return tostring(ok) .. ' ' .. e");
		Assert.StartsWith("false module 'Types.Missing' not found:", missing);
		// A missing module's message names the full path the loader tried: BaseDir plus the module
		// name with dots as folders and a .lua suffix.
		Assert.Contains("loader failed to read file with path: " + Path.Combine(LuaStatic.BaseDir, "Types/Missing.lua"), missing);
		LuaDLL.lua_close(L);
	}

	[Fact]
	public void Vector3CrossesFromCSharpToLuaAndBackThroughFuncs()
	{
		IntPtr L = NewState();
		DoString(L, "require 'Types.Vector3'");
		// AddObj pushes the C# Vector3 onto the Lua stack and setglobal pops it into v. In Lua,
		// (1.5, 2, -3) * 2 + (0, 0, 1) gives (3, 4, -5), which GetObj reads back.
		Funcs.AddObj(L, new Vector3(1.5f, 2f, -3f));
		LuaDLL.lua_setglobal(L, "v");
		DoString(L, "v = v * 2 + Vector3(0, 0, 1)");
		LuaDLL.lua_getglobal(L, "v");
		Assert.Equal(new Vector3(3f, 4f, -5f), (Vector3)Funcs.GetObj(L, -1));
		Funcs.AddObj(L, new Vector4(1f, 2f, 3f, 4f));
		LuaDLL.lua_setglobal(L, "v4");
		Assert.Equal("(1.00, 2.00, 3.00, 4.00)", DoString(L, "return tostring(v4)"));
		Register(L, "getobj", l => { Funcs.GetObj(l, 1); return 0; });
		// GetObj on a plain table raises a Lua error whose text ends with this reason, caught here
		// by pcall.
		Assert.EndsWith("(GetObj: table with no wlua special type)", DoString(L, "local ok, e = pcall(getobj, {}) return e"));
		LuaDLL.lua_close(L);
	}
}
