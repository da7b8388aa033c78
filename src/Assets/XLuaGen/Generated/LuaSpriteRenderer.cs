/*
 * Binds SpriteRenderer's sprite and color properties to Lua, plus a liveness check. Each accessor
 * expects the renderer as argument 1, raises a Lua error when it does not resolve to a
 * SpriteRenderer, and returns the count of pushed results. Register publishes mtSpriteRenderer and
 * its proxy mtpSpriteRenderer. SetMtLink, run afterwards, chains missing keys to the global
 * mtpRenderer and publishes SpriteRenderer.
 */
using System;
using UnityEngine;
using LuaInterface;
using Object = UnityEngine.Object;

namespace LuaInterface
{
    public class LuaSpriteRenderer
    {
        /// <summary>
        /// Same dictionary reference that LuaStatic.objs gave at initialization; get_isnil keys it
        /// by userdata address.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;
		
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_sprite(IntPtr L)
        {
            
            SpriteRenderer obj = Funcs.GetObj(L, 1) as SpriteRenderer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            

			// UnityEngine.Object equality treats a destroyed Sprite as null, so such a sprite also
			// takes the empty-name path.
			if(obj.sprite == null)
			{
				LuaStatic.addGameObject2Lua(L, null,string.Empty);
			}
			else
            {
                LuaStatic.addGameObject2Lua(L, obj.sprite, "Sprite");
			}
			


            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_sprite(IntPtr L)
        {
            SpriteRenderer obj = Funcs.GetObj(L, 1) as SpriteRenderer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }



			// nil clears the sprite; any other value is hard-cast, so a non-Sprite object throws
			// InvalidCastException.
			if(!LuaDLL.lua_isnil(L,2))
			{
				obj.sprite = (Sprite)Funcs.GetObj(L,2);
			}
			else
			{
				obj.sprite = null;
			}


            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_color(IntPtr L)
        {
            
            SpriteRenderer obj = Funcs.GetObj(L, 1) as SpriteRenderer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

 		        
			// obj.color returns a struct copy that is boxed for addGameObject2Lua; the renderer
			// itself only changes through set_color.
			LuaStatic.addGameObject2Lua(L, obj.color, "Color");
			


            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_color(IntPtr L)
        {
            SpriteRenderer obj = Funcs.GetObj(L, 1) as SpriteRenderer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }


			// nil resets to default(Color), all four channels 0, which is fully transparent black;
			// otherwise the unboxing cast needs exactly a boxed Color.
			if(!LuaDLL.lua_isnil(L,2))
			{
				obj.color = (Color)Funcs.GetObj(L,2);
			}
			else
			{
				obj.color = default(Color);
			}


            return 0;
        }

        /// <summary>
        /// Unknown userdata addresses count as nil. A known one counts as nil when the stored
        /// renderer compares equal to null, which for Unity objects includes ones already
        /// destroyed.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr iPtr = LuaDLL.lua_touserdata(L, 1);
            SpriteRenderer o = null;
            object obj = null;
            if (objs.TryGetValue(iPtr.ToInt64(), out obj))
            {
                o = (SpriteRenderer)obj;
                LuaDLL.lua_pushboolean(L, o == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }

            return 1;
        }

        /// <summary>
        /// Builds the method table and stores it as mtSpriteRenderer, then stores a proxy whose
        /// __index points at it as mtpSpriteRenderer. The final pop removes the method table,
        /// leaving the stack as it was found.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_sprite);
            LuaDLL.lua_setfield(L, -2, "get_sprite");

            LuaDLL.lua_pushstdcallcfunction(L, set_sprite);
            LuaDLL.lua_setfield(L, -2, "set_sprite");

            LuaDLL.lua_pushstdcallcfunction(L, get_color);
            LuaDLL.lua_setfield(L, -2, "get_color");

            LuaDLL.lua_pushstdcallcfunction(L, set_color);
            LuaDLL.lua_setfield(L, -2, "set_color");

			
			LuaDLL.lua_pushstdcallcfunction(L,get_isnil);
			LuaDLL.lua_setfield(L,-2,"get_isnil");
			
			LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L,-2,"unbind");
			
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtSpriteRenderer");
			
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpSpriteRenderer");
			


            LuaDLL.lua_pop(L, 1);
        }
	

        /// <summary>
        /// Links to mtpRenderer rather than a MonoBehaviour proxy, so the Renderer binding must be
        /// registered first. It then builds the class table with name and __gc, passes the method
        /// table, class table and a fresh metatable to createcstable, and publishes the class table
        /// as SpriteRenderer.
        /// </summary>
        public static void SetMtLink(IntPtr L)
		{
            LuaDLL.lua_getglobal(L, "mtSpriteRenderer");
            LuaDLL.lua_getglobal(L, "mtpRenderer");

            LuaDLL.lua_setmetatable(L, -2);

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "SpriteRenderer");
            LuaDLL.lua_setfield(L, -2, "name");

            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);

            LuaDLL.lua_pcall(L, 3, 0, 0);


            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "SpriteRenderer");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
