/*
 * Exposes the static members of UnityEngine.Application to Lua as C callbacks. Each get_ function
 * pushes one property value, each set_ function reads argument 1 and assigns it, and the other
 * functions pass any arguments on to the matching Application method. Register builds a Lua table
 * of these callbacks and publishes it as the global mtApplication, plus a second table,
 * mtpApplication, whose __index points to it. SetMtLink must run after Register, because it reads
 * mtApplication back to build the global Application table. Enum values cross as integers, and
 * AsyncOperation results are handed to LuaStatic.addGameObject2Lua.
 */
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using LuaInterface;

namespace LuaInterface
{
	public class LuaApplication
	{
		/// <summary>
		/// Refers to the same dictionary as LuaStatic.objs, which the binding classes share. As
		/// LuaAudioClip.get_isnil reads it, its keys are userdata addresses stored as 64-bit
		/// integers.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Every callback follows the lua_CFunction protocol: arguments sit on the Lua stack from
        /// index 1, and the returned int is the number of values pushed as results.
        /// MonoPInvokeCallback lets these static methods be called back from native code on
        /// ahead-of-time platforms.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_absoluteURL(IntPtr L)
        {
			LuaDLL.lua_pushstring(L,UnityEngine.Application.absoluteURL);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_backgroundLoadingPriority(IntPtr L)
        {
			// Enum properties are pushed as their underlying integer, so Lua sees a number rather
			// than a name. set_backgroundLoadingPriority reverses the cast.
			LuaDLL.lua_pushinteger(L,(int)UnityEngine.Application.backgroundLoadingPriority);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_backgroundLoadingPriority(IntPtr L)
        {
			// The integer from argument 1 is cast straight to ThreadPriority with no range check,
			// so any integer is passed to Unity as is.
			UnityEngine.Application.backgroundLoadingPriority = (UnityEngine.ThreadPriority)LuaDLL.lua_tointeger(L,1);
            // Setters push nothing, so they report 0 results.
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_dataPath(IntPtr L)
        {
			LuaDLL.lua_pushstring(L,UnityEngine.Application.dataPath);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_genuine(IntPtr L)
        {
			LuaDLL.lua_pushboolean(L,UnityEngine.Application.genuine);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_genuineCheckAvailable(IntPtr L)
        {
			LuaDLL.lua_pushboolean(L,UnityEngine.Application.genuineCheckAvailable);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_internetReachability(IntPtr L)
        {
			LuaDLL.lua_pushinteger(L,(int)UnityEngine.Application.internetReachability);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isEditor(IntPtr L)
        {
			LuaDLL.lua_pushboolean(L,UnityEngine.Application.isEditor);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isLoadingLevel(IntPtr L)
        {
			LuaDLL.lua_pushboolean(L,UnityEngine.Application.isLoadingLevel);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isPlaying(IntPtr L)
        {
			LuaDLL.lua_pushboolean(L,UnityEngine.Application.isPlaying);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isWebPlayer(IntPtr L)
        {
			LuaDLL.lua_pushboolean(L,UnityEngine.Application.isWebPlayer);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_levelCount(IntPtr L)
        {
			LuaDLL.lua_pushinteger(L,UnityEngine.Application.levelCount);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_loadedLevel(IntPtr L)
        {
			LuaDLL.lua_pushinteger(L,UnityEngine.Application.loadedLevel);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_loadedLevelName(IntPtr L)
        {
			LuaDLL.lua_pushstring(L,UnityEngine.Application.loadedLevelName);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_persistentDataPath(IntPtr L)
        {
			LuaDLL.lua_pushstring(L,UnityEngine.Application.persistentDataPath);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_platform(IntPtr L)
        {
			// Like the other enum getters, this pushes the platform as a plain integer.
			LuaDLL.lua_pushinteger(L,(int)UnityEngine.Application.platform);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_runInBackground(IntPtr L)
        {
			LuaDLL.lua_pushboolean(L,UnityEngine.Application.runInBackground);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_runInBackground(IntPtr L)
        {
			// lua_toboolean follows Lua truthiness, where only nil and false read as false.
			// Passing 0 from Lua therefore turns runInBackground on.
			UnityEngine.Application.runInBackground = LuaDLL.lua_toboolean(L,1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_srcValue(IntPtr L)
        {
			LuaDLL.lua_pushstring(L,UnityEngine.Application.srcValue);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_streamedBytes(IntPtr L)
        {
			LuaDLL.lua_pushinteger(L,UnityEngine.Application.streamedBytes);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_streamingAssetsPath(IntPtr L)
        {
			LuaDLL.lua_pushstring(L,UnityEngine.Application.streamingAssetsPath);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_systemLanguage(IntPtr L)
        {
			LuaDLL.lua_pushinteger(L,(int)UnityEngine.Application.systemLanguage);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_targetFrameRate(IntPtr L)
        {
			LuaDLL.lua_pushinteger(L,UnityEngine.Application.targetFrameRate);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_targetFrameRate(IntPtr L)
        {
			// Reads argument 1 as an integer and assigns it directly. Any clamping or special
			// meaning of a value is left to Unity.
			UnityEngine.Application.targetFrameRate = LuaDLL.lua_tointeger(L,1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_temporaryCachePath(IntPtr L)
        {
			LuaDLL.lua_pushstring(L,UnityEngine.Application.temporaryCachePath);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_unityVersion(IntPtr L)
        {
			LuaDLL.lua_pushstring(L,UnityEngine.Application.unityVersion);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_webSecurityEnabled(IntPtr L)
        {
			LuaDLL.lua_pushboolean(L,UnityEngine.Application.webSecurityEnabled);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int CancelQuit(IntPtr L)
        {
			// Takes no arguments, ignores anything Lua passes and returns no results.
			UnityEngine.Application.CancelQuit();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int CanStreamedLevelBeLoaded(IntPtr L)
        {
            string _levelName = null;
            // The level name comes from argument 1. The result is pushed back as a Lua boolean,
            // which is the single result.
            _levelName = LuaDLL.lua_tostring(L,1);
			bool __ret = UnityEngine.Application.CanStreamedLevelBeLoaded(_levelName);
			LuaDLL.lua_pushboolean(L,__ret);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int CaptureScreenshot(IntPtr L)
        {
            string _filename = null;
            _filename = LuaDLL.lua_tostring(L,1);
			// Only the file name in argument 1 is used, and nothing is returned to Lua.
			UnityEngine.Application.CaptureScreenshot(_filename);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetStreamProgressForLevel(IntPtr L)
        {
            string _levelName = null;
            _levelName = LuaDLL.lua_tostring(L,1);
			float __ret = UnityEngine.Application.GetStreamProgressForLevel(_levelName);
			// The float progress is pushed as a Lua number.
			LuaDLL.lua_pushnumber(L,__ret);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int HasProLicense(IntPtr L)
        {
			bool __ret = UnityEngine.Application.HasProLicense();
			LuaDLL.lua_pushboolean(L,__ret);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int HasUserAuthorization(IntPtr L)
        {
            UnityEngine.UserAuthorization _mode = (UnityEngine.UserAuthorization)0;
            // The mode arrives as an integer and is cast to UserAuthorization. The initial 0 is
            // overwritten at once.
            _mode = (UnityEngine.UserAuthorization)LuaDLL.lua_tointeger(L,1);
			bool __ret = UnityEngine.Application.HasUserAuthorization(_mode);
			LuaDLL.lua_pushboolean(L,__ret);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int LoadLevel(IntPtr L)
        {
            string _name = null;
            _name = LuaDLL.lua_tostring(L,1);
			UnityEngine.Application.LoadLevel(_name);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int LoadLevelAdditive(IntPtr L)
        {
            string _name = null;
            _name = LuaDLL.lua_tostring(L,1);
			UnityEngine.Application.LoadLevelAdditive(_name);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int LoadLevelAdditiveAsync(IntPtr L)
        {
            string _name = null;
            _name = LuaDLL.lua_tostring(L,1);
			UnityEngine.AsyncOperation __ret = UnityEngine.Application.LoadLevelAdditiveAsync(_name);
			// className defaults to the runtime type name of the returned operation and stays
			// empty when Unity returns null.
			string className = (__ret == null) ? string.Empty : __ret.GetType().Name;
            // A string in argument 2 overrides that name. lua_isstring also accepts numbers, which
            // lua_tostring then turns into their text form.
            if (LuaDLL.lua_isstring(L,2)) {
                className = LuaDLL.lua_tostring(L,2);
            }
            // Both branches push exactly one value through addGameObject2Lua, which is why the
            // method returns 1. When the result is null, any name given in argument 2 is ignored.
            if (__ret == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, __ret, className);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int LoadLevelAsync(IntPtr L)
        {
            string _name = null;
            _name = LuaDLL.lua_tostring(L,1);
			// Follows the same flow as LoadLevelAdditiveAsync: an optional type-name override in
			// argument 2, and one result pushed.
			UnityEngine.AsyncOperation __ret = UnityEngine.Application.LoadLevelAsync(_name);
			string className = (__ret == null) ? string.Empty : __ret.GetType().Name;
            if (LuaDLL.lua_isstring(L,2)) {
                className = LuaDLL.lua_tostring(L,2);
            }
            if (__ret == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, __ret, className);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int OpenURL(IntPtr L)
        {
            string _url = null;
            _url = LuaDLL.lua_tostring(L,1);
			// Only argument 1 is read, and nothing is returned to Lua.
			UnityEngine.Application.OpenURL(_url);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Quit(IntPtr L)
        {
			// Takes no arguments and returns no results.
			UnityEngine.Application.Quit();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int RequestUserAuthorization(IntPtr L)
        {
            UnityEngine.UserAuthorization _mode = (UnityEngine.UserAuthorization)0;
            _mode = (UnityEngine.UserAuthorization)LuaDLL.lua_tointeger(L,1);
			// The returned AsyncOperation is wrapped the same way as in the level-loading calls,
			// with argument 2 as an optional name override.
			UnityEngine.AsyncOperation __ret = UnityEngine.Application.RequestUserAuthorization(_mode);
			string className = (__ret == null) ? string.Empty : __ret.GetType().Name;
            if (LuaDLL.lua_isstring(L,2)) {
                className = LuaDLL.lua_tostring(L,2);
            }
            if (__ret == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, __ret, className);
            }
            return 1;
        }

		/// <summary>
		/// Builds the method table and leaves the Lua stack as it found it. Each push followed by
		/// lua_setfield(L,-2,name) pops the function and stores it in the table just below it, so
		/// the table stays on top throughout.
		/// </summary>
		public static void Register(IntPtr L) {
		    LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L,get_absoluteURL);
			LuaDLL.lua_setfield(L,-2,"get_absoluteURL");
            LuaDLL.lua_pushstdcallcfunction(L,get_backgroundLoadingPriority);
			LuaDLL.lua_setfield(L,-2,"get_backgroundLoadingPriority");
            LuaDLL.lua_pushstdcallcfunction(L,set_backgroundLoadingPriority);
			LuaDLL.lua_setfield(L,-2,"set_backgroundLoadingPriority");
            LuaDLL.lua_pushstdcallcfunction(L,get_dataPath);
			LuaDLL.lua_setfield(L,-2,"get_dataPath");
            LuaDLL.lua_pushstdcallcfunction(L,get_genuine);
			LuaDLL.lua_setfield(L,-2,"get_genuine");
            LuaDLL.lua_pushstdcallcfunction(L,get_genuineCheckAvailable);
			LuaDLL.lua_setfield(L,-2,"get_genuineCheckAvailable");
            LuaDLL.lua_pushstdcallcfunction(L,get_internetReachability);
			LuaDLL.lua_setfield(L,-2,"get_internetReachability");
            LuaDLL.lua_pushstdcallcfunction(L,get_isEditor);
			LuaDLL.lua_setfield(L,-2,"get_isEditor");
            LuaDLL.lua_pushstdcallcfunction(L,get_isLoadingLevel);
			LuaDLL.lua_setfield(L,-2,"get_isLoadingLevel");
            LuaDLL.lua_pushstdcallcfunction(L,get_isPlaying);
			LuaDLL.lua_setfield(L,-2,"get_isPlaying");
            LuaDLL.lua_pushstdcallcfunction(L,get_isWebPlayer);
			LuaDLL.lua_setfield(L,-2,"get_isWebPlayer");
            LuaDLL.lua_pushstdcallcfunction(L,get_levelCount);
			LuaDLL.lua_setfield(L,-2,"get_levelCount");
            LuaDLL.lua_pushstdcallcfunction(L,get_loadedLevel);
			LuaDLL.lua_setfield(L,-2,"get_loadedLevel");
            LuaDLL.lua_pushstdcallcfunction(L,get_loadedLevelName);
			LuaDLL.lua_setfield(L,-2,"get_loadedLevelName");
            LuaDLL.lua_pushstdcallcfunction(L,get_persistentDataPath);
			LuaDLL.lua_setfield(L,-2,"get_persistentDataPath");
            LuaDLL.lua_pushstdcallcfunction(L,get_platform);
			LuaDLL.lua_setfield(L,-2,"get_platform");
            LuaDLL.lua_pushstdcallcfunction(L,get_runInBackground);
			LuaDLL.lua_setfield(L,-2,"get_runInBackground");
            LuaDLL.lua_pushstdcallcfunction(L,set_runInBackground);
			LuaDLL.lua_setfield(L,-2,"set_runInBackground");
            LuaDLL.lua_pushstdcallcfunction(L,get_srcValue);
			LuaDLL.lua_setfield(L,-2,"get_srcValue");
            LuaDLL.lua_pushstdcallcfunction(L,get_streamedBytes);
			LuaDLL.lua_setfield(L,-2,"get_streamedBytes");
            LuaDLL.lua_pushstdcallcfunction(L,get_streamingAssetsPath);
			LuaDLL.lua_setfield(L,-2,"get_streamingAssetsPath");
            LuaDLL.lua_pushstdcallcfunction(L,get_systemLanguage);
			LuaDLL.lua_setfield(L,-2,"get_systemLanguage");
            LuaDLL.lua_pushstdcallcfunction(L,get_targetFrameRate);
			LuaDLL.lua_setfield(L,-2,"get_targetFrameRate");
            LuaDLL.lua_pushstdcallcfunction(L,set_targetFrameRate);
			LuaDLL.lua_setfield(L,-2,"set_targetFrameRate");
            LuaDLL.lua_pushstdcallcfunction(L,get_temporaryCachePath);
			LuaDLL.lua_setfield(L,-2,"get_temporaryCachePath");
            LuaDLL.lua_pushstdcallcfunction(L,get_unityVersion);
			LuaDLL.lua_setfield(L,-2,"get_unityVersion");
            LuaDLL.lua_pushstdcallcfunction(L,get_webSecurityEnabled);
			LuaDLL.lua_setfield(L,-2,"get_webSecurityEnabled");
            LuaDLL.lua_pushstdcallcfunction(L,CancelQuit);
			LuaDLL.lua_setfield(L,-2,"CancelQuit");
            LuaDLL.lua_pushstdcallcfunction(L,CanStreamedLevelBeLoaded);
			LuaDLL.lua_setfield(L,-2,"CanStreamedLevelBeLoaded");
            LuaDLL.lua_pushstdcallcfunction(L,CaptureScreenshot);
			LuaDLL.lua_setfield(L,-2,"CaptureScreenshot");
            LuaDLL.lua_pushstdcallcfunction(L,GetStreamProgressForLevel);
			LuaDLL.lua_setfield(L,-2,"GetStreamProgressForLevel");
            LuaDLL.lua_pushstdcallcfunction(L,HasProLicense);
			LuaDLL.lua_setfield(L,-2,"HasProLicense");
            LuaDLL.lua_pushstdcallcfunction(L,HasUserAuthorization);
			LuaDLL.lua_setfield(L,-2,"HasUserAuthorization");
            LuaDLL.lua_pushstdcallcfunction(L,LoadLevel);
			LuaDLL.lua_setfield(L,-2,"LoadLevel");
            LuaDLL.lua_pushstdcallcfunction(L,LoadLevelAdditive);
			LuaDLL.lua_setfield(L,-2,"LoadLevelAdditive");
            LuaDLL.lua_pushstdcallcfunction(L,LoadLevelAdditiveAsync);
			LuaDLL.lua_setfield(L,-2,"LoadLevelAdditiveAsync");
            LuaDLL.lua_pushstdcallcfunction(L,LoadLevelAsync);
			LuaDLL.lua_setfield(L,-2,"LoadLevelAsync");
            LuaDLL.lua_pushstdcallcfunction(L,OpenURL);
			LuaDLL.lua_setfield(L,-2,"OpenURL");
            LuaDLL.lua_pushstdcallcfunction(L,Quit);
			LuaDLL.lua_setfield(L,-2,"Quit");
            LuaDLL.lua_pushstdcallcfunction(L,RequestUserAuthorization);
			LuaDLL.lua_setfield(L,-2,"RequestUserAuthorization");
            // LuaStatic.removeGameObjectFrameCache is exposed under the Lua name unbind, alongside
            // the Application functions.
            LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L,-2,"unbind");
			// A copy of the table is pushed because lua_setglobal pops its value. The original
			// stays at index -1 for the next steps.
			LuaDLL.lua_pushvalue(L,-1);
			LuaDLL.lua_setglobal(L,"mtApplication");
		    // pushvalue(-2) copies the method table onto the new table and stores it as __index,
		    // and the new table is then published as mtpApplication. Any table that uses
		    // mtpApplication as its metatable resolves missing keys through mtApplication.
		    LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L,-2);
			LuaDLL.lua_setfield(L,-2,"__index");
			LuaDLL.lua_setglobal(L,"mtpApplication");
			// Pops the original method table, so the stack ends balanced.
			LuaDLL.lua_pop(L, 1);
		}

		/// <summary>
		/// Relies on Register having set the global mtApplication first.
		/// </summary>
		public static void SetMtLink(IntPtr L) {
			LuaDLL.lua_getglobal(L, "mtApplication");
		    // Creates the table that becomes the global Application and gives it a name field and
		    // a __gc handler from LuaStatic.
		    LuaDLL.lua_newtable(L);
		    LuaDLL.lua_pushstring(L, "Application");
			LuaDLL.lua_setfield(L,-2,"name");
            LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L,-2,"__gc");
            // The stack now holds mtApplication, the new table and a third empty table. After
            // createcstable is pushed, each pushvalue(-4) copies the next of those three in order,
            // because every push shifts them one slot deeper.
            LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L,"createcstable");
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pushvalue(L,-4);
			// Calls createcstable with those three tables and asks for no results. pcall pops the
			// function and its three arguments, so after a successful call only the three tables
			// remain.
			LuaDLL.lua_pcall(L,3,0,0);
			// Makes the third table the metatable of the Application table and pops it.
			// lua_setglobal then pops the Application table, and the final pop removes
			// mtApplication.
			LuaDLL.lua_setmetatable(L,-2);
			LuaDLL.lua_setglobal(L,"Application");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
