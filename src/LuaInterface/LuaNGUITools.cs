/*
 * Exposes the static helpers of NGUITools to Lua as native-callable functions. Each callback reads
 * its arguments from fixed positions on the Lua stack, converts them to Unity or NGUI types, calls
 * the matching NGUITools member, pushes any result and returns how many values it pushed. Register
 * gathers every callback into one table, publishes it as the global mtNGUITools, and builds
 * mtpNGUITools whose __index points back to it. SetMtLink must run after Register: it reads
 * mtNGUITools, builds the global NGUITools table, and hands the three tables to the Lua function
 * createcstable. C# overloads appear under distinct Lua names with suffixes such as Ex, Ex2, 2, 3
 * and 4.
 */
using UnityEngine;
using LuaInterface;
using System;
using System.Collections.Generic;

namespace LuaInterface
{
/// <summary>
/// Every member is static, so a callback's behaviour depends only on the Lua stack it is given and
/// on the static state of NGUITools and LuaStatic.
/// </summary>
public class LuaNGUITools
{

    /// <summary>
    /// Holds a reference to the same dictionary instance that LuaStatic.objs held when this class
    /// was initialized, not a copy, so both names see the same entries.
    /// </summary>
    public static readonly Dictionary<long, object> objs = LuaStatic.objs;

    #region function mapped

    /// <summary>
    /// The attribute lets the runtime marshal this static method as a lua_CFunction delegate for
    /// native code. Following the Lua C function contract, the returned int is the number of values
    /// left on top of the stack that Lua receives as results. A getter like this ignores any
    /// arguments and pushes exactly one value.
    /// </summary>
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_soundVolume(IntPtr L)
    {
        LuaDLL.lua_pushnumber(L, NGUITools.soundVolume);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_soundVolume(IntPtr L)
    {
        // The new value is read from stack index 1, so the caller must pass it as the first
        // argument. A non-numeric argument reads as 0, and the double is narrowed to float. Zero
        // results are returned.
        NGUITools.soundVolume = (float)LuaDLL.lua_tonumber(L, 1); return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_fileAccess(IntPtr L)
    {
        // No set_fileAccess is registered, so this property is read-only from Lua.
        LuaDLL.lua_pushboolean(L, NGUITools.fileAccess);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_screenSize(IntPtr L)
    {
        // The Vector2 is converted by LuaStatic.WriteVector2ToLua, and the method returns 1 on the
        // basis that this helper leaves exactly one value. No setter is registered for screenSize.
        LuaStatic.WriteVector2ToLua(L, NGUITools.screenSize);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_clipboard(IntPtr L)
    {
        LuaDLL.lua_pushstring(L, NGUITools.clipboard);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_clipboard(IntPtr L)
    {
        // The clipboard text is taken from argument 1 through LuaDLL.lua_tostring, and zero
        // results are returned.
        NGUITools.clipboard = LuaDLL.lua_tostring(L, 1); return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_mGlobalSoundToggle(IntPtr L)
    {
        LuaDLL.lua_pushboolean(L, NGUITools.mGlobalSoundToggle);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_mGlobalSoundToggle(IntPtr L)
    {
        // Lua truthiness applies: only nil and false give false. A missing argument therefore
        // turns the toggle off, and 0 or an empty string turns it on.
        NGUITools.mGlobalSoundToggle = LuaDLL.lua_toboolean(L, 1); return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int PlaySound(IntPtr L)
    {
        // Argument 1 is the clip. Nil maps to a null AudioClip. Any other value is resolved
        // through Funcs.GetObj and cast, and an object that is not an AudioClip makes the cast
        // throw InvalidCastException. The same nil-or-cast pattern is used for every object
        // argument in this class.
        AudioClip _clip = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _clip = (AudioClip)Funcs.GetObj(L, 1);
        }
        else
        {
            _clip = null;
        }
        AudioSource _ret = NGUITools.PlaySound(_clip);
        // The name passed to addGameObject2Lua defaults to the runtime type name of the result,
        // for example "AudioSource". An optional trailing argument can replace it.
        String fullName = _ret != null ? _ret.GetType().Name : String.Empty;
        // lua_isstring is also true for numbers, so a trailing 5 becomes the name "5". Any other
        // type, or no argument, keeps the default name.
        if (LuaDLL.lua_isstring(L, 2))
        {
            fullName = LuaDLL.lua_tostring(L, 2);
        }         
        // Even when no AudioSource comes back, addGameObject2Lua is still called with null and an
        // empty name. The method relies on that call to leave one value so that its return count
        // of 1 stays correct.
        if(_ret == null)
        {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }
        else
        {
            LuaStatic.addGameObject2Lua(L, _ret, fullName);
        }        
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int PlaySoundEx(IntPtr L)
    {
        AudioClip _clip = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _clip = (AudioClip)Funcs.GetObj(L, 1);
        }
        else
        {
            _clip = null;
        }
        float _volume = 0f;
        // Volume comes from argument 2, and a missing or non-numeric value reads as 0. Because of
        // this extra argument, the optional name moves to index 3.
        _volume = (float)LuaDLL.lua_tonumber(L, 2);
        AudioSource _ret = NGUITools.PlaySound(_clip, _volume);
        String fullName = _ret != null ? _ret.GetType().Name : String.Empty;
        if (LuaDLL.lua_isstring(L, 3))
        {
            fullName = LuaDLL.lua_tostring(L, 3);
        }         
        if(_ret == null)
        {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }
        else
        {
            LuaStatic.addGameObject2Lua(L, _ret, fullName);
        }        
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int PlaySoundEx2(IntPtr L)
    {
        AudioClip _clip = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _clip = (AudioClip)Funcs.GetObj(L, 1);
        }
        else
        {
            _clip = null;
        }
        float _volume = 0f;
        _volume = (float)LuaDLL.lua_tonumber(L, 2);
        float _pitch = 0f;
        // Pitch is read from argument 3 and, like volume, becomes 0 when missing. The optional
        // name is therefore argument 4.
        _pitch = (float)LuaDLL.lua_tonumber(L, 3);
        AudioSource _ret = NGUITools.PlaySound(_clip, _volume, _pitch);
        String fullName = _ret != null ? _ret.GetType().Name : String.Empty;
        if (LuaDLL.lua_isstring(L, 4))
        {
            fullName = LuaDLL.lua_tostring(L, 4);
        }         
        if(_ret == null)
        {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }
        else
        {
            LuaStatic.addGameObject2Lua(L, _ret, fullName);
        }        
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int RandomRange(IntPtr L)
    {
        int _min = 0;
        // Both bounds are read with lua_tointeger, so a missing or non-numeric bound becomes 0.
        // For example, RandomRange(3) calls NGUITools.RandomRange(3, 0).
        _min = LuaDLL.lua_tointeger(L, 1);
        int _max = 0;
        _max = LuaDLL.lua_tointeger(L, 2);
        int _ret = NGUITools.RandomRange(_min, _max);
        LuaDLL.lua_pushinteger(L, _ret);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int GetHierarchy(IntPtr L)
    {
        GameObject _obj = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _obj = (GameObject)Funcs.GetObj(L, 1);
        }
        else
        {
            _obj = null;
        }
        // The hierarchy string from NGUITools is pushed back as one Lua string.
        String _ret = NGUITools.GetHierarchy(_obj);
        LuaDLL.lua_pushstring(L, _ret);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int FindCameraForLayer(IntPtr L)
    {
        int _layer = 0;
        // The layer is an integer read from argument 1, and the optional name for the returned
        // Camera is argument 2.
        _layer = LuaDLL.lua_tointeger(L, 1);
        Camera _ret = NGUITools.FindCameraForLayer(_layer);
        String fullName = _ret != null ? _ret.GetType().Name : String.Empty;
        if (LuaDLL.lua_isstring(L, 2))
        {
            fullName = LuaDLL.lua_tostring(L, 2);
        }         
        if(_ret == null)
        {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }
        else
        {
            LuaStatic.addGameObject2Lua(L, _ret, fullName);
        }        
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int AddWidgetCollider(IntPtr L)
    {
        GameObject _go = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _go = (GameObject)Funcs.GetObj(L, 1);
        }
        else
        {
            _go = null;
        }
        // Nothing is returned to Lua.
        NGUITools.AddWidgetCollider(_go);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int AddWidgetColliderEx(IntPtr L)
    {
        GameObject _go = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _go = (GameObject)Funcs.GetObj(L, 1);
        }
        else
        {
            _go = null;
        }
        bool _considerInactive = false;
        // The flag comes from Lua truthiness, so omitting argument 2 passes false.
        _considerInactive = LuaDLL.lua_toboolean(L, 2);
        NGUITools.AddWidgetCollider(_go, _considerInactive);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int UpdateWidgetCollider(IntPtr L)
    {
        GameObject _go = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _go = (GameObject)Funcs.GetObj(L, 1);
        }
        else
        {
            _go = null;
        }
        NGUITools.UpdateWidgetCollider(_go);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int UpdateWidgetColliderEx(IntPtr L)
    {
        GameObject _go = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _go = (GameObject)Funcs.GetObj(L, 1);
        }
        else
        {
            _go = null;
        }
        bool _considerInactive = false;
        _considerInactive = LuaDLL.lua_toboolean(L, 2);
        NGUITools.UpdateWidgetCollider(_go, _considerInactive);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int UpdateWidgetColliderEx2(IntPtr L)
    {
        BoxCollider _box = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            // On the Lua side this is called like UpdateWidgetColliderEx. The C# cast to
            // BoxCollider is what makes the compiler pick the BoxCollider overload of
            // NGUITools.UpdateWidgetCollider, and a value of another type makes the cast throw.
            _box = (BoxCollider)Funcs.GetObj(L, 1);
        }
        else
        {
            _box = null;
        }
        bool _considerInactive = false;
        _considerInactive = LuaDLL.lua_toboolean(L, 2);
        NGUITools.UpdateWidgetCollider(_box, _considerInactive);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int UpdateWidgetColliderEx3(IntPtr L)
    {
        BoxCollider2D _box2D = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            // Here the cast to BoxCollider2D selects the BoxCollider2D overload. Passing a 3D
            // BoxCollider or a GameObject makes the cast throw InvalidCastException.
            _box2D = (BoxCollider2D)Funcs.GetObj(L, 1);
        }
        else
        {
            _box2D = null;
        }
        bool _considerInactive = false;
        _considerInactive = LuaDLL.lua_toboolean(L, 2);
        NGUITools.UpdateWidgetCollider(_box2D, _considerInactive);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int GetTypeName(IntPtr L)
    {
        UnityEngine.Object _obj = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            // Argument 1 may be any UnityEngine.Object, and the resulting type name string is
            // pushed.
            _obj = (UnityEngine.Object)Funcs.GetObj(L, 1);
        }
        else
        {
            _obj = null;
        }
        String _ret = NGUITools.GetTypeName(_obj);
        LuaDLL.lua_pushstring(L, _ret);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int CalculateRaycastDepth(IntPtr L)
    {
        GameObject _go = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _go = (GameObject)Funcs.GetObj(L, 1);
        }
        else
        {
            _go = null;
        }
        // The computed depth is pushed as a Lua integer.
        int _ret = NGUITools.CalculateRaycastDepth(_go);
        LuaDLL.lua_pushinteger(L, _ret);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int CalculateNextDepth(IntPtr L)
    {
        GameObject _go = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _go = (GameObject)Funcs.GetObj(L, 1);
        }
        else
        {
            _go = null;
        }
        int _ret = NGUITools.CalculateNextDepth(_go);
        LuaDLL.lua_pushinteger(L, _ret);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int CalculateNextDepthEx(IntPtr L)
    {
        GameObject _go = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _go = (GameObject)Funcs.GetObj(L, 1);
        }
        else
        {
            _go = null;
        }
        bool _ignoreChildren = false;
        // This separate Lua name stands for the two-parameter overload. A missing argument 2
        // passes false.
        _ignoreChildren = LuaDLL.lua_toboolean(L, 2);
        int _ret = NGUITools.CalculateNextDepth(_go, _ignoreChildren);
        LuaDLL.lua_pushinteger(L, _ret);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int AdjustDepth(IntPtr L)
    {
        GameObject _go = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _go = (GameObject)Funcs.GetObj(L, 1);
        }
        else
        {
            _go = null;
        }
        int _adjustment = 0;
        // A missing adjustment reads as 0. The integer NGUITools returns is pushed back.
        _adjustment = LuaDLL.lua_tointeger(L, 2);
        int _ret = NGUITools.AdjustDepth(_go, _adjustment);
        LuaDLL.lua_pushinteger(L, _ret);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int BringForward(IntPtr L)
    {
        GameObject _go = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _go = (GameObject)Funcs.GetObj(L, 1);
        }
        else
        {
            _go = null;
        }
        NGUITools.BringForward(_go);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int PushBack(IntPtr L)
    {
        GameObject _go = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _go = (GameObject)Funcs.GetObj(L, 1);
        }
        else
        {
            _go = null;
        }
        NGUITools.PushBack(_go);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int NormalizeDepths(IntPtr L)
    {
        // This callback takes no arguments, and anything passed from Lua is ignored. The three
        // Normalize callbacks differ only in which NGUITools method they call.
        NGUITools.NormalizeDepths();
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int NormalizeWidgetDepths(IntPtr L)
    {
        NGUITools.NormalizeWidgetDepths();
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int NormalizePanelDepths(IntPtr L)
    {
        NGUITools.NormalizePanelDepths();
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int CreateUI(IntPtr L)
    {
        bool _advanced = false;
        // Argument 1 is read by truthiness, so CreateUI(0) passes true while CreateUI() passes
        // false. The optional name for the returned UIPanel is argument 2.
        _advanced = LuaDLL.lua_toboolean(L, 1);
        UIPanel _ret = NGUITools.CreateUI(_advanced);
        String fullName = _ret != null ? _ret.GetType().Name : String.Empty;
        if (LuaDLL.lua_isstring(L, 2))
        {
            fullName = LuaDLL.lua_tostring(L, 2);
        }         
        if(_ret == null)
        {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }
        else
        {
            LuaStatic.addGameObject2Lua(L, _ret, fullName);
        }        
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int CreateUIEx(IntPtr L)
    {
        bool _advanced = false;
        _advanced = LuaDLL.lua_toboolean(L, 1);
        int _layer = 0;
        // The layer is argument 2, so the optional name moves to index 3.
        _layer = LuaDLL.lua_tointeger(L, 2);
        UIPanel _ret = NGUITools.CreateUI(_advanced, _layer);
        String fullName = _ret != null ? _ret.GetType().Name : String.Empty;
        if (LuaDLL.lua_isstring(L, 3))
        {
            fullName = LuaDLL.lua_tostring(L, 3);
        }         
        if(_ret == null)
        {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }
        else
        {
            LuaStatic.addGameObject2Lua(L, _ret, fullName);
        }        
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int CreateUIEx2(IntPtr L)
    {
        Transform _trans = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            // The argument order is Transform, advanced flag, layer, then the optional name at
            // index 4.
            _trans = (Transform)Funcs.GetObj(L, 1);
        }
        else
        {
            _trans = null;
        }
        bool _advanced = false;
        _advanced = LuaDLL.lua_toboolean(L, 2);
        int _layer = 0;
        _layer = LuaDLL.lua_tointeger(L, 3);
        UIPanel _ret = NGUITools.CreateUI(_trans, _advanced, _layer);
        String fullName = _ret != null ? _ret.GetType().Name : String.Empty;
        if (LuaDLL.lua_isstring(L, 4))
        {
            fullName = LuaDLL.lua_tostring(L, 4);
        }         
        if(_ret == null)
        {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }
        else
        {
            LuaStatic.addGameObject2Lua(L, _ret, fullName);
        }        
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int SetChildLayer(IntPtr L)
    {
        Transform _t = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _t = (Transform)Funcs.GetObj(L, 1);
        }
        else
        {
            _t = null;
        }
        int _layer = 0;
        _layer = LuaDLL.lua_tointeger(L, 2);
        // Nothing is returned; only the Transform's layer and that of its children are changed by
        // NGUITools.
        NGUITools.SetChildLayer(_t, _layer);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int AddSprite(IntPtr L)
    {
        GameObject _go = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _go = (GameObject)Funcs.GetObj(L, 1);
        }
        else
        {
            _go = null;
        }
        UIAtlas _atlas = null;
        if(LuaDLL.lua_isnil(L, 2) == false)
        {
            _atlas = (UIAtlas)Funcs.GetObj(L, 2);
        }
        else
        {
            _atlas = null;
        }
        String _spriteName = null;
        // The sprite name is argument 3, and the optional name for the returned UISprite is
        // argument 4. A nil atlas passes null through to NGUITools.AddSprite.
        _spriteName = LuaDLL.lua_tostring(L, 3);
        UISprite _ret = NGUITools.AddSprite(_go, _atlas, _spriteName);
        String fullName = _ret != null ? _ret.GetType().Name : String.Empty;
        if (LuaDLL.lua_isstring(L, 4))
        {
            fullName = LuaDLL.lua_tostring(L, 4);
        }         
        if(_ret == null)
        {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }
        else
        {
            LuaStatic.addGameObject2Lua(L, _ret, fullName);
        }        
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int GetRoot(IntPtr L)
    {
        GameObject _go = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _go = (GameObject)Funcs.GetObj(L, 1);
        }
        else
        {
            _go = null;
        }
        // The root is a GameObject, so the default name becomes "GameObject" unless argument 2
        // overrides it.
        GameObject _ret = NGUITools.GetRoot(_go);
        String fullName = _ret != null ? _ret.GetType().Name : String.Empty;
        if (LuaDLL.lua_isstring(L, 2))
        {
            fullName = LuaDLL.lua_tostring(L, 2);
        }         
        if(_ret == null)
        {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }
        else
        {
            LuaStatic.addGameObject2Lua(L, _ret, fullName);
        }        
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int Destroy(IntPtr L)
    {
        UnityEngine.Object _obj = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _obj = (UnityEngine.Object)Funcs.GetObj(L, 1);
        }
        else
        {
            _obj = null;
        }
        // The C# object is resolved from argument 1 before any bookkeeping changes. After
        // NGUITools.Destroy, the raw userdata pointer at index 1 is handed to
        // LuaStatic.RemoveGameObject. For a non-userdata argument, lua_touserdata returns a zero
        // pointer.
        NGUITools.Destroy(_obj);
        IntPtr ud = LuaDLL.lua_touserdata(L, 1);
        LuaStatic.RemoveGameObject(ud);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int DestroyImmediate(IntPtr L)
    {
        UnityEngine.Object _obj = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _obj = (UnityEngine.Object)Funcs.GetObj(L, 1);
        }
        else
        {
            _obj = null;
        }
        // Only NGUITools.DestroyImmediate is called here, and zero results are returned.
        NGUITools.DestroyImmediate(_obj);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int Broadcast(IntPtr L)
    {
        String _funcName = null;
        // The function name is argument 1, and it is sent to NGUITools.Broadcast without any
        // parameter.
        _funcName = LuaDLL.lua_tostring(L, 1);
        NGUITools.Broadcast(_funcName);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int BroadcastEx(IntPtr L)
    {
        String _funcName = null;
        _funcName = LuaDLL.lua_tostring(L, 1);
        object _param = null;
        if(LuaDLL.lua_isnil(L, 2) == false)
        {
            // Argument 2 is forwarded exactly as Funcs.GetObj returns it, with no cast, so any
            // object can be sent as the broadcast parameter.
            _param = Funcs.GetObj(L, 2);
        }
        else
        {
            _param = null;
        }
        NGUITools.Broadcast(_funcName, _param);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int IsChild(IntPtr L)
    {
        Transform _parent = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _parent = (Transform)Funcs.GetObj(L, 1);
        }
        else
        {
            _parent = null;
        }
        Transform _child = null;
        if(LuaDLL.lua_isnil(L, 2) == false)
        {
            _child = (Transform)Funcs.GetObj(L, 2);
        }
        else
        {
            _child = null;
        }
        // Both transforms may independently be nil. The boolean answer from NGUITools.IsChild is
        // pushed.
        bool _ret = NGUITools.IsChild(_parent, _child);
        LuaDLL.lua_pushboolean(L, _ret);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int SetActiveEx(IntPtr L)
    {
        GameObject _go = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _go = (GameObject)Funcs.GetObj(L, 1);
        }
        else
        {
            _go = null;
        }
        bool _state = false;
        // The state follows Lua truthiness, so SetActiveEx(go) without a second argument
        // deactivates the object. No plain SetActive name is registered, which means Lua callers
        // use SetActiveEx or SetActiveEx2.
        _state = LuaDLL.lua_toboolean(L, 2);
        NGUITools.SetActive(_go, _state);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int SetActiveEx2(IntPtr L)
    {
        GameObject _go = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _go = (GameObject)Funcs.GetObj(L, 1);
        }
        else
        {
            _go = null;
        }
        bool _state = false;
        _state = LuaDLL.lua_toboolean(L, 2);
        bool _compatibilityMode = false;
        // compatibilityMode is argument 3 and is false when omitted.
        _compatibilityMode = LuaDLL.lua_toboolean(L, 3);
        NGUITools.SetActive(_go, _state, _compatibilityMode);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int SetActiveChildren(IntPtr L)
    {
        GameObject _go = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _go = (GameObject)Funcs.GetObj(L, 1);
        }
        else
        {
            _go = null;
        }
        bool _state = false;
        _state = LuaDLL.lua_toboolean(L, 2);
        // The state is applied through NGUITools.SetActiveChildren, and a missing argument 2 means
        // false.
        NGUITools.SetActiveChildren(_go, _state);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int GetActive(IntPtr L)
    {
        Behaviour _comp = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            // GetActive takes a Behaviour and GetActive2 takes a GameObject. The cast decides
            // which NGUITools.GetActive overload runs, so a GameObject has to go through
            // GetActive2.
            _comp = (Behaviour)Funcs.GetObj(L, 1);
        }
        else
        {
            _comp = null;
        }
        bool _ret = NGUITools.GetActive(_comp);
        LuaDLL.lua_pushboolean(L, _ret);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int GetActive2(IntPtr L)
    {
        GameObject _go = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _go = (GameObject)Funcs.GetObj(L, 1);
        }
        else
        {
            _go = null;
        }
        bool _ret = NGUITools.GetActive(_go);
        LuaDLL.lua_pushboolean(L, _ret);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int SetActiveSelf(IntPtr L)
    {
        GameObject _go = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _go = (GameObject)Funcs.GetObj(L, 1);
        }
        else
        {
            _go = null;
        }
        bool _state = false;
        _state = LuaDLL.lua_toboolean(L, 2);
        // A missing argument 2 passes false.
        NGUITools.SetActiveSelf(_go, _state);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int SetLayer(IntPtr L)
    {
        GameObject _go = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _go = (GameObject)Funcs.GetObj(L, 1);
        }
        else
        {
            _go = null;
        }
        int _layer = 0;
        _layer = LuaDLL.lua_tointeger(L, 2);
        // The layer is argument 2, read as an integer that defaults to 0 when missing.
        NGUITools.SetLayer(_go, _layer);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int Round(IntPtr L)
    {
        Vector3 _v, _ret;
        _v = default(Vector3);
        _ret = default(Vector3);
        // The default values are overwritten at once. The vector is read from argument 1 by
        // LuaStatic.ReadVector3FromLua, rounded, and one value is returned through
        // WriteVector3ToLua.
        _v = LuaStatic.ReadVector3FromLua(L, 1);
        _ret = NGUITools.Round(_v);
        LuaStatic.WriteVector3ToLua(L, _ret);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int MakePixelPerfect(IntPtr L)
    {
        Transform _t = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _t = (Transform)Funcs.GetObj(L, 1);
        }
        else
        {
            _t = null;
        }
        // Zero results are returned.
        NGUITools.MakePixelPerfect(_t);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int Save(IntPtr L)
    {
        String _fileName = null;
        _fileName = LuaDLL.lua_tostring(L, 1);
        Byte[] _data = null;
        ByteArray _Barr = null;        
        // The userdata check runs first, so a wrapped ByteArray passes its bytes array. A Lua
        // string, or a number, which lua_isstring also accepts, is converted to a byte array by
        // LuaDLL.lua_tolstring. Anything else, including a missing argument, passes null data. The
        // success flag from NGUITools.Save is pushed as a boolean.
        if (LuaDLL.lua_isuserdata(L, 2))
        {
            _Barr = (ByteArray)Funcs.GetObj(L, 2);
            _data = _Barr.bytes;
        }
        else if (LuaDLL.lua_isstring(L, 2))
        {
            _data = LuaDLL.lua_tolstring(L, 2);
        }
        else
        {
            _data = null;
        }
        bool _ret = NGUITools.Save(_fileName, _data);
        LuaDLL.lua_pushboolean(L, _ret);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int Load(IntPtr L)
    {
        String _fileName = null;
        _fileName = LuaDLL.lua_tostring(L, 1);
        // The file name is argument 1. When NGUITools.Load returns bytes, they are wrapped in a
        // new ByteArray and pushed under the fixed name "ByteArray". This callback takes no
        // optional name argument.
        Byte[] _ret = NGUITools.Load(_fileName);
        if (_ret != null)
	    {
            ByteArray _Barr = new ByteArray(_ret);		 
            LuaStatic.addGameObject2Lua(L, _Barr, "ByteArray");
	    }
        else
	    {
            // A null load result still goes through addGameObject2Lua with null, so exactly one
            // value is returned either way.
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
	    }
        
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int ApplyPMA(IntPtr L)
    {
        // Color is a struct, so argument 1 must hold a boxed Color: unboxing any other type throws
        // InvalidCastException. A nil argument gives new Color(), whose components are all 0.
        Color _col, _ret;
        String fullName;
        _col = new Color();
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _col = (Color)Funcs.GetObj(L, 1);
        }
        else
        {
            _col = new Color();
        }
        _ret = NGUITools.ApplyPMA(_col);
        // Because the result is a struct it can never be null, so unlike the other
        // object-returning callbacks there is no null branch. The name defaults to "Color" unless
        // argument 2 supplies another.
        fullName = _ret.GetType().Name;        
        if (LuaDLL.lua_isstring(L, 2))
        {
            fullName = LuaDLL.lua_tostring(L, 2);
        }         
        LuaStatic.addGameObject2Lua(L, _ret, fullName);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int MarkParentAsChanged(IntPtr L)
    {
        GameObject _go = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _go = (GameObject)Funcs.GetObj(L, 1);
        }
        else
        {
            _go = null;
        }
        // Zero results are returned.
        NGUITools.MarkParentAsChanged(_go);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int GetSides(IntPtr L)
    {
        Camera _cam = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _cam = (Camera)Funcs.GetObj(L, 1);
        }
        else
        {
            _cam = null;
        }
        Vector3[] _ret = NGUITools.GetSides(_cam);
        // The counter gives the array keys starting at 1, the Lua convention. For four vectors the
        // table ends up with keys 1, 2, 3 and 4. The array returned by NGUITools must not be null,
        // since foreach over null throws NullReferenceException.
        int i1 = 0;
        // The result table is created before the loop and stays at the bottom of this callback's
        // pushed values, so it is the single value returned.
        LuaDLL.lua_newtable(L);
        foreach (var item in _ret)
        {            
            // Stack trace for one entry: the table T and the vector v give [T, v]. Pushing the key
            // k gives [T, v, k]. lua_insert(-2) moves k below v, giving [T, k, v].
            // lua_settable(-3) then stores T[k] = v and pops both, leaving [T]. This relies on
            // WriteVector3ToLua pushing exactly one value.
            LuaStatic.WriteVector3ToLua(L, item);
            i1++;
            LuaDLL.lua_pushnumber(L, i1);
            LuaDLL.lua_insert(L, -2);
            LuaDLL.lua_settable(L, -3);
        }
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int GetSides2(IntPtr L)
    {
        Camera _cam = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _cam = (Camera)Funcs.GetObj(L, 1);
        }
        else
        {
            _cam = null;
        }
        float _depth = 0f;
        // Argument 2 is the depth. A missing depth reads as 0, which is then passed to
        // GetSides(cam, depth).
        _depth = (float)LuaDLL.lua_tonumber(L, 2);
        Vector3[] _ret = NGUITools.GetSides(_cam, _depth);
        int i1 = 0;
        LuaDLL.lua_newtable(L);
        foreach (var item in _ret)
        {            
            LuaStatic.WriteVector3ToLua(L, item);
            i1++;
            LuaDLL.lua_pushnumber(L, i1);
            LuaDLL.lua_insert(L, -2);
            LuaDLL.lua_settable(L, -3);
        }
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int GetSides3(IntPtr L)
    {
        Camera _cam = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _cam = (Camera)Funcs.GetObj(L, 1);
        }
        else
        {
            _cam = null;
        }
        Transform _relativeTo = null;
        if(LuaDLL.lua_isnil(L, 2) == false)
        {
            // In this variant argument 2 is the relative Transform, not a depth, so the two Lua
            // names are not interchangeable.
            _relativeTo = (Transform)Funcs.GetObj(L, 2);
        }
        else
        {
            _relativeTo = null;
        }
        Vector3[] _ret = NGUITools.GetSides(_cam, _relativeTo);
        int i1 = 0;
        LuaDLL.lua_newtable(L);
        foreach (var item in _ret)
        {            
            LuaStatic.WriteVector3ToLua(L, item);
            i1++;
            LuaDLL.lua_pushnumber(L, i1);
            LuaDLL.lua_insert(L, -2);
            LuaDLL.lua_settable(L, -3);
        }
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int GetSides4(IntPtr L)
    {
        Camera _cam = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _cam = (Camera)Funcs.GetObj(L, 1);
        }
        else
        {
            _cam = null;
        }
        float _depth = 0f;
        // The layout is camera, then depth at index 2, then relative Transform at index 3. The
        // same loop builds the 1-based array.
        _depth = (float)LuaDLL.lua_tonumber(L, 2);
        Transform _relativeTo = null;
        if(LuaDLL.lua_isnil(L, 3) == false)
        {
            _relativeTo = (Transform)Funcs.GetObj(L, 3);
        }
        else
        {
            _relativeTo = null;
        }
        Vector3[] _ret = NGUITools.GetSides(_cam, _depth, _relativeTo);
        int i1 = 0;
        LuaDLL.lua_newtable(L);
        foreach (var item in _ret)
        {            
            LuaStatic.WriteVector3ToLua(L, item);
            i1++;
            LuaDLL.lua_pushnumber(L, i1);
            LuaDLL.lua_insert(L, -2);
            LuaDLL.lua_settable(L, -3);
        }
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int GetWorldCorners(IntPtr L)
    {
        Camera _cam = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _cam = (Camera)Funcs.GetObj(L, 1);
        }
        else
        {
            _cam = null;
        }
        // Corners are packed into a Lua array with the same key-insert-settable sequence as
        // GetSides.
        Vector3[] _ret = NGUITools.GetWorldCorners(_cam);
        int i1 = 0;
        LuaDLL.lua_newtable(L);
        foreach (var item in _ret)
        {            
            LuaStatic.WriteVector3ToLua(L, item);
            i1++;
            LuaDLL.lua_pushnumber(L, i1);
            LuaDLL.lua_insert(L, -2);
            LuaDLL.lua_settable(L, -3);
        }
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int GetWorldCorners2(IntPtr L)
    {
        Camera _cam = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _cam = (Camera)Funcs.GetObj(L, 1);
        }
        else
        {
            _cam = null;
        }
        float _depth = 0f;
        // Argument 2 is the depth, and 0 is used when it is missing.
        _depth = (float)LuaDLL.lua_tonumber(L, 2);
        Vector3[] _ret = NGUITools.GetWorldCorners(_cam, _depth);
        int i1 = 0;
        LuaDLL.lua_newtable(L);
        foreach (var item in _ret)
        {            
            LuaStatic.WriteVector3ToLua(L, item);
            i1++;
            LuaDLL.lua_pushnumber(L, i1);
            LuaDLL.lua_insert(L, -2);
            LuaDLL.lua_settable(L, -3);
        }
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int GetWorldCorners3(IntPtr L)
    {
        Camera _cam = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _cam = (Camera)Funcs.GetObj(L, 1);
        }
        else
        {
            _cam = null;
        }
        Transform _relativeTo = null;
        if(LuaDLL.lua_isnil(L, 2) == false)
        {
            // In this variant argument 2 is the relative Transform.
            _relativeTo = (Transform)Funcs.GetObj(L, 2);
        }
        else
        {
            _relativeTo = null;
        }
        Vector3[] _ret = NGUITools.GetWorldCorners(_cam, _relativeTo);
        int i1 = 0;
        LuaDLL.lua_newtable(L);
        foreach (var item in _ret)
        {            
            LuaStatic.WriteVector3ToLua(L, item);
            i1++;
            LuaDLL.lua_pushnumber(L, i1);
            LuaDLL.lua_insert(L, -2);
            LuaDLL.lua_settable(L, -3);
        }
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int GetWorldCorners4(IntPtr L)
    {
        Camera _cam = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _cam = (Camera)Funcs.GetObj(L, 1);
        }
        else
        {
            _cam = null;
        }
        float _depth = 0f;
        // The depth is argument 2 and the relative Transform is argument 3, matching GetSides4.
        _depth = (float)LuaDLL.lua_tonumber(L, 2);
        Transform _relativeTo = null;
        if(LuaDLL.lua_isnil(L, 3) == false)
        {
            _relativeTo = (Transform)Funcs.GetObj(L, 3);
        }
        else
        {
            _relativeTo = null;
        }
        Vector3[] _ret = NGUITools.GetWorldCorners(_cam, _depth, _relativeTo);
        int i1 = 0;
        LuaDLL.lua_newtable(L);
        foreach (var item in _ret)
        {            
            LuaStatic.WriteVector3ToLua(L, item);
            i1++;
            LuaDLL.lua_pushnumber(L, i1);
            LuaDLL.lua_insert(L, -2);
            LuaDLL.lua_settable(L, -3);
        }
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int GetFuncName(IntPtr L)
    {
        System.Object _object = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            // Argument 1 is any object. The method name is argument 2, and the string
            // NGUITools.GetFuncName builds from them is pushed.
            _object = (System.Object)Funcs.GetObj(L, 1);
        }
        else
        {
            _object = null;
        }
        String _method = null;
        _method = LuaDLL.lua_tostring(L, 2);
        String _ret = NGUITools.GetFuncName(_object, _method);
        LuaDLL.lua_pushstring(L, _ret);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int ImmediatelyCreateDrawCalls(IntPtr L)
    {
        GameObject _go = null;
        if(LuaDLL.lua_isnil(L, 1) == false)
        {
            _go = (GameObject)Funcs.GetObj(L, 1);
        }
        else
        {
            _go = null;
        }
        // Zero results are returned.
        NGUITools.ImmediatelyCreateDrawCalls(_go);
        return 0;
    }

    #endregion
        
    /// <summary>
    /// Builds the method table and leaves the Lua stack as it found it. The table stays on top of
    /// the stack while each lua_setfield(-2, name) stores the function just pushed under that name
    /// and pops it. Every callback is registered under its own C# name, except
    /// LuaStatic.removeGameObjectFrameCache, which appears as "unbind".
    /// </summary>
    public static void Register(IntPtr L)
    {
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushstdcallcfunction(L, get_soundVolume);
        LuaDLL.lua_setfield(L, -2, "get_soundVolume");
        LuaDLL.lua_pushstdcallcfunction(L, set_soundVolume);
        LuaDLL.lua_setfield(L, -2, "set_soundVolume");
        LuaDLL.lua_pushstdcallcfunction(L, get_fileAccess);
        LuaDLL.lua_setfield(L, -2, "get_fileAccess");
        LuaDLL.lua_pushstdcallcfunction(L, get_screenSize);
        LuaDLL.lua_setfield(L, -2, "get_screenSize");
        LuaDLL.lua_pushstdcallcfunction(L, get_clipboard);
        LuaDLL.lua_setfield(L, -2, "get_clipboard");
        LuaDLL.lua_pushstdcallcfunction(L, set_clipboard);
        LuaDLL.lua_setfield(L, -2, "set_clipboard");
        LuaDLL.lua_pushstdcallcfunction(L, get_mGlobalSoundToggle);
        LuaDLL.lua_setfield(L, -2, "get_mGlobalSoundToggle");
        LuaDLL.lua_pushstdcallcfunction(L, set_mGlobalSoundToggle);
        LuaDLL.lua_setfield(L, -2, "set_mGlobalSoundToggle");
        LuaDLL.lua_pushstdcallcfunction(L, PlaySound);
        LuaDLL.lua_setfield(L, -2, "PlaySound");
        LuaDLL.lua_pushstdcallcfunction(L, PlaySoundEx);
        LuaDLL.lua_setfield(L, -2, "PlaySoundEx");
        LuaDLL.lua_pushstdcallcfunction(L, PlaySoundEx2);
        LuaDLL.lua_setfield(L, -2, "PlaySoundEx2");
        LuaDLL.lua_pushstdcallcfunction(L, RandomRange);
        LuaDLL.lua_setfield(L, -2, "RandomRange");
        LuaDLL.lua_pushstdcallcfunction(L, GetHierarchy);
        LuaDLL.lua_setfield(L, -2, "GetHierarchy");
        LuaDLL.lua_pushstdcallcfunction(L, FindCameraForLayer);
        LuaDLL.lua_setfield(L, -2, "FindCameraForLayer");
        LuaDLL.lua_pushstdcallcfunction(L, AddWidgetCollider);
        LuaDLL.lua_setfield(L, -2, "AddWidgetCollider");
        LuaDLL.lua_pushstdcallcfunction(L, AddWidgetColliderEx);
        LuaDLL.lua_setfield(L, -2, "AddWidgetColliderEx");
        LuaDLL.lua_pushstdcallcfunction(L, UpdateWidgetCollider);
        LuaDLL.lua_setfield(L, -2, "UpdateWidgetCollider");
        LuaDLL.lua_pushstdcallcfunction(L, UpdateWidgetColliderEx);
        LuaDLL.lua_setfield(L, -2, "UpdateWidgetColliderEx");
        LuaDLL.lua_pushstdcallcfunction(L, UpdateWidgetColliderEx2);
        LuaDLL.lua_setfield(L, -2, "UpdateWidgetColliderEx2");
        LuaDLL.lua_pushstdcallcfunction(L, UpdateWidgetColliderEx3);
        LuaDLL.lua_setfield(L, -2, "UpdateWidgetColliderEx3");
        LuaDLL.lua_pushstdcallcfunction(L, GetTypeName);
        LuaDLL.lua_setfield(L, -2, "GetTypeName");
        LuaDLL.lua_pushstdcallcfunction(L, CalculateRaycastDepth);
        LuaDLL.lua_setfield(L, -2, "CalculateRaycastDepth");
        LuaDLL.lua_pushstdcallcfunction(L, CalculateNextDepth);
        LuaDLL.lua_setfield(L, -2, "CalculateNextDepth");
        LuaDLL.lua_pushstdcallcfunction(L, CalculateNextDepthEx);
        LuaDLL.lua_setfield(L, -2, "CalculateNextDepthEx");
        LuaDLL.lua_pushstdcallcfunction(L, AdjustDepth);
        LuaDLL.lua_setfield(L, -2, "AdjustDepth");
        LuaDLL.lua_pushstdcallcfunction(L, BringForward);
        LuaDLL.lua_setfield(L, -2, "BringForward");
        LuaDLL.lua_pushstdcallcfunction(L, PushBack);
        LuaDLL.lua_setfield(L, -2, "PushBack");
        LuaDLL.lua_pushstdcallcfunction(L, NormalizeDepths);
        LuaDLL.lua_setfield(L, -2, "NormalizeDepths");
        LuaDLL.lua_pushstdcallcfunction(L, NormalizeWidgetDepths);
        LuaDLL.lua_setfield(L, -2, "NormalizeWidgetDepths");
        LuaDLL.lua_pushstdcallcfunction(L, NormalizePanelDepths);
        LuaDLL.lua_setfield(L, -2, "NormalizePanelDepths");
        LuaDLL.lua_pushstdcallcfunction(L, CreateUI);
        LuaDLL.lua_setfield(L, -2, "CreateUI");
        LuaDLL.lua_pushstdcallcfunction(L, CreateUIEx);
        LuaDLL.lua_setfield(L, -2, "CreateUIEx");
        LuaDLL.lua_pushstdcallcfunction(L, CreateUIEx2);
        LuaDLL.lua_setfield(L, -2, "CreateUIEx2");
        LuaDLL.lua_pushstdcallcfunction(L, SetChildLayer);
        LuaDLL.lua_setfield(L, -2, "SetChildLayer");
        LuaDLL.lua_pushstdcallcfunction(L, AddSprite);
        LuaDLL.lua_setfield(L, -2, "AddSprite");
        LuaDLL.lua_pushstdcallcfunction(L, GetRoot);
        LuaDLL.lua_setfield(L, -2, "GetRoot");
        LuaDLL.lua_pushstdcallcfunction(L, Destroy);
        LuaDLL.lua_setfield(L, -2, "Destroy");
        LuaDLL.lua_pushstdcallcfunction(L, DestroyImmediate);
        LuaDLL.lua_setfield(L, -2, "DestroyImmediate");
        LuaDLL.lua_pushstdcallcfunction(L, Broadcast);
        LuaDLL.lua_setfield(L, -2, "Broadcast");
        LuaDLL.lua_pushstdcallcfunction(L, BroadcastEx);
        LuaDLL.lua_setfield(L, -2, "BroadcastEx");
        LuaDLL.lua_pushstdcallcfunction(L, IsChild);
        LuaDLL.lua_setfield(L, -2, "IsChild");
        LuaDLL.lua_pushstdcallcfunction(L, SetActiveEx);
        LuaDLL.lua_setfield(L, -2, "SetActiveEx");
        LuaDLL.lua_pushstdcallcfunction(L, SetActiveEx2);
        LuaDLL.lua_setfield(L, -2, "SetActiveEx2");
        LuaDLL.lua_pushstdcallcfunction(L, SetActiveChildren);
        LuaDLL.lua_setfield(L, -2, "SetActiveChildren");
        LuaDLL.lua_pushstdcallcfunction(L, GetActive);
        LuaDLL.lua_setfield(L, -2, "GetActive");
        LuaDLL.lua_pushstdcallcfunction(L, GetActive2);
        LuaDLL.lua_setfield(L, -2, "GetActive2");
        LuaDLL.lua_pushstdcallcfunction(L, SetActiveSelf);
        LuaDLL.lua_setfield(L, -2, "SetActiveSelf");
        LuaDLL.lua_pushstdcallcfunction(L, SetLayer);
        LuaDLL.lua_setfield(L, -2, "SetLayer");
        LuaDLL.lua_pushstdcallcfunction(L, Round);
        LuaDLL.lua_setfield(L, -2, "Round");
        LuaDLL.lua_pushstdcallcfunction(L, MakePixelPerfect);
        LuaDLL.lua_setfield(L, -2, "MakePixelPerfect");
        LuaDLL.lua_pushstdcallcfunction(L, Save);
        LuaDLL.lua_setfield(L, -2, "Save");
        LuaDLL.lua_pushstdcallcfunction(L, Load);
        LuaDLL.lua_setfield(L, -2, "Load");
        LuaDLL.lua_pushstdcallcfunction(L, ApplyPMA);
        LuaDLL.lua_setfield(L, -2, "ApplyPMA");
        LuaDLL.lua_pushstdcallcfunction(L, MarkParentAsChanged);
        LuaDLL.lua_setfield(L, -2, "MarkParentAsChanged");
        LuaDLL.lua_pushstdcallcfunction(L, GetSides);
        LuaDLL.lua_setfield(L, -2, "GetSides");
        LuaDLL.lua_pushstdcallcfunction(L, GetSides2);
        LuaDLL.lua_setfield(L, -2, "GetSides2");
        LuaDLL.lua_pushstdcallcfunction(L, GetSides3);
        LuaDLL.lua_setfield(L, -2, "GetSides3");
        LuaDLL.lua_pushstdcallcfunction(L, GetSides4);
        LuaDLL.lua_setfield(L, -2, "GetSides4");
        LuaDLL.lua_pushstdcallcfunction(L, GetWorldCorners);
        LuaDLL.lua_setfield(L, -2, "GetWorldCorners");
        LuaDLL.lua_pushstdcallcfunction(L, GetWorldCorners2);
        LuaDLL.lua_setfield(L, -2, "GetWorldCorners2");
        LuaDLL.lua_pushstdcallcfunction(L, GetWorldCorners3);
        LuaDLL.lua_setfield(L, -2, "GetWorldCorners3");
        LuaDLL.lua_pushstdcallcfunction(L, GetWorldCorners4);
        LuaDLL.lua_setfield(L, -2, "GetWorldCorners4");
        LuaDLL.lua_pushstdcallcfunction(L, GetFuncName);
        LuaDLL.lua_setfield(L, -2, "GetFuncName");
        LuaDLL.lua_pushstdcallcfunction(L, ImmediatelyCreateDrawCalls);
        LuaDLL.lua_setfield(L, -2, "ImmediatelyCreateDrawCalls");
        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
        LuaDLL.lua_setfield(L, -2, "unbind");
        // The table is duplicated so that setting the global mtNGUITools, which pops one copy,
        // still leaves the table on the stack for the next steps.
        LuaDLL.lua_pushvalue(L, -1);
        LuaDLL.lua_setglobal(L, "mtNGUITools");
        // Stack trace: a new table P gives [T, P]. Pushing T gives [T, P, T]. Setting the field
        // stores P.__index = T, leaving [T, P]. Setting the global mtpNGUITools consumes P, and
        // the final pop removes T, so the stack is back where it started.
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushvalue(L, -2);
        LuaDLL.lua_setfield(L, -2, "__index");
        LuaDLL.lua_setglobal(L, "mtpNGUITools");
        LuaDLL.lua_pop(L, 1);
    }
    /// <summary>
    /// Must run after Register, because it starts from the global mtNGUITools. It builds a table M
    /// with name "NGUITools" and __gc set to LuaStatic.GameObjectGC, plus an empty table S.
    /// </summary>
    public static void SetMtLink(IntPtr L)
    {
        LuaDLL.lua_getglobal(L, "mtNGUITools");
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushstring(L, "NGUITools");
        LuaDLL.lua_setfield(L, -2, "name");
        LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
        LuaDLL.lua_setfield(L, -2, "__gc");
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_getglobal(L, "createcstable");
        // Each pushvalue(-4) reaches the next table down as the stack grows. From [T, M, S,
        // createcstable], the three calls push T, then M, then S. The pcall then runs
        // createcstable(T, M, S) and asks for no results.
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pcall(L, 3, 0, 0);
        // With the stack back at [T, M, S], S is popped and made the metatable of M. M is then
        // published as the global NGUITools, and the final pop removes T, leaving the stack
        // balanced.
        LuaDLL.lua_setmetatable(L, -2);
        LuaDLL.lua_setglobal(L, "NGUITools");
        LuaDLL.lua_pop(L, 1);
    }
}
}
