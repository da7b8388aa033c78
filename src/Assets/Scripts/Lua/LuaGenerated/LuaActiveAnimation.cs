/*
 * Exposes the ActiveAnimation API to Lua through C callbacks. The callbacks cover the static
 * current instance, the isPlaying getter, the Finish and Reset instance methods, and four
 * overloads of the static Play factory, published as Play, Play2, Play3 and Play4. Register builds
 * the method table, stores it in the global mtActiveAnimation and wraps it in the proxy
 * mtpActiveAnimation, whose __index is that table. SetMtLink reads mtActiveAnimation, so it must
 * run after Register, and it also needs the global mtpMonoBehaviour to exist. C# objects cross the
 * boundary through Funcs.GetObj, LuaStatic.addGameObject2Lua and the shared LuaStatic.objs map.
 */
namespace LuaInterface
{
	using System;
    using System.Collections.Generic;
	using UnityEngine;
	using LuaInterface;
	
	public class LuaActiveAnimation
	{		
        /// <summary>
        /// Refers to the same dictionary instance as LuaStatic.objs, which is keyed by a userdata
        /// address converted to long, so every wrapper class sees the same entries.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_current(IntPtr L)
		{
			// With no current instance, Lua gets the null push with an empty metatable name
			// instead of a typed object.
			if(ActiveAnimation.current == null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty); return 1;
			}			
			LuaStatic.addGameObject2Lua(L, ActiveAnimation.current, "ActiveAnimation"); return 1;
		}
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_current(IntPtr L)
		{
            // A nil argument clears the static slot. Any other value is cast directly, so a
            // non-ActiveAnimation object throws InvalidCastException.
            if(!LuaDLL.lua_isnil(L, 1)) {
				ActiveAnimation.current = (ActiveAnimation)Funcs.GetObj(L, 1);
			} else {
                ActiveAnimation.current = null;
			}
			
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isPlaying(IntPtr L)
		{
			ActiveAnimation o = Funcs.GetObj(L, 1) as ActiveAnimation;
			// The "as" cast turns both a missing object and an object of another type into null,
			// which raises a Lua error with a traceback instead of a C# NullReferenceException.
			if(o == null) {LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L); return 1;}
			LuaDLL.lua_pushboolean(L, o.isPlaying);
			
			return 1;
		}
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Finish(IntPtr L)
		{
			ActiveAnimation o = Funcs.GetObj(L, 1) as ActiveAnimation;
			if(o == null) {LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L); return 1;}
			o.Finish();
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Reset(IntPtr L)
		{
			ActiveAnimation o = Funcs.GetObj(L, 1) as ActiveAnimation;
			if(o == null) {LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L); return 1;}
			o.Reset();
			return 0;
		}
		
		/// <summary>
		/// Wraps the five-argument overload that takes an Animation: clip name at slot 2, then
		/// Direction, EnableCondition and DisableCondition as integers at slots 3 to 5.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Play2(IntPtr L)
		{
            Animation arg0 = null;
            if(!LuaDLL.lua_isnil(L, 1)) {
    			arg0 = (Animation)Funcs.GetObj(L, 1);
            } else {
                arg0 = null;
            }
			
            string arg1 = null;
            arg1 = LuaDLL.lua_tostring(L, 2);
			
			AnimationOrTween.Direction arg2 = AnimationOrTween.Direction.Toggle;
			// lua_tointeger gives 0 for a missing or non-numeric argument, and the enum cast does
			// no range check, so any integer becomes a Direction value.
			arg2 = (AnimationOrTween.Direction)LuaDLL.lua_tointeger(L, 3);
			
			AnimationOrTween.EnableCondition arg3 = AnimationOrTween.EnableCondition.DoNothing;
			arg3 = (AnimationOrTween.EnableCondition)LuaDLL.lua_tointeger(L, 4);
			
			AnimationOrTween.DisableCondition arg4 = AnimationOrTween.DisableCondition.DoNotDisable;
			arg4 = (AnimationOrTween.DisableCondition)LuaDLL.lua_tointeger(L, 5);
			
            ActiveAnimation ret = ActiveAnimation.Play(arg0, arg1, arg2, arg3, arg4);
            // The pushed object is tagged by default with its runtime type name, so a subclass
            // keeps its own name.
            string meta = (ret == null) ? string.Empty : ret.GetType().Name;
            // An extra string one slot past the last argument overrides the metatable name; here
            // that is slot 6 because Play2 takes five arguments. lua_isstring is also true for
            // numbers, so a number in slot 6 is used as the name.
            if(LuaDLL.lua_isstring(L, 6)) {
                meta = LuaDLL.lua_tostring(L, 6);
            }
            if(ret == null) {            
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, ret, meta);
            }
            return 1;
		}
		
		/// <summary>
		/// Three-argument overload: Animation, clip name, Direction. Its optional metatable-name
		/// override is read from slot 4.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Play(IntPtr L)
		{
            Animation arg0 = null;
            if(!LuaDLL.lua_isnil(L, 1)) {
    			arg0 = (Animation)Funcs.GetObj(L, 1);
            } else {
                arg0 = null;
            }
			
            string arg1 = null;
            arg1 = LuaDLL.lua_tostring(L, 2);
			
			AnimationOrTween.Direction arg2 = AnimationOrTween.Direction.Toggle;
			arg2 = (AnimationOrTween.Direction)LuaDLL.lua_tointeger(L, 3);
			
            ActiveAnimation ret = ActiveAnimation.Play(arg0, arg1, arg2);
            string meta = (ret == null) ? string.Empty : ret.GetType().Name;
            if(LuaDLL.lua_isstring(L, 4)) {
                meta = LuaDLL.lua_tostring(L, 4);
            }
            if(ret == null) {            
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, ret, meta);
            }
            return 1;
		}
		
		/// <summary>
		/// Two-argument overload with no clip name: Animation and Direction. Its optional
		/// metatable-name override is read from slot 3.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Play3(IntPtr L)
		{
            Animation arg0 = null;
            if(!LuaDLL.lua_isnil(L, 1)) {
    			arg0 = (Animation)Funcs.GetObj(L, 1);
            } else {
                arg0 = null;
            }
			
			AnimationOrTween.Direction arg1 = AnimationOrTween.Direction.Toggle;
			arg1 = (AnimationOrTween.Direction)LuaDLL.lua_tointeger(L, 2);
			
            ActiveAnimation ret = ActiveAnimation.Play(arg0, arg1);
            string meta = (ret == null) ? string.Empty : ret.GetType().Name;
            if(LuaDLL.lua_isstring(L, 3)) {
                meta = LuaDLL.lua_tostring(L, 3);
            }
            if(ret == null) {            
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, ret, meta);
            }
            return 1;
		}
		
		/// <summary>
		/// Same slot layout as Play2, but slot 1 is cast to Animator, so it reaches the Animator
		/// overload of ActiveAnimation.Play.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Play4(IntPtr L)
		{
            Animator arg0 = null;
            if(!LuaDLL.lua_isnil(L, 1)) {
    			arg0 = (Animator)Funcs.GetObj(L, 1);
            } else {
                arg0 = null;
            }
			
            string arg1 = null;
            arg1 = LuaDLL.lua_tostring(L, 2);
			
			AnimationOrTween.Direction arg2 = AnimationOrTween.Direction.Toggle;
			arg2 = (AnimationOrTween.Direction)LuaDLL.lua_tointeger(L, 3);
			
			AnimationOrTween.EnableCondition arg3 = AnimationOrTween.EnableCondition.DoNothing;
			arg3 = (AnimationOrTween.EnableCondition)LuaDLL.lua_tointeger(L, 4);
			
			AnimationOrTween.DisableCondition arg4 = AnimationOrTween.DisableCondition.DoNotDisable;
			arg4 = (AnimationOrTween.DisableCondition)LuaDLL.lua_tointeger(L, 5);
			
            ActiveAnimation ret = ActiveAnimation.Play(arg0, arg1, arg2, arg3, arg4);
            string meta = (ret == null) ? string.Empty : ret.GetType().Name;
            if(LuaDLL.lua_isstring(L, 6)) {
                meta = LuaDLL.lua_tostring(L, 6);
            }
            if(ret == null) {            
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, ret, meta);
            }
            return 1;
		}
		
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr p = LuaDLL.lua_touserdata(L, 1);
            ActiveAnimation obj = null;
            object found = null;
            // The userdata address at slot 1 is the lookup key. A missing entry reports true, so
            // Lua treats an unregistered object as nil. A found entry is compared with null
            // through the declared type ActiveAnimation, so any == overload that type inherits
            // applies.
            if (objs.TryGetValue(p.ToInt64(), out found)) {
                obj = (ActiveAnimation)found;
                LuaDLL.lua_pushboolean(L, (obj == null));
            } else {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }
		
		/// <summary>
		/// Leaves the stack as it found it: the method table stays pushed until the final pop.
		/// </summary>
		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_current);
			LuaDLL.lua_setfield(L, -2, "get_current");
			LuaDLL.lua_pushstdcallcfunction(L, set_current);
			LuaDLL.lua_setfield(L, -2, "set_current");
			LuaDLL.lua_pushstdcallcfunction(L, get_isPlaying);
			LuaDLL.lua_setfield(L, -2, "get_isPlaying");
			LuaDLL.lua_pushstdcallcfunction(L, Finish);
			LuaDLL.lua_setfield(L, -2, "Finish");
			LuaDLL.lua_pushstdcallcfunction(L, Reset);
			LuaDLL.lua_setfield(L, -2, "Reset");
			LuaDLL.lua_pushstdcallcfunction(L, Play2);
			LuaDLL.lua_setfield(L, -2, "Play2");
			LuaDLL.lua_pushstdcallcfunction(L, Play);
			LuaDLL.lua_setfield(L, -2, "Play");
			LuaDLL.lua_pushstdcallcfunction(L, Play3);
			LuaDLL.lua_setfield(L, -2, "Play3");
			LuaDLL.lua_pushstdcallcfunction(L, Play4);
			LuaDLL.lua_setfield(L, -2, "Play4");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // "unbind" is mapped to LuaStatic.removeGameObjectFrameCache rather than a function of
            // this class.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
			// Duplicates the method table because lua_setglobal pops its value, and the table is
			// still needed below as the proxy's __index.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtActiveAnimation");
			// Builds the proxy table with __index set to the method table. After setglobal pops
			// the proxy, the pop removes the method table.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpActiveAnimation");
			LuaDLL.lua_pop(L, 1);
		}
		
		/// <summary>
		/// Expects Register to have stored mtActiveAnimation and the MonoBehaviour bindings to have
		/// stored mtpMonoBehaviour. Ends with the stack balanced.
		/// </summary>
		public static void SetMtLink(IntPtr L)
		{
            LuaDLL.lua_getglobal(L, "mtActiveAnimation");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            // Sets mtpMonoBehaviour as the metatable of mtActiveAnimation and pops it, leaving the
            // method table on the stack.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ActiveAnimation");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // Stack is method table, class table, empty table, createcstable. Each pushvalue(-4)
            // reaches one of the three tables, so they are passed in that order. The call returns
            // no results.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Sets the empty table from the call as the metatable of the class table. The class
            // table, which holds name and __gc, then becomes the global ActiveAnimation, and the
            // final pop removes the method table.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "ActiveAnimation");
            LuaDLL.lua_pop(L, 1);
		}
	}
}
