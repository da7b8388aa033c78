/*
 * Exposes four Unity component types to a Lua state as stdcall C callbacks. For each class,
 * Register builds a table of getters, setters and methods and stores it as the global mt<Type>. It
 * also stores a global mtp<Type> table whose __index points back at mt<Type>. SetMtLink, which
 * must run after the parent's Register, makes mt<Type> fall through to the parent's mtp table. It
 * then builds the global <Type> table with a name and a __gc hook and passes it to the Lua
 * function createcstable. Every callback reads its target from stack slot 1 and returns how many
 * values it pushed. All classes look up objects through LuaStatic.objs.
 */
using System;
using UnityEngine;

namespace LuaInterface
{
/// <summary>
/// Lua bindings for UnityEngine.MeshFilter: mesh and sharedMesh as getter/setter pairs, plus the
/// isnil and unbind helpers.
/// </summary>
public class LuaMeshFilter
{
    public LuaMeshFilter()
    {
    }

    /*构建一个从gameobject id映射到lua对象的表, 在返回时用于从lua栈查找lua对象*/
    public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;

    /// <summary>
    /// Called from Lua as get_mesh(self). The wrapped mesh is pushed with the type tag "Mesh", and
    /// a missing mesh is pushed as null with an empty tag; the return value 1 tells Lua one result
    /// is on the stack.
    /// </summary>
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_mesh(IntPtr L)
    {
        // The "as" cast gives null both when GetObj finds nothing and when slot 1 holds some other
        // type, so both cases take the error branch.
        UnityEngine.MeshFilter obj = Funcs.GetObj(L, 1)  as UnityEngine.MeshFilter;
        if (obj == null)
        {
            // The traceback is recorded before lua_error raises, so the Lua side sees where the
            // bad call came from; the return below is only reached if lua_error returns.
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Unity's overloaded == also treats a destroyed mesh as null, so a destroyed mesh reaches
        // Lua as null rather than as a dead wrapper.
        if (obj.mesh == null)
        {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }
        else
        {
            // In Unity, reading mesh gives this filter its own mesh instance, copying the shared
            // mesh if needed; use get_sharedMesh to avoid that copy.
            LuaStatic.addGameObject2Lua(L, obj.mesh, "Mesh");
        }
        return 1;
    }

    /// <summary>
    /// Called from Lua as set_mesh(self, value); it pushes nothing and returns 0.
    /// </summary>
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_mesh(IntPtr L)
    {
        UnityEngine.MeshFilter obj = Funcs.GetObj(L, 1)  as UnityEngine.MeshFilter;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // An explicit nil clears the mesh; any other value is resolved through GetObj.
        if (!LuaDLL.lua_isnil(L, 2))
        {
            // This is a direct cast, so null passes through, but an object of another type throws
            // InvalidCastException instead of raising a Lua error.
            obj.mesh = (UnityEngine.Mesh)Funcs.GetObj(L, 2);
        }
        else
        {
            obj.mesh = null;
        }
        return 0;
    }

    /// <summary>
    /// Same contract as get_mesh, but it pushes the asset shared by every filter that uses it, so
    /// no per-object copy is made.
    /// </summary>
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_sharedMesh(IntPtr L)
    {
        UnityEngine.MeshFilter obj = Funcs.GetObj(L, 1)  as UnityEngine.MeshFilter;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (obj.sharedMesh == null)
        {
            LuaStatic.addGameObject2Lua(L, null, string.Empty);
        }
        else
        {
            LuaStatic.addGameObject2Lua(L, obj.sharedMesh, "Mesh");
        }
        return 1;
    }

    /// <summary>
    /// Same contract as set_mesh. Assigning here changes which shared asset the filter points at,
    /// not the contents of that mesh.
    /// </summary>
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_sharedMesh(IntPtr L)
    {
        UnityEngine.MeshFilter obj = Funcs.GetObj(L, 1)  as UnityEngine.MeshFilter;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        if (!LuaDLL.lua_isnil(L, 2))
        {
            // As in set_mesh, a non-Mesh object in slot 2 throws rather than raising a Lua error.
            obj.sharedMesh = (UnityEngine.Mesh)Funcs.GetObj(L, 2);
        }
        else
        {
            obj.sharedMesh = null;
        }
        return 0;
    }

    /// <summary>
    /// Answers whether the Lua handle in slot 1 still refers to a live MeshFilter. It pushes true
    /// when the id is unknown or the component has been destroyed, and false otherwise. It works on
    /// missing objects because it never goes through GetObj.
    /// </summary>
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_isnil(IntPtr L)
    {
        // The userdata's address serves as the object id in objs. For a non-userdata argument,
        // lua_touserdata gives a zero pointer, which is looked up as id 0.
        long id = LuaDLL.lua_touserdata(L, 1).ToInt64();
        UnityEngine.MeshFilter obj = null;
        object luaObject = null;
        if (objs.TryGetValue(id, out luaObject))
        {
            // objs is shared by every bound class, so an entry holding a different type makes this
            // explicit cast throw.
            obj = (UnityEngine.MeshFilter)luaObject;
            // Unity's == reports a destroyed component as null, so a handle whose object was
            // destroyed also yields true.
            LuaDLL.lua_pushboolean(L, obj == null);
        }
        else
        {
            // An id missing from objs is treated as nil.
            LuaDLL.lua_pushboolean(L, true);
        }
        return 1;
    }

    /*定义导出函数, 创建一个lua table（作为一个独立的名字空间）*/
    public static void Register(IntPtr L)
    {
        /* 创建lua table, 最后压入lua栈 */
        LuaDLL.lua_newtable(L);

        /*为类中每一个需要导出的函数(或变量域), 绑定一个CFunction委托到到一个lua字符串key, 添加到之前创建的lua table,
         最后导出到lua的名字空间中 */
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_mesh));
        // setfield at -2 stores the function into the table and pops it. This leaves only the
        // table on the stack, so every following pair can use index -2 again.
        LuaDLL.lua_setfield(L, -2, "get_mesh");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_mesh));
        LuaDLL.lua_setfield(L, -2, "set_mesh");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_sharedMesh));
        LuaDLL.lua_setfield(L, -2, "get_sharedMesh");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_sharedMesh));
        LuaDLL.lua_setfield(L, -2, "set_sharedMesh");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
        LuaDLL.lua_setfield(L, -2, "get_isnil");

        // unbind maps to the shared LuaStatic.removeGameObjectFrameCache rather than to a method
        // of this class.
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
        LuaDLL.lua_setfield(L, -2, "unbind");

        // The table is duplicated because setglobal pops its argument; the copy becomes
        // mtMeshFilter and the original stays on the stack for the mtp table below.
        LuaDLL.lua_pushvalue(L, -1);
        LuaDLL.lua_setglobal(L, "mtMeshFilter");
        /*创建一个新表(mtp用于构造继承树), 保存类的虚方法表及父类关系，最后设置到上面创建的metatable的__index域*/
        LuaDLL.lua_newtable(L);
        // Stack trace: [t] after setglobal, then [t, p] after newtable, then [t, p, t] here.
        // setfield sets p.__index = t, leaving [t, p]. setglobal then stores p as mtpMeshFilter,
        // leaving [t].
        LuaDLL.lua_pushvalue(L, -2);
        LuaDLL.lua_setfield(L, -2, "__index");
        LuaDLL.lua_setglobal(L, "mtpMeshFilter");
        // Pops t, so Register leaves the stack at the height it found it.
        LuaDLL.lua_pop(L, 1);
    }

    /*为userdata建立关键字到metatable的关联*/
    public static void SetMtLink(IntPtr L)
    {
        // Requires Register to have run, since it reads the global it stored.
        LuaDLL.lua_getglobal(L, "mtMeshFilter");
        LuaDLL.lua_getglobal(L, "mtpComponent");
        // Sets mtpComponent as the metatable of mtMeshFilter, so keys missing here are found
        // through mtpComponent.__index. If Component's Register has not run, getglobal pushed nil,
        // and mtMeshFilter is left with no metatable.
        LuaDLL.lua_setmetatable(L, -2);
        LuaDLL.lua_newtable(L);
        // The new table m gets name = "MeshFilter" and a __gc handler bound to
        // LuaStatic.GameObjectGC; the stack is now [mt, m].
        LuaDLL.lua_pushstring(L, "MeshFilter");
        LuaDLL.lua_setfield(L, -2, "name");
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
        LuaDLL.lua_setfield(L, -2, "__gc");
        LuaDLL.lua_newtable(L);
        // Stack after this call: [mt, m, c, createcstable].
        LuaDLL.lua_getglobal(L, "createcstable");
        // Each pushvalue(-4) reaches one slot further down because the previous push grew the
        // stack. The first copies mt, the second m, the third c, giving createcstable(mt, m, c).
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        // Three arguments, no results and no error handler; on success the stack is back to [mt,
        // m, c].
        LuaDLL.lua_pcall(L, 3, 0, 0);
        // Makes c, as createcstable left it, the metatable of m, leaving [mt, m].
        LuaDLL.lua_setmetatable(L, -2);
        // Publishes m as the global MeshFilter; the final pop removes mt so the stack ends where
        // it started.
        LuaDLL.lua_setglobal(L, "MeshFilter");
        LuaDLL.lua_pop(L, 1);
    } 
}
/// <summary>
/// Lua bindings for UnityEngine.MeshRenderer. They add only isnil and unbind, so every other member
/// must come through the parent chain set in SetMtLink.
/// </summary>
public class LuaMeshRenderer
{
    public LuaMeshRenderer()
    {
    }

    /*构建一个从gameobject id映射到lua对象的表, 在返回时用于从lua栈查找lua对象*/
    public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;

    /// <summary>
    /// Same lookup as LuaMeshFilter.get_isnil, casting to MeshRenderer. It pushes true for unknown
    /// ids and destroyed renderers, and throws if the stored entry is another type.
    /// </summary>
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_isnil(IntPtr L)
    {
        long id = LuaDLL.lua_touserdata(L, 1).ToInt64();
        UnityEngine.MeshRenderer obj = null;
        object luaObject = null;
        if (objs.TryGetValue(id, out luaObject))
        {
            obj = (UnityEngine.MeshRenderer)luaObject;
            LuaDLL.lua_pushboolean(L, obj == null);
        }
        else
        {
            LuaDLL.lua_pushboolean(L, true);
        }
        return 1;
    }

    /*定义导出函数, 创建一个lua table（作为一个独立的名字空间）*/
    public static void Register(IntPtr L)
    {
        /* 创建lua table, 最后压入lua栈 */
        LuaDLL.lua_newtable(L);

        /*为类中每一个需要导出的函数(或变量域), 绑定一个CFunction委托到到一个lua字符串key, 添加到之前创建的lua table,
         最后导出到lua的名字空间中 */
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
        // Stores the function under "get_isnil" and pops it, leaving the table at the top.
        LuaDLL.lua_setfield(L, -2, "get_isnil");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
        LuaDLL.lua_setfield(L, -2, "unbind");

        // Same stack sequence as LuaMeshFilter.Register: the copy becomes mtMeshRenderer and
        // mtpMeshRenderer.__index points at it. Net stack change is zero.
        LuaDLL.lua_pushvalue(L, -1);
        LuaDLL.lua_setglobal(L, "mtMeshRenderer");
        /*创建一个新表(mtp用于构造继承树), 保存类的虚方法表及父类关系，最后设置到上面创建的metatable的__index域*/
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushvalue(L, -2);
        LuaDLL.lua_setfield(L, -2, "__index");
        LuaDLL.lua_setglobal(L, "mtpMeshRenderer");
        LuaDLL.lua_pop(L, 1);
    }

    /*为userdata建立关键字到metatable的关联*/
    public static void SetMtLink(IntPtr L)
    {
        LuaDLL.lua_getglobal(L, "mtMeshRenderer");
        // The parent is mtpRenderer, so Renderer's Register must run before this; otherwise the
        // inherited members are missing.
        LuaDLL.lua_getglobal(L, "mtpRenderer");
        LuaDLL.lua_setmetatable(L, -2);
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushstring(L, "MeshRenderer");
        LuaDLL.lua_setfield(L, -2, "name");
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
        LuaDLL.lua_setfield(L, -2, "__gc");
        LuaDLL.lua_newtable(L);
        // createcstable receives (mtMeshRenderer, the name/__gc table, a fresh table) through the
        // same three pushvalue(-4) calls.
        LuaDLL.lua_getglobal(L, "createcstable");
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pcall(L, 3, 0, 0);
        LuaDLL.lua_setmetatable(L, -2);
        // Publishes the name/__gc table as the global MeshRenderer; the pop after it removes
        // mtMeshRenderer.
        LuaDLL.lua_setglobal(L, "MeshRenderer");
        LuaDLL.lua_pop(L, 1);
    } 
}
/// <summary>
/// Lua bindings for MMT.MobileMovieTexture: path, playback and pause properties, plus Play and
/// Stop. The parent is MonoBehaviour, registered further down.
/// </summary>
public class LuaMobileMovieTexture
{
    public LuaMobileMovieTexture()
    {
    }

    /*构建一个从gameobject id映射到lua对象的表, 在返回时用于从lua栈查找lua对象*/
    public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;

    /// <summary>
    /// Pushes the Path string as one result.
    /// </summary>
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_Path(IntPtr L)
    {
        MMT.MobileMovieTexture obj = Funcs.GetObj(L, 1)  as MMT.MobileMovieTexture;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        LuaDLL.lua_pushstring(L, obj.Path);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_Path(IntPtr L)
    {
        MMT.MobileMovieTexture obj = Funcs.GetObj(L, 1)  as MMT.MobileMovieTexture;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // lua_tostring reads slot 2 as the new path.
        obj.Path = LuaDLL.lua_tostring(L, 2);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_PlayAutomatically(IntPtr L)
    {
        MMT.MobileMovieTexture obj = Funcs.GetObj(L, 1)  as MMT.MobileMovieTexture;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Only setter is exposed for PlayAutomatically. lua_toboolean treats only nil and false as
        // false, so 0 or "" from Lua enables it.
        obj.PlayAutomatically = LuaDLL.lua_toboolean(L, 2);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_LoopCount(IntPtr L)
    {
        MMT.MobileMovieTexture obj = Funcs.GetObj(L, 1)  as MMT.MobileMovieTexture;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Pushes LoopCount as a Lua integer.
        LuaDLL.lua_pushinteger(L, obj.LoopCount);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_LoopCount(IntPtr L)
    {
        MMT.MobileMovieTexture obj = Funcs.GetObj(L, 1)  as MMT.MobileMovieTexture;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Narrowed to int before assignment.
        obj.LoopCount = (int)LuaDLL.lua_tointeger(L, 2);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_PlaySpeed(IntPtr L)
    {
        MMT.MobileMovieTexture obj = Funcs.GetObj(L, 1)  as MMT.MobileMovieTexture;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // The float speed is widened to a Lua number, so values like 0.1 come back with float
        // rounding.
        LuaDLL.lua_pushnumber(L, obj.PlaySpeed);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_PlaySpeed(IntPtr L)
    {
        MMT.MobileMovieTexture obj = Funcs.GetObj(L, 1)  as MMT.MobileMovieTexture;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // A Lua number is a double; casting to float drops precision, for example 1.1 becomes
        // about 1.10000002.
        obj.PlaySpeed = (float)LuaDLL.lua_tonumber(L, 2);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_AspectRatio(IntPtr L)
    {
        MMT.MobileMovieTexture obj = Funcs.GetObj(L, 1)  as MMT.MobileMovieTexture;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // AspectRatio has only a getter registered, so Lua can read but not assign it.
        LuaDLL.lua_pushnumber(L, obj.AspectRatio);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_IsPlaying(IntPtr L)
    {
        MMT.MobileMovieTexture obj = Funcs.GetObj(L, 1)  as MMT.MobileMovieTexture;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // IsPlaying is read-only to Lua; playback is changed through Play, Stop and set_Pause.
        LuaDLL.lua_pushboolean(L, obj.IsPlaying);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_Pause(IntPtr L)
    {
        MMT.MobileMovieTexture obj = Funcs.GetObj(L, 1)  as MMT.MobileMovieTexture;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Pushes the current Pause flag.
        LuaDLL.lua_pushboolean(L, obj.Pause);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_Pause(IntPtr L)
    {
        MMT.MobileMovieTexture obj = Funcs.GetObj(L, 1)  as MMT.MobileMovieTexture;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Same truthiness as the other boolean setters: any value except nil or false pauses.
        obj.Pause = LuaDLL.lua_toboolean(L, 2);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_AbsolutePath(IntPtr L)
    {
        MMT.MobileMovieTexture obj = Funcs.GetObj(L, 1)  as MMT.MobileMovieTexture;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // AbsolutePath is a boolean flag here and is pushed with lua_pushboolean, not as a string.
        LuaDLL.lua_pushboolean(L, obj.AbsolutePath);
        return 1;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int set_AbsolutePath(IntPtr L)
    {
        MMT.MobileMovieTexture obj = Funcs.GetObj(L, 1)  as MMT.MobileMovieTexture;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Uses the same truthiness rules as set_Pause.
        obj.AbsolutePath = LuaDLL.lua_toboolean(L, 2);
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int Play(IntPtr L)
    {
        MMT.MobileMovieTexture obj = Funcs.GetObj(L, 1)  as MMT.MobileMovieTexture;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        // Play and Stop take only self and return 0, pushing no results.
        obj.Play();
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int Stop(IntPtr L)
    {
        MMT.MobileMovieTexture obj = Funcs.GetObj(L, 1)  as MMT.MobileMovieTexture;
        if (obj == null)
        {
            LuaStatic.traceback(L, "nullobj call");
            LuaDLL.lua_error(L);
            return 1;
        }
        obj.Stop();
        return 0;
    }

    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_isnil(IntPtr L)
    {
        // Same id lookup as the other get_isnil callbacks, casting to MobileMovieTexture.
        long id = LuaDLL.lua_touserdata(L, 1).ToInt64();
        MMT.MobileMovieTexture obj = null;
        object luaObject = null;
        if (objs.TryGetValue(id, out luaObject))
        {
            // Throws if the shared objs entry for this id holds another type.
            obj = (MMT.MobileMovieTexture)luaObject;
            LuaDLL.lua_pushboolean(L, obj == null);
        }
        else
        {
            LuaDLL.lua_pushboolean(L, true);
        }
        return 1;
    }

    /*定义导出函数, 创建一个lua table（作为一个独立的名字空间）*/
    public static void Register(IntPtr L)
    {
        /* 创建lua table, 最后压入lua栈 */
        LuaDLL.lua_newtable(L);

        /*为类中每一个需要导出的函数(或变量域), 绑定一个CFunction委托到到一个lua字符串key, 添加到之前创建的lua table,
         最后导出到lua的名字空间中 */
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_Path));
        // From here on, each push is stored and popped by setfield, so the table stays at -1 and
        // is addressed as -2 after every push.
        LuaDLL.lua_setfield(L, -2, "get_Path");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_Path));
        LuaDLL.lua_setfield(L, -2, "set_Path");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_PlayAutomatically));
        LuaDLL.lua_setfield(L, -2, "set_PlayAutomatically");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_LoopCount));
        LuaDLL.lua_setfield(L, -2, "get_LoopCount");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_LoopCount));
        LuaDLL.lua_setfield(L, -2, "set_LoopCount");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_PlaySpeed));
        LuaDLL.lua_setfield(L, -2, "get_PlaySpeed");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_PlaySpeed));
        LuaDLL.lua_setfield(L, -2, "set_PlaySpeed");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_AspectRatio));
        LuaDLL.lua_setfield(L, -2, "get_AspectRatio");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_IsPlaying));
        LuaDLL.lua_setfield(L, -2, "get_IsPlaying");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_Pause));
        LuaDLL.lua_setfield(L, -2, "get_Pause");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_Pause));
        LuaDLL.lua_setfield(L, -2, "set_Pause");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_AbsolutePath));
        LuaDLL.lua_setfield(L, -2, "get_AbsolutePath");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_AbsolutePath));
        LuaDLL.lua_setfield(L, -2, "set_AbsolutePath");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Play));
        LuaDLL.lua_setfield(L, -2, "Play");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Stop));
        LuaDLL.lua_setfield(L, -2, "Stop");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
        LuaDLL.lua_setfield(L, -2, "get_isnil");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
        LuaDLL.lua_setfield(L, -2, "unbind");

        LuaDLL.lua_pushvalue(L, -1);
        // Stored as mtMobileMovieTexture, and mtpMobileMovieTexture.__index points at it, so Lua's
        // lookup of mtp resolves into this table.
        LuaDLL.lua_setglobal(L, "mtMobileMovieTexture");
        /*创建一个新表(mtp用于构造继承树), 保存类的虚方法表及父类关系，最后设置到上面创建的metatable的__index域*/
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushvalue(L, -2);
        LuaDLL.lua_setfield(L, -2, "__index");
        LuaDLL.lua_setglobal(L, "mtpMobileMovieTexture");
        LuaDLL.lua_pop(L, 1);
    }

    /*为userdata建立关键字到metatable的关联*/
    public static void SetMtLink(IntPtr L)
    {
        LuaDLL.lua_getglobal(L, "mtMobileMovieTexture");
        // The parent is mtpMonoBehaviour, created by LuaMonoBehaviour.Register below; that
        // Register must run before this SetMtLink.
        LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
        LuaDLL.lua_setmetatable(L, -2);
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushstring(L, "MobileMovieTexture");
        LuaDLL.lua_setfield(L, -2, "name");
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
        LuaDLL.lua_setfield(L, -2, "__gc");
        LuaDLL.lua_newtable(L);
        // Same call as in the other classes: createcstable(mtMobileMovieTexture, name/__gc table,
        // fresh table).
        LuaDLL.lua_getglobal(L, "createcstable");
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pcall(L, 3, 0, 0);
        LuaDLL.lua_setmetatable(L, -2);
        // The global MobileMovieTexture is the table holding name and __gc; the final pop clears
        // mtMobileMovieTexture.
        LuaDLL.lua_setglobal(L, "MobileMovieTexture");
        LuaDLL.lua_pop(L, 1);
    } 
}
/// <summary>
/// Lua bindings for UnityEngine.MonoBehaviour, adding only isnil and unbind. It sits in the middle
/// of the chain: MobileMovieTexture falls through to it, and it falls through to Behaviour.
/// </summary>
public class LuaMonoBehaviour
{
    public LuaMonoBehaviour()
    {
    }

    /*构建一个从gameobject id映射到lua对象的表, 在返回时用于从lua栈查找lua对象*/
    public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;

    /// <summary>
    /// Pushes true for an unknown id or a destroyed MonoBehaviour. Subclasses such as
    /// MobileMovieTexture stored in objs pass the cast.
    /// </summary>
    [MonoPInvokeCallback(typeof(lua_CFunction))]
    public static int get_isnil(IntPtr L)
    {
        long id = LuaDLL.lua_touserdata(L, 1).ToInt64();
        UnityEngine.MonoBehaviour obj = null;
        object luaObject = null;
        if (objs.TryGetValue(id, out luaObject))
        {
            obj = (UnityEngine.MonoBehaviour)luaObject;
            LuaDLL.lua_pushboolean(L, obj == null);
        }
        else
        {
            LuaDLL.lua_pushboolean(L, true);
        }
        return 1;
    }

    /*定义导出函数, 创建一个lua table（作为一个独立的名字空间）*/
    public static void Register(IntPtr L)
    {
        /* 创建lua table, 最后压入lua栈 */
        LuaDLL.lua_newtable(L);

        /*为类中每一个需要导出的函数(或变量域), 绑定一个CFunction委托到到一个lua字符串key, 添加到之前创建的lua table,
         最后导出到lua的名字空间中 */
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
        // Stores get_isnil and pops it, leaving the table at the top.
        LuaDLL.lua_setfield(L, -2, "get_isnil");

        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
        LuaDLL.lua_setfield(L, -2, "unbind");

        LuaDLL.lua_pushvalue(L, -1);
        // mtMonoBehaviour must exist before LuaMobileMovieTexture.SetMtLink reads
        // mtpMonoBehaviour, which is created just below.
        LuaDLL.lua_setglobal(L, "mtMonoBehaviour");
        /*创建一个新表(mtp用于构造继承树), 保存类的虚方法表及父类关系，最后设置到上面创建的metatable的__index域*/
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushvalue(L, -2);
        LuaDLL.lua_setfield(L, -2, "__index");
        LuaDLL.lua_setglobal(L, "mtpMonoBehaviour");
        LuaDLL.lua_pop(L, 1);
    }

    /*为userdata建立关键字到metatable的关联*/
    public static void SetMtLink(IntPtr L)
    {
        LuaDLL.lua_getglobal(L, "mtMonoBehaviour");
        // Links to mtpBehaviour. Lookups on a MobileMovieTexture therefore go through
        // mtMobileMovieTexture, then mtMonoBehaviour, then whatever mtpBehaviour's __index leads
        // to.
        LuaDLL.lua_getglobal(L, "mtpBehaviour");
        LuaDLL.lua_setmetatable(L, -2);
        LuaDLL.lua_newtable(L);
        LuaDLL.lua_pushstring(L, "MonoBehaviour");
        LuaDLL.lua_setfield(L, -2, "name");
        LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
        LuaDLL.lua_setfield(L, -2, "__gc");
        LuaDLL.lua_newtable(L);
        // Calls createcstable(mtMonoBehaviour, name/__gc table, fresh table) with the same stack
        // layout as the other SetMtLink methods.
        LuaDLL.lua_getglobal(L, "createcstable");
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pushvalue(L, -4);
        LuaDLL.lua_pcall(L, 3, 0, 0);
        LuaDLL.lua_setmetatable(L, -2);
        // Publishes the global MonoBehaviour and then pops mtMonoBehaviour, leaving the stack as
        // it was on entry.
        LuaDLL.lua_setglobal(L, "MonoBehaviour");
        LuaDLL.lua_pop(L, 1);
    } 
}}
