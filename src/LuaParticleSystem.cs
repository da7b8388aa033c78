/*
 * Exposes a Unity ParticleSystem component to Lua scripts through static callbacks that Lua calls
 * as C functions. Every callback finds the target component from the userdata in stack slot 1,
 * raises a Lua error if that lookup gives no ParticleSystem, then reads its arguments from slots 2
 * and up, calls the matching Unity property or method, and pushes any result back. Register builds
 * one method table from these callbacks and stores it as the global mtParticleSystem, along with a
 * table mtpParticleSystem whose __index points at it. SetMtLink must run after Register, and after
 * mtpComponent exists, because it reads both globals, chains them together and publishes the
 * global ParticleSystem.
 */
namespace LuaInterface
{
	using System;
	using System.Collections.Generic;
	using AOT;
	/// <summary>
	/// Holds no instance state; all behaviour is in static members, and the instance constructor
	/// does nothing.
	/// </summary>
	public class LuaParticleSystem
	{
		public LuaParticleSystem ()
		{
		}
		/// <summary>
		/// Holds the same dictionary instance as LuaStatic.objs, so entries added elsewhere are
		/// visible here. get_isnil looks it up using the userdata pointer converted to a long as
		/// the key.
		/// </summary>
		public static readonly Dictionary<long,object> objs = LuaStatic.objs;
		/// <summary>
		/// The attribute lets these static methods be called back from native code in ahead-of-time
		/// compiled builds. Each one follows the lua_CFunction contract: it receives the Lua state
		/// and returns how many values it pushed.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  get_startDelay(IntPtr L)
		{
			// Slot 1 is the self argument of a colon call from Lua. The as-cast gives null both
			// when no object is found and when the object is not a ParticleSystem, and both cases
			// take the error branch.
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			// This guard is repeated in every callback below: it records a traceback tagged
			// "nullobj call" and raises a Lua error rather than touching a null component.
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Lua numbers are doubles, so the float property widens without loss. The 1 returned
			// tells Lua that one value was pushed.
			LuaDLL.lua_pushnumber(L, a.startDelay);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  set_startDelay(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Slot 2 holds the new value. lua_tonumber yields a double that is narrowed to float,
			// so 0.1 arrives as the nearest float. The setter returns 0 because it pushes nothing.
			a.startDelay = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  get_isPlaying(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Read-only in this binding: Register adds a getter for this state but no setter.
			LuaDLL.lua_pushboolean(L, a.isPlaying);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  get_isStopped(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, a.isStopped);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  get_isPaused(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, a.isPaused);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  get_loop(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, a.loop);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  set_loop(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// lua_toboolean applies Lua truthiness: only nil and false become false, so passing 0
			// from Lua sets loop to true.
			a.loop = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  get_playOnAwake(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, a.playOnAwake);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  set_playOnAwake(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			a.playOnAwake = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  get_time(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, a.time);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  set_time(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Same narrowing as set_startDelay. Whatever range checks apply to the playback
			// position happen inside Unity, not here.
			a.time = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  get_duration(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// duration has only a getter in Register, so Lua cannot change it through this table.
			LuaDLL.lua_pushnumber(L, a.duration);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  get_playbackSpeed(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, a.playbackSpeed);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  set_playbackSpeed(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			a.playbackSpeed = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  get_particleCount(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Integer properties go through lua_pushinteger, so the Lua side gets a whole number
			// instead of a float.
			LuaDLL.lua_pushinteger(L, a.particleCount);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  get_safeCollisionEventSize(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Read-only here. Its value is meant for sizing the table passed to
			// GetCollisionEvents, whose length sets how many events can be copied out.
			LuaDLL.lua_pushinteger(L, a.safeCollisionEventSize);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  get_enableEmission(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, a.enableEmission);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  set_enableEmission(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			a.enableEmission = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  get_emissionRate(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, a.emissionRate);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  set_emissionRate(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Like the other float setters, a value Lua cannot convert to a number reaches Unity
			// as 0.
			a.emissionRate = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  get_startSpeed(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, a.startSpeed);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  set_startSpeed(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			a.startSpeed = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  get_startSize(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, a.startSize);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  set_startSize(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			a.startSize = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  get_startColor(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Color is a struct, so it is wrapped through addGameObject2Lua under the type name
			// "Color" and not pushed as a number.
			LuaStatic.addGameObject2Lua(L, a.startColor, "Color");
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  set_startColor(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// A nil argument is allowed. Otherwise the object in slot 2 is unboxed as a Color,
			// which requires the Lua value to wrap exactly that struct type.
			if (!LuaDLL.lua_isnil(L, 2)){
				a.startColor = (UnityEngine.Color)Funcs.GetObj(L, 2);
			} else {
				// For nil, the default Color is used, with all four channels 0.
				a.startColor = new UnityEngine.Color();
			}
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  get_startRotation(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, a.startRotation);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  set_startRotation(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			a.startRotation = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  get_startLifetime(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, a.startLifetime);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  set_startLifetime(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			a.startLifetime = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  get_gravityModifier(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, a.gravityModifier);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  set_gravityModifier(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			a.gravityModifier = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  get_maxParticles(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L, a.maxParticles);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  set_maxParticles(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			a.maxParticles = (int)LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  get_simulationSpace(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The enum goes to Lua as its underlying integer. set_simulationSpace does the
			// reverse, so a value read here can be written back unchanged.
			LuaDLL.lua_pushinteger(L, (int)(a.simulationSpace));
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  set_simulationSpace(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The integer is cast straight to the enum without checking its range, so Lua must
			// pass one of the defined enum values.
			a.simulationSpace = (UnityEngine.ParticleSystemSimulationSpace)LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  get_randomSeed(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The uint seed is pushed as a double. Every uint value fits exactly in a double, so
			// 4294967295 round-trips without loss.
			LuaDLL.lua_pushnumber(L, a.randomSeed);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  set_randomSeed(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The double from Lua is narrowed to uint. For example, 42 becomes seed 42.
			a.randomSeed = (uint)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  SetParticles(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// SetParticles expects a Lua array of wrapped Particle structs in slot 2 and a count
			// in slot 3. It builds a C# array of the same length before calling Unity.
			UnityEngine.ParticleSystem.Particle[] particles = null;
			List<UnityEngine.ParticleSystem.Particle> list_4 = new List<UnityEngine.ParticleSystem.Particle>();
			// The table length sets the array size. An empty table gives a zero-length array, and
			// Unity is still called with it.
			int count_4 = LuaDLL.lua_objlen(L, 2);
			for(int i = 0; i < count_4; i++){
				UnityEngine.ParticleSystem.Particle a_4 = new UnityEngine.ParticleSystem.Particle();
				// Lua arrays start at 1, so C# index i reads key i + 1. For example, i = 0 fetches
				// t[1].
				LuaDLL.lua_pushinteger(L, i + 1);
				LuaDLL.lua_gettable(L, 2);
				// A nil entry is replaced by a default Particle, so the array stays the same
				// length as the table.
				if (!LuaDLL.lua_isnil(L, -1)){
					a_4 = (UnityEngine.ParticleSystem.Particle)Funcs.GetObj(L, -1);
				} else {
					UnityEngine.ParticleSystem.Particle res_4 = new UnityEngine.ParticleSystem.Particle();
					a_4 = res_4;
				}
				// Pops the fetched value so the stack is back to its size before this step,
				// keeping the stack balanced across iterations.
				LuaDLL.lua_pop(L, 1);
				list_4.Add(a_4);
			}
			particles = list_4.ToArray();
			int b = 0;
			// Slot 3 gives how many elements of the array Unity should take. A missing or
			// non-numeric value becomes 0.
			b = (int)LuaDLL.lua_tointeger(L, 3);
			a.SetParticles(particles, b);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  GetParticles(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			UnityEngine.ParticleSystem.Particle[] particles = null;
			List<UnityEngine.ParticleSystem.Particle> list_4 = new List<UnityEngine.ParticleSystem.Particle>();
			// GetParticles works like SetParticles: the Lua table in slot 2 is first turned into a
			// buffer array of its own length, and that length caps how many particles Unity can
			// copy into it.
			int count_4 = LuaDLL.lua_objlen(L, 2);
			for(int i = 0; i < count_4; i++){
				UnityEngine.ParticleSystem.Particle a_4 = new UnityEngine.ParticleSystem.Particle();
				LuaDLL.lua_pushinteger(L, i + 1);
				// After the key is pushed, -2 is the value just below it. This is the table only
				// while the table is the top argument, which holds when Lua calls with exactly
				// self and the table.
				LuaDLL.lua_gettable(L, -2);
				if (!LuaDLL.lua_isnil(L, -1)){
					a_4 = (UnityEngine.ParticleSystem.Particle)Funcs.GetObj(L, -1);
				} else {
					UnityEngine.ParticleSystem.Particle res_4 = new UnityEngine.ParticleSystem.Particle();
					a_4 = res_4;
				}
				LuaDLL.lua_pop(L, 1);
				list_4.Add(a_4);
			}
			particles = list_4.ToArray();
			int res2 = 0;
			// Unity fills the buffer with live particles and returns how many it wrote.
			res2 = a.GetParticles(particles);
			// Writes back only the entries Unity filled, bounded by both the returned count and
			// the buffer length. For example, a 4-entry table with 2 live particles rewrites keys
			// 1 and 2 and leaves keys 3 and 4 unchanged.
			for(int i = 0; i < res2 && i < particles.Length; i++){
				LuaDLL.lua_pushinteger(L, i + 1);
				LuaStatic.addGameObject2Lua(L, particles[i], "Particle");
				// lua_settable pops the key and the value and stores them into the table at
				// absolute slot 2, so each iteration leaves the stack as it was.
				LuaDLL.lua_settable(L, 2);
			}
			// The table is updated in place, and the only value returned is the count.
			LuaDLL.lua_pushinteger(L, res2);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  GetCollisionEvents(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			UnityEngine.GameObject b = null;
			// Slot 2 may be nil, in which case null is passed to Unity as the GameObject argument.
			// Otherwise the value must wrap a GameObject, or the cast throws.
			if (!LuaDLL.lua_isnil(L, 2)){
				b = (UnityEngine.GameObject)Funcs.GetObj(L, 2);
			} else {
				b = null;
			}
			UnityEngine.ParticleSystem.CollisionEvent[] collisionEvents = null;
			List<UnityEngine.ParticleSystem.CollisionEvent> list_4 = new List<UnityEngine.ParticleSystem.CollisionEvent>();
			// Here the event buffer table is argument 3. Its length, filled with wrapped
			// CollisionEvent values or defaults for nil, sets the buffer capacity.
			int count_4 = LuaDLL.lua_objlen(L, 3);
			for(int i = 0; i < count_4; i++){
				UnityEngine.ParticleSystem.CollisionEvent a_4 = new UnityEngine.ParticleSystem.CollisionEvent();
				LuaDLL.lua_pushinteger(L, i + 1);
				// As in GetParticles, -2 reaches the table only while it is the top argument,
				// which holds when exactly three arguments are passed.
				LuaDLL.lua_gettable(L, -2);
				if (!LuaDLL.lua_isnil(L, -1)){
					a_4 = (UnityEngine.ParticleSystem.CollisionEvent)Funcs.GetObj(L, -1);
				} else {
					UnityEngine.ParticleSystem.CollisionEvent res_4 = new UnityEngine.ParticleSystem.CollisionEvent();
					a_4 = res_4;
				}
				LuaDLL.lua_pop(L, 1);
				list_4.Add(a_4);
			}
			collisionEvents = list_4.ToArray();
			int res2 = 0;
			// Unity fills the buffer with collision events for the given GameObject and returns
			// how many it wrote.
			res2 = a.GetCollisionEvents(b, collisionEvents);
			// Same bounded write-back as in GetParticles, targeting the table at absolute slot 3.
			for(int i = 0; i < res2 && i < collisionEvents.Length; i++){
				LuaDLL.lua_pushinteger(L, i + 1);
				LuaStatic.addGameObject2Lua(L, collisionEvents[i], "CollisionEvent");
				LuaDLL.lua_settable(L, 3);
			}
			// Returns only the event count. The events themselves arrive through the table the
			// caller passed in.
			LuaDLL.lua_pushinteger(L, res2);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  Simulate(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			float t = 0;
			// Simulate, Simulate_2 and Simulate_3 are separate Lua names for the 2-, 1- and
			// 3-argument Unity overloads. Lua picks one by name, because nothing here dispatches
			// on argument count.
			t = (float)LuaDLL.lua_tonumber(L, 2);
			bool a2 = false;
			a2 = LuaDLL.lua_toboolean(L, 3);
			// The second Unity argument comes from slot 3 by truthiness, so an omitted slot passes
			// false.
			a.Simulate(t, a2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  Simulate_2(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			float t = 0;
			t = (float)LuaDLL.lua_tonumber(L, 2);
			// The single-argument overload, where Unity's own defaults apply to the other
			// parameters.
			a.Simulate(t);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  Simulate_3(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			float t = 0;
			t = (float)LuaDLL.lua_tonumber(L, 2);
			bool withChildren = false;
			withChildren = LuaDLL.lua_toboolean(L, 3);
			bool restart = false;
			restart = LuaDLL.lua_toboolean(L, 4);
			// Slots 3 and 4 both use Lua truthiness, so omitting restart passes false.
			a.Simulate(t, withChildren, restart);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  Play(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Play, Stop, Pause, Clear and IsAlive each have a no-argument form and an _2 form
			// that adds a withChildren flag from slot 2.
			a.Play();
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  Play_2(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			bool withChildren = false;
			withChildren = LuaDLL.lua_toboolean(L, 2);
			// withChildren is false when slot 2 is nil or missing, and true for any value other
			// than nil or false.
			a.Play(withChildren);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  Stop(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			a.Stop();
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  Stop_2(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			bool withChildren = false;
			withChildren = LuaDLL.lua_toboolean(L, 2);
			a.Stop(withChildren);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  Pause(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			a.Pause();
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  Pause_2(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			bool withChildren = false;
			withChildren = LuaDLL.lua_toboolean(L, 2);
			a.Pause(withChildren);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  Clear(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			a.Clear();
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  Clear_2(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			bool withChildren = false;
			withChildren = LuaDLL.lua_toboolean(L, 2);
			a.Clear(withChildren);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  IsAlive(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The boolean result is pushed back to Lua, so this callback returns 1.
			bool res = a.IsAlive();
			LuaDLL.lua_pushboolean(L, res);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  IsAlive_2(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			bool withChildren = false;
			withChildren = LuaDLL.lua_toboolean(L, 2);
			bool res = a.IsAlive(withChildren);
			LuaDLL.lua_pushboolean(L, res);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  Emit(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			int count = 0;
			// The count is read as an integer and narrowed to int. A non-numeric argument emits 0
			// particles.
			count = (int)LuaDLL.lua_tointeger(L, 2);
			a.Emit(count);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  Emit_2(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			UnityEngine.Vector3 position = new UnityEngine.Vector3();
			// Position and velocity are read by LuaStatic.ReadVector3FromLua from slots 2 and 3.
			// Size and lifetime follow in slots 4 and 5.
			position = LuaStatic.ReadVector3FromLua(L, 2);
			UnityEngine.Vector3 velocity = new UnityEngine.Vector3();
			velocity = LuaStatic.ReadVector3FromLua(L, 3);
			float size = 0f;
			size = (float)LuaDLL.lua_tonumber(L, 4);
			float lifetime = 0f;
			lifetime = (float)LuaDLL.lua_tonumber(L, 5);
			UnityEngine.Color32 color = new UnityEngine.Color32();
			// A nil colour in slot 6 becomes the default Color32, with every channel 0.
			if (!LuaDLL.lua_isnil(L, 6)){
				color = (UnityEngine.Color32)Funcs.GetObj(L, 6);
			} else {
				UnityEngine.Color32 res_7 = new UnityEngine.Color32();
				color = res_7;
			}
			a.Emit(position, velocity, size, lifetime, color);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  Emit_3(IntPtr L)
		{
			UnityEngine.ParticleSystem a = Funcs.GetObj(L, 1) as UnityEngine.ParticleSystem;
			if (a == null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			UnityEngine.ParticleSystem.Particle particle = new UnityEngine.ParticleSystem.Particle();
			if (!LuaDLL.lua_isnil(L, 2)){
				// The Particle struct is unboxed from slot 2, or a default Particle is used when
				// the slot is nil.
				particle = (UnityEngine.ParticleSystem.Particle)Funcs.GetObj(L, 2);
			} else {
				UnityEngine.ParticleSystem.Particle res_3 = new UnityEngine.ParticleSystem.Particle();
				particle = res_3;
			}
			a.Emit(particle);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int  get_isnil(IntPtr L)
		{
			// get_isnil does not use the Funcs.GetObj lookup. It reads the raw userdata pointer in
			// slot 1 and uses it as the key into objs.
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			UnityEngine.ParticleSystem ud = null;
			object oud = null;
			// A pointer with no entry in objs counts as nil, and the callback pushes true.
			if (objs.TryGetValue(ptr.ToInt64(), out oud)){
				ud = (UnityEngine.ParticleSystem)oud;
				// The comparison uses UnityEngine.Object equality, which also reports a destroyed
				// component as equal to null. This lets Lua spot a dead object whose entry is
				// still in objs.
				LuaDLL.lua_pushboolean(L, ud == null);
			} else {
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}
		public static void Register(IntPtr L)
		{
			// Stack trace: method table T; each pair below creates a delegate, pushes it, and
			// stores it in T under its Lua name, leaving only T on the stack.
			LuaDLL.lua_newtable(L);
			// Each lua_setfield call with -2 pops the function just pushed into T, which stays at
			// -1 between pairs. The order of the pairs does not matter.
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_startDelay));
			LuaDLL.lua_setfield(L, -2, "get_startDelay");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_startDelay));
			LuaDLL.lua_setfield(L, -2, "set_startDelay");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isPlaying));
			LuaDLL.lua_setfield(L, -2, "get_isPlaying");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isStopped));
			LuaDLL.lua_setfield(L, -2, "get_isStopped");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isPaused));
			LuaDLL.lua_setfield(L, -2, "get_isPaused");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_loop));
			LuaDLL.lua_setfield(L, -2, "get_loop");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_loop));
			LuaDLL.lua_setfield(L, -2, "set_loop");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_playOnAwake));
			LuaDLL.lua_setfield(L, -2, "get_playOnAwake");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_playOnAwake));
			LuaDLL.lua_setfield(L, -2, "set_playOnAwake");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_time));
			LuaDLL.lua_setfield(L, -2, "get_time");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_time));
			LuaDLL.lua_setfield(L, -2, "set_time");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_duration));
			LuaDLL.lua_setfield(L, -2, "get_duration");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_playbackSpeed));
			LuaDLL.lua_setfield(L, -2, "get_playbackSpeed");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_playbackSpeed));
			LuaDLL.lua_setfield(L, -2, "set_playbackSpeed");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_particleCount));
			LuaDLL.lua_setfield(L, -2, "get_particleCount");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_safeCollisionEventSize));
			LuaDLL.lua_setfield(L, -2, "get_safeCollisionEventSize");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_enableEmission));
			LuaDLL.lua_setfield(L, -2, "get_enableEmission");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_enableEmission));
			LuaDLL.lua_setfield(L, -2, "set_enableEmission");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_emissionRate));
			LuaDLL.lua_setfield(L, -2, "get_emissionRate");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_emissionRate));
			LuaDLL.lua_setfield(L, -2, "set_emissionRate");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_startSpeed));
			LuaDLL.lua_setfield(L, -2, "get_startSpeed");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_startSpeed));
			LuaDLL.lua_setfield(L, -2, "set_startSpeed");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_startSize));
			LuaDLL.lua_setfield(L, -2, "get_startSize");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_startSize));
			LuaDLL.lua_setfield(L, -2, "set_startSize");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_startColor));
			LuaDLL.lua_setfield(L, -2, "get_startColor");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_startColor));
			LuaDLL.lua_setfield(L, -2, "set_startColor");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_startRotation));
			LuaDLL.lua_setfield(L, -2, "get_startRotation");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_startRotation));
			LuaDLL.lua_setfield(L, -2, "set_startRotation");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_startLifetime));
			LuaDLL.lua_setfield(L, -2, "get_startLifetime");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_startLifetime));
			LuaDLL.lua_setfield(L, -2, "set_startLifetime");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_gravityModifier));
			LuaDLL.lua_setfield(L, -2, "get_gravityModifier");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_gravityModifier));
			LuaDLL.lua_setfield(L, -2, "set_gravityModifier");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_maxParticles));
			LuaDLL.lua_setfield(L, -2, "get_maxParticles");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_maxParticles));
			LuaDLL.lua_setfield(L, -2, "set_maxParticles");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_simulationSpace));
			LuaDLL.lua_setfield(L, -2, "get_simulationSpace");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_simulationSpace));
			LuaDLL.lua_setfield(L, -2, "set_simulationSpace");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_randomSeed));
			LuaDLL.lua_setfield(L, -2, "get_randomSeed");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_randomSeed));
			LuaDLL.lua_setfield(L, -2, "set_randomSeed");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetParticles));
			LuaDLL.lua_setfield(L, -2, "SetParticles");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(GetParticles));
			LuaDLL.lua_setfield(L, -2, "GetParticles");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(GetCollisionEvents));
			LuaDLL.lua_setfield(L, -2, "GetCollisionEvents");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Simulate));
			LuaDLL.lua_setfield(L, -2, "Simulate");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Simulate_2));
			LuaDLL.lua_setfield(L, -2, "Simulate_2");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Simulate_3));
			LuaDLL.lua_setfield(L, -2, "Simulate_3");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Play));
			LuaDLL.lua_setfield(L, -2, "Play");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Play_2));
			LuaDLL.lua_setfield(L, -2, "Play_2");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Stop));
			LuaDLL.lua_setfield(L, -2, "Stop");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Stop_2));
			LuaDLL.lua_setfield(L, -2, "Stop_2");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Pause));
			LuaDLL.lua_setfield(L, -2, "Pause");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Pause_2));
			LuaDLL.lua_setfield(L, -2, "Pause_2");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Clear));
			LuaDLL.lua_setfield(L, -2, "Clear");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Clear_2));
			LuaDLL.lua_setfield(L, -2, "Clear_2");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(IsAlive));
			LuaDLL.lua_setfield(L, -2, "IsAlive");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(IsAlive_2));
			LuaDLL.lua_setfield(L, -2, "IsAlive_2");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Emit));
			LuaDLL.lua_setfield(L, -2, "Emit");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Emit_2));
			LuaDLL.lua_setfield(L, -2, "Emit_2");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Emit_3));
			LuaDLL.lua_setfield(L, -2, "Emit_3");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			// unbind is bound to a shared LuaStatic callback and not to one defined in this class.
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			// Duplicates T so that one copy goes into the global mtParticleSystem and the other
			// stays on the stack.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtParticleSystem");
			// Stack becomes [T, P]. Pushing T again and setting it as P.__index makes P a
			// metatable that forwards every missing lookup to T. P is then stored as
			// mtpParticleSystem.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpParticleSystem");
			// Pops the remaining T and leaves the stack as it was on entry.
			LuaDLL.lua_pop(L, 1);
		}
		public static void SetMtLink(IntPtr L)
		{
			// Requires that Register has run. Stack: [M], where M is the table stored in
			// mtParticleSystem.
			LuaDLL.lua_getglobal(L, "mtParticleSystem");
			LuaDLL.lua_getglobal(L, "mtpComponent");
			// Stack [M, C], where C is mtpComponent. setmetatable pops C and makes it M's
			// metatable, so names missing from M are looked up through C. Stack is back to [M].
			LuaDLL.lua_setmetatable(L, -2);
			// Builds the public type table N with name "ParticleSystem" and an __gc entry bound to
			// LuaStatic.GameObjectGC.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "ParticleSystem");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");
			// Creates an extra empty table X. Stack: [M, N, X].
			LuaDLL.lua_newtable(L);
			// Pushes the Lua global function createcstable. Stack: [M, N, X, f].
			LuaDLL.lua_getglobal(L, "createcstable");
			// Each pushvalue with -4 copies the value three slots below f as the stack grows, so
			// the three calls push M, N and X in that order. Stack: [M, N, X, f, M, N, X].
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// Calls createcstable(M, N, X) in protected mode with no results requested, leaving
			// [M, N, X]. The status code it returns is not checked.
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// Pops X and makes it the metatable of N, which is now at -2. Stack: [M, N].
			LuaDLL.lua_setmetatable(L, -2);
			// Publishes N as the global ParticleSystem, which pops it and leaves [M].
			LuaDLL.lua_setglobal(L, "ParticleSystem");
			// Pops M and restores the stack to its size on entry.
			LuaDLL.lua_pop(L,1);
		}
	}
}
