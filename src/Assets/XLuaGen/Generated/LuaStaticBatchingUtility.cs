/*
 * Exposes the two StaticBatchingUtility.Combine overloads to Lua as static functions. Combine
 * takes a root GameObject; CombineEx turns a Lua array of GameObjects into a C# array and passes
 * it with an optional root. There are no instance accessors, so Register and SetMtLink build the
 * usual global tables but link no base metatable.
 */
using System;
using UnityEngine;
using LuaInterface;
using Object = UnityEngine.Object;

namespace LuaInterface
{
    public class LuaStaticBatchingUtility
    {
        public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;
		
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Combine(IntPtr L)
        {
			
			GameObject staticBatchRoot = null;
            // A nil root is passed on as null.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                staticBatchRoot = (GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                staticBatchRoot = null;
            }

			
            StaticBatchingUtility.Combine(staticBatchRoot);
			
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int CombineEx(IntPtr L)
        {
			
            GameObject[] gos = null;
             

			var goList = new System.Collections.Generic.List<GameObject>();
            // lua_objlen gives the table's length border, so {a, b, c} yields 3 and the loop reads
            // keys 1 to 3.
            int count1 = LuaDLL.lua_objlen(L, 1); 
            for(int i= 0;i < count1;i++)
            {
                GameObject item;
                
                // Pushes i + 1 because Lua arrays start at 1; lua_gettable then replaces that key
                // with the element, and the absolute index 1 still names the table despite the
                // push.
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, 1);

                if (!LuaDLL.lua_isnil(L, -1))
                {
                    item = (GameObject)Funcs.GetObj(L, -1);
                }
                else
                {
                    // Holes stay as null entries, keeping every element at its original position.
                    item = null;
                }

        	 	// Popping each element keeps the stack at its entry height across iterations.
        	 	LuaDLL.lua_pop(L, 1);

                goList.Add(item);
             }
            
            gos = goList.ToArray();
			
			GameObject staticBatchRoot = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                staticBatchRoot = (GameObject)Funcs.GetObj(L, 2);
            }
            else
            {
                staticBatchRoot = null;
            }

			
            StaticBatchingUtility.Combine(gos, staticBatchRoot);
			
            return 0;
        }

        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L,Combine);
			LuaDLL.lua_setfield(L,-2,"Combine");

            LuaDLL.lua_pushstdcallcfunction(L,CombineEx);
			LuaDLL.lua_setfield(L,-2,"CombineEx");

			LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L,-2,"unbind");
			
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtStaticBatchingUtility");
			
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpStaticBatchingUtility");
			

            LuaDLL.lua_pop(L, 1);
        }
	

        /// <summary>
        /// Unlike the instance bindings, no parent proxy is set as the method table's metatable.
        /// </summary>
        public static void SetMtLink(IntPtr L)
		{
            LuaDLL.lua_getglobal(L, "mtStaticBatchingUtility");

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "StaticBatchingUtility");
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
            LuaDLL.lua_setglobal(L, "StaticBatchingUtility");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
