/*
 * Binds a UIList component to Lua: each static callback fetches the list from stack slot 1 and
 * raises a Lua error with a traceback when that slot holds no UIList. Otherwise it reads or writes
 * one property or calls one method, returning how many values it pushed. Register collects the
 * callbacks into the method table mtUIList and its proxy mtpUIList. SetMtLink then chains that
 * table under mtpUILayout, so UIList inherits UILayout's entries while its own set_repositionNow
 * and Reposition shadow the parent's; LuaUILayout.Register must already have run.
 */
using System;
using UnityEngine;

namespace LuaInterface
{
    public class LuaUIList
    {
        /// <summary>
        /// Shares the dictionary held by LuaStatic.objs; get_isnil looks objects up in it by
        /// userdata address.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_repositionNow(IntPtr L)
        {
            // The as cast yields null both for a missing object and for one of another type, so
            // either case takes the error path.
            UIList arg0 = Funcs.GetObj(L, 1) as UIList;
            if (arg0 == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Any value other than nil or false, including 0 or an empty string, sets the flag.
			arg0.repositionNow = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_children(IntPtr L)
        {
            UIList arg0 = Funcs.GetObj(L, 1) as UIList;
            if (arg0 == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Builds a 1-based array: with three children the result is {[1]=a, [2]=b, [3]=c}, the
			// layout Lua's # operator and ipairs expect.
			int count = 0;
			LuaDLL.lua_newtable(L);
			foreach (var item in arg0.children)
			{
				// A null child still advances the counter, so later children keep the same
				// position as in the C# collection.
				if (item == null)
					LuaStatic.addGameObject2Lua(L, null, string.Empty);
				else
					LuaStatic.addGameObject2Lua(L, item, "GameObject");
				++count;
				LuaDLL.lua_pushnumber(L, count);
				// The stack is table, value, key; lua_insert moves the key below the value so
				// lua_settable(-3) stores table[key] = value and pops both, leaving the table on
				// top for the next item.
				LuaDLL.lua_insert (L,-2);
				LuaDLL.lua_settable (L,-3);
			}
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_columns(IntPtr L)
        {
            UIList arg0 = Funcs.GetObj(L, 1) as UIList;
            if (arg0 == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L, arg0.columns);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_columns(IntPtr L)
        {
            UIList arg0 = Funcs.GetObj(L, 1) as UIList;
            if (arg0 == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// lua_tointeger gives 0 for a missing or non-numeric argument, so such a call sets 0
			// columns; no range check happens here.
			arg0.columns = (Int32)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_direction(IntPtr L)
        {
            UIList arg0 = Funcs.GetObj(L, 1) as UIList;
            if (arg0 == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The enum travels as its underlying integer, and set_direction takes the same integer
			// back.
			LuaDLL.lua_pushinteger(L, (int)arg0.direction);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_direction(IntPtr L)
        {
            UIList arg0 = Funcs.GetObj(L, 1) as UIList;
            if (arg0 == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// A C# enum cast accepts any integer, so a number with no matching Direction member is
			// stored unchanged.
			arg0.direction = (UIList.Direction)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_template(IntPtr L)
        {
            UIList arg0 = Funcs.GetObj(L, 1) as UIList;
            if (arg0 == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// A null template still goes through addGameObject2Lua, with an empty type name
			// instead of "GameObject".
			if (arg0.template == null)
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			else
				LuaStatic.addGameObject2Lua(L, arg0.template, "GameObject");
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_template(IntPtr L)
        {
            UIList arg0 = Funcs.GetObj(L, 1) as UIList;
            if (arg0 == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// An explicit nil clears the template. Any other value is cast directly to GameObject,
			// which throws InvalidCastException for a wrapped object of another type instead of
			// yielding null.
			if (!LuaDLL.lua_isnil (L, 2))
				arg0.template = (GameObject)Funcs.GetObj(L, 2);
			else
				arg0.template = null;
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_itemCount(IntPtr L)
        {
            UIList arg0 = Funcs.GetObj(L, 1) as UIList;
            if (arg0 == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L, arg0.itemCount);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_itemCount(IntPtr L)
        {
            UIList arg0 = Funcs.GetObj(L, 1) as UIList;
            if (arg0 == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			arg0.itemCount = (Int32)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_renameControl(IntPtr L)
        {
            UIList arg0 = Funcs.GetObj(L, 1) as UIList;
            if (arg0 == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, arg0.renameControl);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_renameControl(IntPtr L)
        {
            UIList arg0 = Funcs.GetObj(L, 1) as UIList;
            if (arg0 == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			arg0.renameControl = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_keepWithinPanel(IntPtr L)
        {
            UIList arg0 = Funcs.GetObj(L, 1) as UIList;
            if (arg0 == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, arg0.keepWithinPanel);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_keepWithinPanel(IntPtr L)
        {
            UIList arg0 = Funcs.GetObj(L, 1) as UIList;
            if (arg0 == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			arg0.keepWithinPanel = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_padding(IntPtr L)
        {
            UIList arg0 = Funcs.GetObj(L, 1) as UIList;
            if (arg0 == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The Vector2 is converted by LuaStatic's helper; set_padding reads it back with the
			// matching ReadVector2FromLua.
			LuaStatic.WriteVector2ToLua(L, arg0.padding);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_padding(IntPtr L)
        {
            UIList arg0 = Funcs.GetObj(L, 1) as UIList;
            if (arg0 == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			Vector2 arg1 = new Vector2();
			arg1 = LuaStatic.ReadVector2FromLua(L, 2);
			arg0.padding = arg1;
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Resize(IntPtr L)
        {
            UIList arg0 = Funcs.GetObj(L, 1) as UIList;
            if (arg0 == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			arg0.Resize();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Reposition(IntPtr L)
        {
            UIList arg0 = Funcs.GetObj(L, 1) as UIList;
            if (arg0 == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			arg0.Reposition();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int DragToMakeVisible(IntPtr L)
        {
            UIList arg0 = Funcs.GetObj(L, 1) as UIList;
            if (arg0 == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			Int32 arg1 = 0;
			// Slot 2 is the integer argument and slot 3 the number. Lua numbers are doubles, so
			// the cast to Single rounds, e.g. 0.1 becomes about 0.100000001.
			arg1 = LuaDLL.lua_tointeger(L, 2);
			Single arg2 = 0f;
			arg2 = (Single)LuaDLL.lua_tonumber(L, 3);
			arg0.DragToMakeVisible(arg1, arg2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr arg0 = LuaDLL.lua_touserdata(L, 1);
            UIList gameobject = null;
            object obj = null;
            // The userdata address is the key; an address absent from objs, or one mapped to null,
            // reports true.
            if (objs.TryGetValue(arg0.ToInt64(), out obj)) {
                gameobject = (UIList)obj;
                // The comparison uses the static type UIList, so any == operator that type
                // inherits decides nullness.
                LuaDLL.lua_pushboolean(L, gameobject == null);
            } else {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        public static void Register(IntPtr L)
        {
            // The method table is built here, copied into the global mtUIList and popped at the
            // end, so the stack stays balanced.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, set_repositionNow);
            LuaDLL.lua_setfield(L,-2, "set_repositionNow");
            LuaDLL.lua_pushstdcallcfunction(L, get_children);
            LuaDLL.lua_setfield(L,-2, "get_children");
            LuaDLL.lua_pushstdcallcfunction(L, get_columns);
            LuaDLL.lua_setfield(L,-2, "get_columns");
            LuaDLL.lua_pushstdcallcfunction(L, set_columns);
            LuaDLL.lua_setfield(L,-2, "set_columns");
            LuaDLL.lua_pushstdcallcfunction(L, get_direction);
            LuaDLL.lua_setfield(L,-2, "get_direction");
            LuaDLL.lua_pushstdcallcfunction(L, set_direction);
            LuaDLL.lua_setfield(L,-2, "set_direction");
            LuaDLL.lua_pushstdcallcfunction(L, get_template);
            LuaDLL.lua_setfield(L,-2, "get_template");
            LuaDLL.lua_pushstdcallcfunction(L, set_template);
            LuaDLL.lua_setfield(L,-2, "set_template");
            LuaDLL.lua_pushstdcallcfunction(L, get_itemCount);
            LuaDLL.lua_setfield(L,-2, "get_itemCount");
            LuaDLL.lua_pushstdcallcfunction(L, set_itemCount);
            LuaDLL.lua_setfield(L,-2, "set_itemCount");
            LuaDLL.lua_pushstdcallcfunction(L, get_renameControl);
            LuaDLL.lua_setfield(L,-2, "get_renameControl");
            LuaDLL.lua_pushstdcallcfunction(L, set_renameControl);
            LuaDLL.lua_setfield(L,-2, "set_renameControl");
            LuaDLL.lua_pushstdcallcfunction(L, get_keepWithinPanel);
            LuaDLL.lua_setfield(L,-2, "get_keepWithinPanel");
            LuaDLL.lua_pushstdcallcfunction(L, set_keepWithinPanel);
            LuaDLL.lua_setfield(L,-2, "set_keepWithinPanel");
            LuaDLL.lua_pushstdcallcfunction(L, get_padding);
            LuaDLL.lua_setfield(L,-2, "get_padding");
            LuaDLL.lua_pushstdcallcfunction(L, set_padding);
            LuaDLL.lua_setfield(L,-2, "set_padding");
            LuaDLL.lua_pushstdcallcfunction(L, Resize);
            LuaDLL.lua_setfield(L,-2, "Resize");
            LuaDLL.lua_pushstdcallcfunction(L, Reposition);
            LuaDLL.lua_setfield(L,-2, "Reposition");
            LuaDLL.lua_pushstdcallcfunction(L, DragToMakeVisible);
            LuaDLL.lua_setfield(L,-2, "DragToMakeVisible");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L,-2, "get_isnil");
			// Exposed to Lua under the name unbind instead of its C# name.
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L,-2, "unbind");
            LuaDLL.lua_pushvalue(L,-1);
            LuaDLL.lua_setglobal(L, "mtUIList");
            // The proxy mtpUIList holds only __index pointing at the method table; making it
            // another table's metatable makes that table fall back to these entries.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L,-2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIList");
			// Pops the remaining method table, which the global mtUIList still references.
			LuaDLL.lua_pop(L, 1);
		}

        public static void SetMtLink(IntPtr L)
        {
            // Needs Register to have run for both UIList and UILayout; if mtpUILayout is still
            // nil, lua_setmetatable clears the metatable instead of linking.
            LuaDLL.lua_getglobal(L, "mtUIList");
            LuaDLL.lua_getglobal(L, "mtpUILayout");
            LuaDLL.lua_setmetatable(L, -2);
            // Starts the table that becomes the global UIList, carrying the type name and the __gc
            // handler GameObjectGC.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIList");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L,-2, "__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// Each pushvalue(-4) reaches one slot further down as the stack grows, so
			// createcstable receives the method table, the named table and the fresh table, in
			// that order.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// On success the call asks for no results, so only the function and its three
			// arguments are consumed, leaving the method table, named table and fresh table.
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// Makes the fresh table the metatable of the named table, popping it.
			LuaDLL.lua_setmetatable(L, -2);
            // Publishes the named table as the global UIList; the trailing pop then discards the
            // method table so the stack ends as it began.
            LuaDLL.lua_setglobal(L, "UIList");
			LuaDLL.lua_pop(L, 1);
        }
    }
}
