/*
 * Binds a UITexture component to Lua through static callbacks. Each callback takes the component
 * from stack slot 1 and raises a Lua error after a traceback when it cannot be resolved; it then
 * reads, writes or invokes one member. Texture, material and shader travel as tagged object
 * references, border and drawingDimensions as Vector4, and uvRect as Rect through LuaStatic's read
 * and write helpers. Register publishes the callbacks as global mtUITexture, with a proxy
 * mtpUITexture whose __index is that table. SetMtLink must follow Register; it chains mtUITexture
 * to mtpUIBasicSprite and creates the global UITexture table.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaUITexture
    {
        /// <summary>
        /// Refers to the same dictionary as LuaStatic.objs; get_isnil reads it directly instead of
        /// resolving the component.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        /// <summary>
        /// This is the guard every callback in this class except get_isnil starts with. An
        /// unresolved or wrong-typed self becomes a traceback plus lua_error, and return 1 is only
        /// reached if lua_error returns.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_mainTexture(System.IntPtr L)
        {
            UITexture o = Funcs.GetObj(L, 1) as UITexture;
            if (null == o)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A null texture is pushed with an empty type name and a live one is tagged "Texture",
            // so one value is always pushed to match return 1.
            if (o.mainTexture == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
    		}
            else
            {
    		    LuaStatic.addGameObject2Lua(L, o.mainTexture, "Texture");
    		}
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_mainTexture(System.IntPtr L)
        {
            UITexture o = Funcs.GetObj(L, 1) as UITexture;
            if (null == o)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // nil clears mainTexture. Anything else is hard-cast to UnityEngine.Texture, so
            // passing another kind of object throws InvalidCastException.
            if (!LuaDLL.lua_isnil(L, 2))
            {
    			o.mainTexture = (UnityEngine.Texture)Funcs.GetObj(L, 2);
            }
            else
            {
                o.mainTexture = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_material(System.IntPtr L)
        {
            UITexture o = Funcs.GetObj(L, 1) as UITexture;
            if (null == o)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Uses the same null/typed split as get_mainTexture, with the reference tagged
            // "Material".
            if (o.material == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
    		}
            else
            {
    		    LuaStatic.addGameObject2Lua(L, o.material, "Material");
    		}
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_material(System.IntPtr L)
        {
            UITexture o = Funcs.GetObj(L, 1) as UITexture;
            if (null == o)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Nil clears the material; any other value must cast to UnityEngine.Material.
            if (!LuaDLL.lua_isnil(L, 2))
            {
    			o.material = (UnityEngine.Material)Funcs.GetObj(L, 2);
            }
            else
            {
                o.material = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_shader(System.IntPtr L)
        {
            UITexture o = Funcs.GetObj(L, 1) as UITexture;
            if (null == o)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Uses the same null/typed split, with the reference tagged "Shader".
            if (o.shader == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
    		}
            else
            {
    		    LuaStatic.addGameObject2Lua(L, o.shader, "Shader");
    		}
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_shader(System.IntPtr L)
        {
            UITexture o = Funcs.GetObj(L, 1) as UITexture;
            if (null == o)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Nil clears the shader; any other value must cast to UnityEngine.Shader.
            if (!LuaDLL.lua_isnil(L, 2))
            {
    			o.shader = (UnityEngine.Shader)Funcs.GetObj(L, 2);
            }
            else
            {
                o.shader = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_premultipliedAlpha(System.IntPtr L)
        {
            UITexture o = Funcs.GetObj(L, 1) as UITexture;
            if (null == o)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // premultipliedAlpha and drawingDimensions have getters only, so Lua can read them
            // through this table but not assign them.
            LuaDLL.lua_pushboolean(L, o.premultipliedAlpha);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_border(System.IntPtr L)
        {
            UITexture o = Funcs.GetObj(L, 1) as UITexture;
            if (null == o)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The Vector4 is written with WriteVector4ToLua, and set_border reads it back with
            // ReadVector4FromLua.
            LuaStatic.WriteVector4ToLua(L, o.border);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_border(System.IntPtr L)
        {
            UITexture o = Funcs.GetObj(L, 1) as UITexture;
            if (null == o)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
    		// The default is overwritten at once. The Vector4 from slot 2 replaces the whole
    		// border in one assignment, so Lua cannot change one component without supplying all
    		// four.
    		UnityEngine.Vector4 arg0 = default(UnityEngine.Vector4);
            arg0 = LuaStatic.ReadVector4FromLua(L, 2);
            o.border = arg0;
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_uvRect(System.IntPtr L)
        {
            UITexture o = Funcs.GetObj(L, 1) as UITexture;
            if (null == o)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The Rect is written as one value; set_uvRect reads it back through ReadRectFromLua.
            LuaStatic.WriteRectToLua(L, o.uvRect);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_uvRect(System.IntPtr L)
        {
            UITexture o = Funcs.GetObj(L, 1) as UITexture;
            if (null == o)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
    		// The default is replaced at once by the Rect read from slot 2, and uvRect is assigned
    		// in a single step.
    		UnityEngine.Rect arg0 = default(UnityEngine.Rect);
            arg0 = LuaStatic.ReadRectFromLua(L, 2);
            o.uvRect = arg0;
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_drawingDimensions(System.IntPtr L)
        {
            UITexture o = Funcs.GetObj(L, 1) as UITexture;
            if (null == o)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Uses the same Vector4 helper as get_border.
            LuaStatic.WriteVector4ToLua(L, o.drawingDimensions);
            return 1;
        }    

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int MakePixelPerfect(System.IntPtr L)
        {
            UITexture o = Funcs.GetObj(L, 1) as UITexture;
            if (null == o)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Takes no arguments beyond self and pushes nothing, hence return 0.
            o.MakePixelPerfect();
            return 0;
        }    

        /// <summary>
        /// Answers whether the userdata in slot 1 still maps to a UITexture without raising the
        /// nullobj error. Its address is the key into objs: a missing key or a null entry pushes
        /// true, and a live UITexture pushes false.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(System.IntPtr L)
        {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UITexture obj = null;
            object outputobj = null;
            if (objs.TryGetValue(ptr.ToInt64(), out outputobj))
            {
                obj = (UITexture)outputobj;
                LuaDLL.lua_pushboolean(L,null == obj);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, true);
            return 1;
        }

        /// <summary>
        /// Fills a new method table M with one field per callback, plus unbind mapped to
        /// LuaStatic.removeGameObjectFrameCache.
        /// </summary>
        public static void Register(System.IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_mainTexture);
            LuaDLL.lua_setfield(L, -2, "get_mainTexture");
            LuaDLL.lua_pushstdcallcfunction(L, set_mainTexture);
            LuaDLL.lua_setfield(L, -2, "set_mainTexture");
            LuaDLL.lua_pushstdcallcfunction(L, get_material);
            LuaDLL.lua_setfield(L, -2, "get_material");
            LuaDLL.lua_pushstdcallcfunction(L, set_material);
            LuaDLL.lua_setfield(L, -2, "set_material");
            LuaDLL.lua_pushstdcallcfunction(L, get_shader);
            LuaDLL.lua_setfield(L, -2, "get_shader");
            LuaDLL.lua_pushstdcallcfunction(L, set_shader);
            LuaDLL.lua_setfield(L, -2, "set_shader");
            LuaDLL.lua_pushstdcallcfunction(L, get_premultipliedAlpha);
            LuaDLL.lua_setfield(L, -2, "get_premultipliedAlpha");
            LuaDLL.lua_pushstdcallcfunction(L, get_border);
            LuaDLL.lua_setfield(L, -2, "get_border");
            LuaDLL.lua_pushstdcallcfunction(L, set_border);
            LuaDLL.lua_setfield(L, -2, "set_border");
            LuaDLL.lua_pushstdcallcfunction(L, get_uvRect);
            LuaDLL.lua_setfield(L, -2, "get_uvRect");
            LuaDLL.lua_pushstdcallcfunction(L, set_uvRect);
            LuaDLL.lua_setfield(L, -2, "set_uvRect");
            LuaDLL.lua_pushstdcallcfunction(L, get_drawingDimensions);
            LuaDLL.lua_setfield(L, -2, "get_drawingDimensions");
            LuaDLL.lua_pushstdcallcfunction(L, MakePixelPerfect);
            LuaDLL.lua_setfield(L, -2, "MakePixelPerfect");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
    		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
    		LuaDLL.lua_setfield(L, -2, "unbind");

            // Duplicates M because setglobal pops its argument; the remaining copy is still needed
            // as the proxy's __index.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUITexture");

            // Proxy table P is created above M on the stack, so M sits at -2 when it is copied.
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            // Pops P into global mtpUITexture, leaving only M on the stack.
            LuaDLL.lua_setglobal(L, "mtpUITexture");

            // Drops M, so the stack ends at its entry height.
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Reads globals mtUITexture and mtpUIBasicSprite, so both must already be set. Keys
        /// missing from mtUITexture then resolve through mtpUIBasicSprite's __index.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
    		LuaDLL.lua_getglobal(L, "mtUITexture");
    		LuaDLL.lua_getglobal(L, "mtpUIBasicSprite");
    		LuaDLL.lua_setmetatable(L, -2);
    		// Table T1 holds the class name and LuaStatic.GameObjectGC as __gc, and becomes the
    		// global UITexture.
    		LuaDLL.lua_newtable(L);
    		LuaDLL.lua_pushstring(L, "UITexture");
    		LuaDLL.lua_setfield(L, -2, "name");
    		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
    		LuaDLL.lua_setfield(L, -2, "__gc");
            // With [mtUITexture, T1, T2, createcstable] on the stack, each pushvalue -4 copies the
            // next table in turn. This makes the call createcstable(mtUITexture, T1, T2), and it
            // keeps no results.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops T2 into T1's metatable; T1 is then popped into the global.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UITexture");

            // Removes mtUITexture, restoring the stack height from entry.
            LuaDLL.lua_pop(L, 1);
        }
    }
}
