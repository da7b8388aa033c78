/*
 * Moves the main camera along a named path under a cutscene object and reports completion to Lua.
 * MoveOnPath stores a Lua callback reference and starts a WEventMove along that path. Update polls
 * the move and, when it finishes, calls the callback once with the path name. SetGameObject sets
 * the object searched for paths and first drops any pending callback and finishes any running
 * move.
 */
using UnityEngine;
using LuaInterface;
using TALBELOR;

public class CGCameraMove : MonoBehaviour {

	public CGCameraMove () {

	}


	private GameObject cgObject;
    private WEventMove eventMove;
    private bool isPlaying = false;
    private LUACALLBACKFUNC m_cbref;
    private string currentPath;

    void Awake()
    {
        this.gameObject.AddComponent<WDrama>();
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (isPlaying && eventMove.IsFinish())
        {
            isPlaying = false;
            if (m_cbref != null && wLua.L != null)
            {
                // The function is pushed before its registry slot is freed, so it stays on the
                // stack for the call. Nulling m_cbref afterwards keeps it from firing twice.
                LuaDLL.lua_rawgeti(wLua.L.L, LUA.LUA_REGISTRYINDEX, m_cbref.funcRef);
                LuaDLL.luaL_unref(wLua.L.L, LUA.LUA_REGISTRYINDEX, m_cbref.funcRef); 

                LuaDLL.lua_pushstring(wLua.L.L, currentPath);
                
                wLua.L.Call(1);
                m_cbref = null;
            }
        }
	}

    public void SetGameObject(GameObject go)
    {
        Clear();
        this.cgObject = go;
    }

	private void Clear()
	{
        if (m_cbref != null)
        {
            LuaDLL.luaL_unref(wLua.L.L, LUA.LUA_REGISTRYINDEX, m_cbref.funcRef);
            m_cbref = null;
        }
        if (eventMove != null)
        {
            eventMove.Finish();
        }
		eventMove=null;
		isPlaying=false;
		currentPath=string.Empty;
	}

    public  void MoveOnPath(string pathname, LUACALLBACKFUNC cbref)
    {
		GameObject o=LuaStatic.FindChild(this.cgObject, pathname);
        if (o == null)
            return;

        // Releases the previous callback's registry slot before replacing it, so a move that is
        // interrupted never calls back.
        if (m_cbref != null)
        {
            LuaDLL.luaL_unref(wLua.L.L, LUA.LUA_REGISTRYINDEX, m_cbref.funcRef);
            m_cbref = null;
        }
        m_cbref = cbref;
		currentPath=pathname;

		isPlaying = true;
		WPath path=o.GetComponent<WPath>();
		path.InitPathPoints();
		if(eventMove==null)
		{
			eventMove=this.gameObject.AddComponent<WEventMove>();
			eventMove.mDriverType=WEventMove.DRIVERTYPE.MAINCAMERA;
			eventMove.mDirType=WEventMove.DIRTIONTYPE.POINT;
		}
		eventMove.mPath=o.transform;
		eventMove.Reset();

    }
    


}
