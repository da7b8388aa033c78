/*
 * Makes UI2DSprite usable from Lua with the same callback scheme. Each instance callback resolves
 * slot 1 with Funcs.GetObj and raises a Lua error when the target is nil, destroyed or of another
 * type; otherwise it reads or writes one member or calls MakePixelPerfect. Object members go back
 * through LuaStatic.addGameObject2Lua with a fixed type name, and Vector4 members go through
 * LuaStatic's Vector4 reader and writer. Register publishes the callbacks as mtUI2DSprite with a
 * proxy mtpUI2DSprite. SetMtLink needs mtpUIBasicSprite to exist already; it chains missing keys
 * to that table and publishes the global UI2DSprite.
 */
using System;
using System.Collections.Generic;
namespace LuaInterface
{
    /// <summary>
    /// mainTexture, premultipliedAlpha and drawingDimensions have getters only, so Register exposes
    /// no setters for them.
    /// </summary>
    public class LuaUI2DSprite
    {
        public LuaUI2DSprite()
        {
        }
        /// <summary>
        /// Shares its dictionary instance with LuaStatic.objs, keyed by userdata address.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        /// <summary>
        /// Pushes the sprite under the type name Sprite. When it is unset or destroyed, a null
        /// handle with an empty name is pushed instead.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_sprite2D(IntPtr L)
        {
            UI2DSprite va_UI2DSpriteobj = Funcs.GetObj(L, (1)) as UI2DSprite;
            // Comparing through UnityEngine.Object treats a destroyed component as null, and a
            // value of another type is already null after the as cast. lua_error does not return,
            // so the return is never reached.
            if (((UnityEngine.Object)va_UI2DSpriteobj) == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            if (((UnityEngine.Object)va_UI2DSpriteobj.sprite2D) == null) { LuaStatic.addGameObject2Lua(L, null, string.Empty); }
            else { LuaStatic.addGameObject2Lua(L, va_UI2DSpriteobj.sprite2D, "Sprite"); }
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_sprite2D(IntPtr L)
        {
            UI2DSprite va_UI2DSpriteobj = Funcs.GetObj(L, (1)) as UI2DSprite;
            if (((UnityEngine.Object)va_UI2DSpriteobj) == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // nil clears the sprite. Any other value is cast directly, so a non-Sprite argument
            // throws InvalidCastException instead of raising a Lua error.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                va_UI2DSpriteobj.sprite2D = (UnityEngine.Sprite)Funcs.GetObj(L, 2);
            }
            else { va_UI2DSpriteobj.sprite2D = null; }
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_material(IntPtr L)
        {
            UI2DSprite va_UI2DSpriteobj = Funcs.GetObj(L, (1)) as UI2DSprite;
            if (((UnityEngine.Object)va_UI2DSpriteobj) == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            if (((UnityEngine.Object)va_UI2DSpriteobj.material) == null) { LuaStatic.addGameObject2Lua(L, null, string.Empty); }
            else { LuaStatic.addGameObject2Lua(L, va_UI2DSpriteobj.material, "Material"); }
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_material(IntPtr L)
        {
            UI2DSprite va_UI2DSpriteobj = Funcs.GetObj(L, (1)) as UI2DSprite;
            if (((UnityEngine.Object)va_UI2DSpriteobj) == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // Same nil-clears rule as sprite2D; a value other than a Material makes the direct
                // cast throw.
                va_UI2DSpriteobj.material = (UnityEngine.Material)Funcs.GetObj(L, 2);
            }
            else { va_UI2DSpriteobj.material = null; }
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_shader(IntPtr L)
        {
            UI2DSprite va_UI2DSpriteobj = Funcs.GetObj(L, (1)) as UI2DSprite;
            if (((UnityEngine.Object)va_UI2DSpriteobj) == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            if (((UnityEngine.Object)va_UI2DSpriteobj.shader) == null) { LuaStatic.addGameObject2Lua(L, null, string.Empty); }
            else { LuaStatic.addGameObject2Lua(L, va_UI2DSpriteobj.shader, "Shader"); }
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_shader(IntPtr L)
        {
            UI2DSprite va_UI2DSpriteobj = Funcs.GetObj(L, (1)) as UI2DSprite;
            if (((UnityEngine.Object)va_UI2DSpriteobj) == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // Same rule for the shader: nil clears it, and a non-Shader value makes the cast
                // throw.
                va_UI2DSpriteobj.shader = (UnityEngine.Shader)Funcs.GetObj(L, 2);
            }
            else { va_UI2DSpriteobj.shader = null; }
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_mainTexture(IntPtr L)
        {
            UI2DSprite va_UI2DSpriteobj = Funcs.GetObj(L, (1)) as UI2DSprite;
            if (((UnityEngine.Object)va_UI2DSpriteobj) == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // Read-only from Lua. The result is named Texture whatever its concrete class.
            if (((UnityEngine.Object)va_UI2DSpriteobj.mainTexture) == null) { LuaStatic.addGameObject2Lua(L, null, string.Empty); }
            else { LuaStatic.addGameObject2Lua(L, va_UI2DSpriteobj.mainTexture, "Texture"); }
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_premultipliedAlpha(IntPtr L)
        {
            UI2DSprite va_UI2DSpriteobj = Funcs.GetObj(L, (1)) as UI2DSprite;
            if (((UnityEngine.Object)va_UI2DSpriteobj) == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // Read-only, pushed as a Lua boolean.
            LuaDLL.lua_pushboolean(L, va_UI2DSpriteobj.premultipliedAlpha);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_drawingDimensions(IntPtr L)
        {
            UI2DSprite va_UI2DSpriteobj = Funcs.GetObj(L, (1)) as UI2DSprite;
            if (((UnityEngine.Object)va_UI2DSpriteobj) == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // Read-only. LuaStatic.WriteVector4ToLua decides how the four components appear in
            // Lua, and the method counts that as one result.
            LuaStatic.WriteVector4ToLua(L, va_UI2DSpriteobj.drawingDimensions);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_border(IntPtr L)
        {
            UI2DSprite va_UI2DSpriteobj = Funcs.GetObj(L, (1)) as UI2DSprite;
            if (((UnityEngine.Object)va_UI2DSpriteobj) == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            LuaStatic.WriteVector4ToLua(L, va_UI2DSpriteobj.border);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_border(IntPtr L)
        {
            UI2DSprite va_UI2DSpriteobj = Funcs.GetObj(L, (1)) as UI2DSprite;
            if (((UnityEngine.Object)va_UI2DSpriteobj) == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }

            UnityEngine.Vector4 arg0 = new UnityEngine.Vector4();
            // Replaces the default Vector4 built on the line above with the value read from slot
            // 2.
            arg0 = (UnityEngine.Vector4)LuaStatic.ReadVector4FromLua(L, 2);

            // The border is assigned as a whole, so all four components change together.
            va_UI2DSpriteobj.border = arg0;
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int MakePixelPerfect(IntPtr L)
        {
            UI2DSprite va_UI2DSpriteobj = Funcs.GetObj(L, (1)) as UI2DSprite;
            if (((UnityEngine.Object)va_UI2DSpriteobj) == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // Pushes nothing, so the method returns 0 results.
            va_UI2DSpriteobj.MakePixelPerfect();
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr selfp = LuaDLL.lua_touserdata(L, 1);
            UI2DSprite self = null;
            object obj = null;
            // The userdata address in slot 1 is the key. A missing entry or a destroyed sprite
            // both report true, and an entry of another type makes the cast below throw.
            if (objs.TryGetValue(selfp.ToInt64(), out obj))
            {
                self = (UI2DSprite)obj;
                LuaDLL.lua_pushboolean(L, (UnityEngine.Object)self == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }
        /// <summary>
        /// Stack depth is unchanged on exit. The method table stays below each pushed function, so
        /// setfield targets index -2, and the final pop removes it.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_sprite2D);
            LuaDLL.lua_setfield(L, -2, "get_sprite2D");
            LuaDLL.lua_pushstdcallcfunction(L, set_sprite2D);
            LuaDLL.lua_setfield(L, -2, "set_sprite2D");
            LuaDLL.lua_pushstdcallcfunction(L, get_material);
            LuaDLL.lua_setfield(L, -2, "get_material");
            LuaDLL.lua_pushstdcallcfunction(L, set_material);
            LuaDLL.lua_setfield(L, -2, "set_material");
            LuaDLL.lua_pushstdcallcfunction(L, get_shader);
            LuaDLL.lua_setfield(L, -2, "get_shader");
            LuaDLL.lua_pushstdcallcfunction(L, set_shader);
            LuaDLL.lua_setfield(L, -2, "set_shader");
            LuaDLL.lua_pushstdcallcfunction(L, get_mainTexture);
            LuaDLL.lua_setfield(L, -2, "get_mainTexture");
            LuaDLL.lua_pushstdcallcfunction(L, get_premultipliedAlpha);
            LuaDLL.lua_setfield(L, -2, "get_premultipliedAlpha");
            LuaDLL.lua_pushstdcallcfunction(L, get_drawingDimensions);
            LuaDLL.lua_setfield(L, -2, "get_drawingDimensions");
            LuaDLL.lua_pushstdcallcfunction(L, get_border);
            LuaDLL.lua_setfield(L, -2, "get_border");
            LuaDLL.lua_pushstdcallcfunction(L, set_border);
            LuaDLL.lua_setfield(L, -2, "set_border");
            LuaDLL.lua_pushstdcallcfunction(L, MakePixelPerfect);
            LuaDLL.lua_setfield(L, -2, "MakePixelPerfect");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUI2DSprite");
            // mtpUI2DSprite is a proxy whose __index is the method table, for use by child
            // classes' SetMtLink.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUI2DSprite");
            LuaDLL.lua_pop(L, 1);
        }
        /// <summary>
        /// Must run after UIBasicSprite's Register, since it reads mtpUIBasicSprite.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUI2DSprite");
            LuaDLL.lua_getglobal(L, "mtpUIBasicSprite");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UI2DSprite");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // The three pushvalue -4 calls copy the method table, the named table and the empty
            // table in turn, as the arguments to createcstable.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The empty table becomes the metatable of the named table, which is published as the
            // global UI2DSprite. The pop then removes mtUI2DSprite.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UI2DSprite");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
