/*
 * Exposes the effect cache manager FxCacheMan to Lua as C callbacks. Each callback reads its
 * arguments from the Lua stack, calls the matching FxCacheMan member, pushes any result and
 * returns how many values it left for Lua. Instance callbacks take the receiver from stack slot 1
 * and their arguments from slot 2 on, while the LOD-level and cost-count callbacks are static and
 * read from slot 1. Register builds the method table and publishes it as the globals mtFxCacheMan
 * and mtpFxCacheMan. SetMtLink then needs mtFxCacheMan and mtpMonoBehaviour to exist, chains them
 * and creates the global FxCacheMan table, and both leave the stack depth as they found it.
 */
using LuaInterface;

using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

namespace LuaInterface
{
	public class LuaFxCacheMan
	{
		/// <summary>
		/// The same dictionary instance as LuaStatic.objs, keyed by a userdata address converted to
		/// a 64-bit integer; get_isnil looks wrapped objects up here.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_Instance(IntPtr L)
		{
			// With no instance, a null object with an empty type name is still pushed, so Lua gets
			// exactly one value either way.
			if (FxCacheMan.Instance == null)
			{ LuaStatic.addGameObject2Lua(L, null, string.Empty); }
			else
			{
				LuaStatic.addGameObject2Lua(L, FxCacheMan.Instance, "FxCacheMan");
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_RenderHide(IntPtr L)
		{
			// Slot 1 holds the receiver; whatever Funcs.GetObj returns that is not an FxCacheMan
			// becomes null through the as cast and leads to a Lua error with a traceback.
			FxCacheMan self = Funcs.GetObj(L, 1) as FxCacheMan;
			if (self == null)
			{
				{
					LuaStatic.traceback(L, "nullobj call");
					LuaDLL.lua_error(L);
					return 1;
				}
			}

			// Getters push one value and return 1; setters push nothing and return 0.
			LuaDLL.lua_pushboolean(L, self.RenderHide);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_RenderHide(IntPtr L)
		{
			FxCacheMan self = Funcs.GetObj(L, 1) as FxCacheMan;
			if (self == null)
			{
				{
					LuaStatic.traceback(L, "nullobj call");
					LuaDLL.lua_error(L);
					return 1;
				}
			}

			// Lua truthiness applies: only nil and false give false, so passing 0 or an empty
			// string sets RenderHide to true.
			self.RenderHide = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_maxFxCount(IntPtr L)
		{
			FxCacheMan self = Funcs.GetObj(L, 1) as FxCacheMan;
			if (self == null)
			{
				{
					LuaStatic.traceback(L, "nullobj call");
					LuaDLL.lua_error(L);
					return 1;
				}
			}

			LuaDLL.lua_pushinteger(L, self.maxFxCount);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_maxFxCount(IntPtr L)
		{
			FxCacheMan self = Funcs.GetObj(L, 1) as FxCacheMan;
			if (self == null)
			{
				{
					LuaStatic.traceback(L, "nullobj call");
					LuaDLL.lua_error(L);
					return 1;
				}
			}

			// In standard Lua, lua_tointeger yields 0 for an argument that is not a number, so a
			// call without a value sets the limit to 0; the result is narrowed by the int cast.
			self.maxFxCount = (int)LuaDLL.lua_tointeger(L, 2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_maxUnusedFxCount(IntPtr L)
		{
			FxCacheMan self = Funcs.GetObj(L, 1) as FxCacheMan;
			if (self == null)
			{
				{
					LuaStatic.traceback(L, "nullobj call");
					LuaDLL.lua_error(L);
					return 1;
				}
			}

			LuaDLL.lua_pushinteger(L, self.maxUnusedFxCount);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_maxUnusedFxCount(IntPtr L)
		{
			FxCacheMan self = Funcs.GetObj(L, 1) as FxCacheMan;
			if (self == null)
			{
				{
					LuaStatic.traceback(L, "nullobj call");
					LuaDLL.lua_error(L);
					return 1;
				}
			}

			self.maxUnusedFxCount = (int)LuaDLL.lua_tointeger(L, 2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_lodLevel(IntPtr L)
		{
			// Static member, so no receiver is read and the value is pushed directly.
			LuaDLL.lua_pushinteger(L, FxCacheMan.lodLevel);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_lodLevel(IntPtr L)
		{
			// Being static, the value comes from slot 1, not slot 2: a colon-style call puts the
			// receiver table in slot 1, which lua_tointeger turns into 0, and 0 is what gets
			// stored.
			FxCacheMan.lodLevel = (int)LuaDLL.lua_tointeger(L, 1);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_HighLodLevel(IntPtr L)
		{
			LuaDLL.lua_pushinteger(L, FxCacheMan.HighLodLevel);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_HighLodLevel(IntPtr L)
		{
			FxCacheMan.HighLodLevel = (int)LuaDLL.lua_tointeger(L, 1);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_MidLodLevel(IntPtr L)
		{
			LuaDLL.lua_pushinteger(L, FxCacheMan.MidLodLevel);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_MidLodLevel(IntPtr L)
		{
			FxCacheMan.MidLodLevel = (int)LuaDLL.lua_tointeger(L, 1);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_LodIndex(IntPtr L)
		{
			// Only a getter is registered for LodIndex.
			LuaDLL.lua_pushinteger(L, FxCacheMan.LodIndex);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int GetMaxLodCostLevelCount(IntPtr L)
		{
			int cost = default(int);
			int countLevel = default(int);
			{
				cost = (int)LuaDLL.lua_tointeger(L, 1);
				countLevel = (int)LuaDLL.lua_tointeger(L, 2);
				// Arguments are positional from slot 1: a call with 3 and 1 passes cost 3 and
				// countLevel 1, then pushes the int result.
				int ret = FxCacheMan.GetMaxLodCostLevelCount(cost, countLevel);
				LuaDLL.lua_pushinteger(L, ret);
				return 1;
			}
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int SetMaxLodCostLevelCount(IntPtr L)
		{
			int cost = default(int);
			int countLevel = default(int);
			int maxCount = default(int);
			{
				cost = (int)LuaDLL.lua_tointeger(L, 1);
				countLevel = (int)LuaDLL.lua_tointeger(L, 2);
				// The third argument is the maximum stored for the given cost and countLevel pair;
				// nothing is pushed, hence the 0 return.
				maxCount = (int)LuaDLL.lua_tointeger(L, 3);
				FxCacheMan.SetMaxLodCostLevelCount(cost, countLevel, maxCount);
				return 0;
			}
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int GetCurLodCostLevelCount(IntPtr L)
		{
			int cost = default(int);
			int countLevel = default(int);
			{
				cost = (int)LuaDLL.lua_tointeger(L, 1);
				countLevel = (int)LuaDLL.lua_tointeger(L, 2);
				// Reads the current count for the same cost and countLevel pair that
				// GetMaxLodCostLevelCount takes.
				int ret = FxCacheMan.GetCurLodCostLevelCount(cost, countLevel);
				LuaDLL.lua_pushinteger(L, ret);
				return 1;
			}
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int SetCurLodCostLevelCount(IntPtr L)
		{
			int cost = default(int);
			int countLevel = default(int);
			int count = default(int);
			{
				cost = (int)LuaDLL.lua_tointeger(L, 1);
				countLevel = (int)LuaDLL.lua_tointeger(L, 2);
				// The third argument is the current count to store; no result is pushed.
				count = (int)LuaDLL.lua_tointeger(L, 3);
				FxCacheMan.SetCurLodCostLevelCount(cost, countLevel, count);
				return 0;
			}
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int ClearCache(IntPtr L)
		{
			FxCacheMan self = Funcs.GetObj(L, 1) as FxCacheMan;
			if (self == null)
			{
				{
					LuaStatic.traceback(L, "nullobj call");
					LuaDLL.lua_error(L);
					return 1;
				}
			}

			self.ClearCache();
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int RequestFx(IntPtr L)
		{
			FxCacheMan self = Funcs.GetObj(L, 1) as FxCacheMan;
			if (self == null)
			{
				{
					LuaStatic.traceback(L, "nullobj call");
					LuaDLL.lua_error(L);
					return 1;
				}
			}

			string path = default(string);
			int poolDefaultCount = default(int);
			{
				path = LuaDLL.lua_tostring(L, 2);
				// Slot 3 becomes poolDefaultCount; if it is omitted or not a number, 0 is passed.
				poolDefaultCount = (int)LuaDLL.lua_tointeger(L, 3);
				var ret = self.RequestFx(path, poolDefaultCount);
				// The Lua-side type name defaults to the runtime class name of the returned
				// object. A string in slot 4 overrides it, and because lua_isstring is also true
				// for numbers, a number there is used as its text. For example, a call without a
				// fourth argument that gets back an object of class X registers it as "X".
				string typename = (ret == null) ? string.Empty : ret.GetType().Name;
				if (LuaDLL.lua_isstring(L, 4))
					typename = LuaDLL.lua_tostring(L, 4);
				// A null result still pushes one value (null with an empty name), keeping the
				// return count at 1.
				if (ret == null)
				{ LuaStatic.addGameObject2Lua(L, null, string.Empty); }
				else
				{
					LuaStatic.addGameObject2Lua(L, ret, typename);
				}
				return 1;
			}
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int GiveBack(IntPtr L)
		{
			FxCacheMan self = Funcs.GetObj(L, 1) as FxCacheMan;
			if (self == null)
			{
				{
					LuaStatic.traceback(L, "nullobj call");
					LuaDLL.lua_error(L);
					return 1;
				}
			}

			FxOne go = default(FxOne);
			{
				// A nil in slot 2 passes null to GiveBack; any other value goes through a direct
				// cast to FxOne, which throws in C# if the stored object has another type.
				if (!LuaDLL.lua_isnil(L, 2))
				{
					FxOne o;
					{
						o = (FxOne)Funcs.GetObj(L, 2);
					}
					go = o;
				}
				else
				{ go = null; }
				self.GiveBack(go);
				return 0;
			}
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int RemoveFx(IntPtr L)
		{
			FxCacheMan self = Funcs.GetObj(L, 1) as FxCacheMan;
			if (self == null)
			{
				{
					LuaStatic.traceback(L, "nullobj call");
					LuaDLL.lua_error(L);
					return 1;
				}
			}

			FxOne fx = default(FxOne);
			{
				// Same nil-to-null handling and direct cast as GiveBack.
				if (!LuaDLL.lua_isnil(L, 2))
				{
					FxOne o;
					{
						o = (FxOne)Funcs.GetObj(L, 2);
					}
					fx = o;
				}
				else
				{ fx = null; }
				self.RemoveFx(fx);
				return 0;
			}
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int fxCount(IntPtr L)
		{
			FxCacheMan self = Funcs.GetObj(L, 1) as FxCacheMan;
			if (self == null)
			{
				{
					LuaStatic.traceback(L, "nullobj call");
					LuaDLL.lua_error(L);
					return 1;
				}
			}

			int assetId = default(int);
			{
				// The asset id comes from slot 2, and the count returned for it is pushed as an
				// integer.
				assetId = (int)LuaDLL.lua_tointeger(L, 2);
				int ret = self.fxCount(assetId);
				LuaDLL.lua_pushinteger(L, ret);
				return 1;
			}
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int printInfo(IntPtr L)
		{
			FxCacheMan self = Funcs.GetObj(L, 1) as FxCacheMan;
			if (self == null)
			{
				{
					LuaStatic.traceback(L, "nullobj call");
					LuaDLL.lua_error(L);
					return 1;
				}
			}

			self.printInfo();
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int EraseAll(IntPtr L)
		{
			FxCacheMan self = Funcs.GetObj(L, 1) as FxCacheMan;
			if (self == null)
			{
				{
					LuaStatic.traceback(L, "nullobj call");
					LuaDLL.lua_error(L);
					return 1;
				}
			}

			self.EraseAll();
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L)
		{
			IntPtr self = LuaDLL.lua_touserdata(L, 1);
			FxCacheMan selfObj = null;
			object po = null;
			// The userdata pointer in slot 1 is the key into objs. With no entry the wrapper
			// reports nil (true); with an entry it reports whether the stored object compares
			// equal to null.
			if (objs.TryGetValue(self.ToInt64(), out po))
			{ selfObj = (FxCacheMan)po; LuaDLL.lua_pushboolean(L, selfObj == null); }
			else { LuaDLL.lua_pushboolean(L, true); }
			return 1;
		}

		public static void Register(IntPtr L)
		{
			// Builds the method table M; each push and setfield pair stores one callback under the
			// key that Lua code calls.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_Instance);
			LuaDLL.lua_setfield(L, -2, "get_Instance");
			LuaDLL.lua_pushstdcallcfunction(L, get_RenderHide);
			LuaDLL.lua_setfield(L, -2, "get_RenderHide");
			LuaDLL.lua_pushstdcallcfunction(L, set_RenderHide);
			LuaDLL.lua_setfield(L, -2, "set_RenderHide");
			LuaDLL.lua_pushstdcallcfunction(L, get_maxFxCount);
			LuaDLL.lua_setfield(L, -2, "get_maxFxCount");
			LuaDLL.lua_pushstdcallcfunction(L, set_maxFxCount);
			LuaDLL.lua_setfield(L, -2, "set_maxFxCount");
			LuaDLL.lua_pushstdcallcfunction(L, get_maxUnusedFxCount);
			LuaDLL.lua_setfield(L, -2, "get_maxUnusedFxCount");
			LuaDLL.lua_pushstdcallcfunction(L, set_maxUnusedFxCount);
			LuaDLL.lua_setfield(L, -2, "set_maxUnusedFxCount");
			LuaDLL.lua_pushstdcallcfunction(L, get_lodLevel);
			LuaDLL.lua_setfield(L, -2, "get_lodLevel");
			LuaDLL.lua_pushstdcallcfunction(L, set_lodLevel);
			LuaDLL.lua_setfield(L, -2, "set_lodLevel");
			LuaDLL.lua_pushstdcallcfunction(L, get_HighLodLevel);
			LuaDLL.lua_setfield(L, -2, "get_HighLodLevel");
			LuaDLL.lua_pushstdcallcfunction(L, set_HighLodLevel);
			LuaDLL.lua_setfield(L, -2, "set_HighLodLevel");
			LuaDLL.lua_pushstdcallcfunction(L, get_MidLodLevel);
			LuaDLL.lua_setfield(L, -2, "get_MidLodLevel");
			LuaDLL.lua_pushstdcallcfunction(L, set_MidLodLevel);
			LuaDLL.lua_setfield(L, -2, "set_MidLodLevel");
			LuaDLL.lua_pushstdcallcfunction(L, get_LodIndex);
			LuaDLL.lua_setfield(L, -2, "get_LodIndex");
			LuaDLL.lua_pushstdcallcfunction(L, GetMaxLodCostLevelCount);
			LuaDLL.lua_setfield(L, -2, "GetMaxLodCostLevelCount");
			LuaDLL.lua_pushstdcallcfunction(L, SetMaxLodCostLevelCount);
			LuaDLL.lua_setfield(L, -2, "SetMaxLodCostLevelCount");
			LuaDLL.lua_pushstdcallcfunction(L, GetCurLodCostLevelCount);
			LuaDLL.lua_setfield(L, -2, "GetCurLodCostLevelCount");
			LuaDLL.lua_pushstdcallcfunction(L, SetCurLodCostLevelCount);
			LuaDLL.lua_setfield(L, -2, "SetCurLodCostLevelCount");
			LuaDLL.lua_pushstdcallcfunction(L, ClearCache);
			LuaDLL.lua_setfield(L, -2, "ClearCache");
			LuaDLL.lua_pushstdcallcfunction(L, RequestFx);
			LuaDLL.lua_setfield(L, -2, "RequestFx");
			LuaDLL.lua_pushstdcallcfunction(L, GiveBack);
			LuaDLL.lua_setfield(L, -2, "GiveBack");
			LuaDLL.lua_pushstdcallcfunction(L, RemoveFx);
			LuaDLL.lua_setfield(L, -2, "RemoveFx");
			LuaDLL.lua_pushstdcallcfunction(L, fxCount);
			LuaDLL.lua_setfield(L, -2, "fxCount");
			LuaDLL.lua_pushstdcallcfunction(L, printInfo);
			LuaDLL.lua_setfield(L, -2, "printInfo");
			LuaDLL.lua_pushstdcallcfunction(L, EraseAll);
			LuaDLL.lua_setfield(L, -2, "EraseAll");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			// unbind is served by the shared LuaStatic.removeGameObjectFrameCache rather than by a
			// callback in this class.
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			// M is duplicated so that setglobal can publish it as mtFxCacheMan while M stays on
			// the stack for the proxy table built next.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtFxCacheMan");
			LuaDLL.lua_newtable(L);

			// set mtFxCacheMan.__index == mtFxCacheMan
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");

			// The stack here is [M, proxy]: setglobal consumes the proxy and the pop drops M, so
			// the net stack effect of Register is zero.
			LuaDLL.lua_setglobal(L, "mtpFxCacheMan");
			LuaDLL.lua_pop(L, 1);
		}
		public static void SetMtLink(IntPtr L)
		{
			// Must run after Register, because it reads mtFxCacheMan. Once mtpMonoBehaviour is its
			// metatable, keys missing from mtFxCacheMan are looked up through that table's
			// __index.
			LuaDLL.lua_getglobal(L, "mtFxCacheMan");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			LuaDLL.lua_setmetatable(L, -2);

			// Table T1 receives the name field and an __gc entry pointing at
			// LuaStatic.GameObjectGC; it later becomes the global FxCacheMan.
			LuaDLL.lua_newtable(L);

			LuaDLL.lua_pushstring(L, "FxCacheMan");
			LuaDLL.lua_setfield(L, -2, "name");

			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");

			LuaDLL.lua_newtable(L);

			// The stack is [mt, T1, T2, createcstable]. Each pushvalue(-4) copies the item three
			// below the top, so the three pushes supply mtFxCacheMan, T1 and T2 in that order.
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);

			// mtCS == mtFxCacheMan
			LuaDLL.lua_pushvalue(L, -4);

			// mtme = cstable.metatable
			LuaDLL.lua_pushvalue(L, -4);

			// pcall pops the function and its three arguments and keeps no results, so on success
			// the stack is back to [mt, T1, T2].
			LuaDLL.lua_pcall(L, 3, 0, 0);

			// T2 becomes T1's metatable, T1 is published as the global FxCacheMan, and the pop
			// removes mt, leaving the stack depth as it was on entry.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "FxCacheMan");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
