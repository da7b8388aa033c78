/*
 * Bridges NGUI input on a UI hierarchy to a Lua message table. SetMsgTable takes registry
 * references to the table of Lua callbacks and to the instance passed to them, and Touch walks a
 * GameObject tree, subscribing this handler to each interactive object's UIEventListener and
 * GUIKeyInputDeliver. Each event handler calls CallLuaBegin to push the named Lua function and its
 * leading arguments, pushes any extra arguments, and finishes with CallLuaEnd. Update does the
 * same for an optional tick function, and OnDestroy releases both references.
 */
using UnityEngine;
using System;
using LuaInterface;

public class GUIMsgHandler : MonoBehaviour {
    class FUNCMASK
    {
        /// <summary>
        /// Bit in m_funcmask recording whether the message table has a tick function.
        /// </summary>
        public static int ONTICK = 0x1;
    }
    public string m_LuaFile;

    /// <summary>
    /// Registry references owned by this handler: they are released when replaced in SetMsgTable or
    /// in OnDestroy, and both may hold the same reference, in which case it is released only once.
    /// </summary>
    private int m_luaTableRef = LuaDLL.LUA_NOREF;
    private int m_luaInstanceRef = LuaDLL.LUA_NOREF;
    /// <summary>
    /// Frame interval for tick; with the default -1, Time.frameCount % -1 is always 0 so tick runs
    /// every frame, a value of 3 would run it on every third frame, and 0 skips the modulo and also
    /// runs it every frame.
    /// </summary>
    private int m_tickCount = -1;
    /// <summary>
    /// Starts with every non-sign bit set; SetMsgTable clears ONTICK when the table has no tick
    /// function, so Update stops calling into Lua.
    /// </summary>
    private int m_funcmask = 0x7fffffff;
    public void SetMsgTable(int msgTableRef, int instanceRef) {
        // Without a Lua state the call is ignored entirely and the new references are not stored.
        if (wLua.L == null) {
            return;
        }
        IntPtr l = wLua.L.L;
        if (m_luaTableRef != LuaDLL.LUA_NOREF) {
            LuaDLL.luaL_unref(l, LuaIndexes.LUA_REGISTRYINDEX, m_luaTableRef);
        }
        // The instance reference is released only if it differs from the table reference, so a
        // table used as its own instance is not unreferenced twice.
        if ((m_luaInstanceRef != m_luaTableRef) && (m_luaInstanceRef != LuaDLL.LUA_NOREF)) {
            LuaDLL.luaL_unref(l, LuaIndexes.LUA_REGISTRYINDEX, m_luaInstanceRef);
        }
        m_luaTableRef = msgTableRef;
        m_luaInstanceRef = instanceRef;
        m_funcmask = 0x7fffffff;
        // Pushes the table and its tick field, then pops both, leaving the stack as it was.
        LuaDLL.lua_rawgeti(l, LuaIndexes.LUA_REGISTRYINDEX, m_luaTableRef);
        LuaDLL.lua_getfield(l, -1, "tick");
        if (LuaDLL.lua_isfunction(l, -1) == false) {
            m_funcmask &= ~FUNCMASK.ONTICK;
        }
        LuaDLL.lua_pop(l, 2);
    }
    /// Lua事件绑定
    /// <param name="go"> 监听对象 </param>
    public void Touch(GameObject go) {
        // Inactive children are included; an object found by several of these searches is touched
        // again, which does not stack subscriptions because _TouchOne first removes the handlers
        // of whichever handler owns it, this one included.
        BoxCollider[] boxes = go.GetComponentsInChildren<BoxCollider>(true);
        foreach (BoxCollider box in boxes) {
            _TouchOne(box.gameObject);
        }
        UIProgressBar[] pbars = go.GetComponentsInChildren<UIProgressBar>(true);
        foreach (UIProgressBar pbar in pbars) {
            _TouchOne(pbar.gameObject);
        }
        SpringPanel[] sprs = go.GetComponentsInChildren<SpringPanel>(true);
        foreach (SpringPanel spr in sprs) {
            _TouchOne(spr.gameObject);
        }
        UIPlayTween[] tweens = go.GetComponentsInChildren<UIPlayTween>(true);
        foreach (UIPlayTween tw in tweens) {
            _TouchOne(tw.gameObject);
        }
    }
    /// <summary>
    /// Detaches each object from whatever handler currently owns it; the GUIKeyInputDeliver and
    /// UIEventListener components stay on the objects.
    /// </summary>
    public void UnTouch(GameObject go) {
        BoxCollider[] boxes = go.GetComponentsInChildren<BoxCollider>(true);
        foreach (BoxCollider box in boxes) {
            _UnTouchOne(box.gameObject);
        }
        UIProgressBar[] pbars = go.GetComponentsInChildren<UIProgressBar>(true);
        foreach (UIProgressBar pbar in pbars) {
            _UnTouchOne(pbar.gameObject);
        }
        SpringPanel[] sprs = go.GetComponentsInChildren<SpringPanel>(true);
        foreach (SpringPanel spr in sprs) {
            _UnTouchOne(spr.gameObject);
        }
        UIPlayTween[] tweens = go.GetComponentsInChildren<UIPlayTween>(true);
        foreach (UIPlayTween tw in tweens) {
            _UnTouchOne(tw.gameObject);
        }
    }
    /// <summary>
    /// GUITouch records which handler an object is bound to, so rebinding moves it from the
    /// previous handler to this one instead of leaving both subscribed.
    /// </summary>
    protected void _TouchOne(GameObject go) {
        UIEventListener listener = UIEventListener.Get(go);
        GUITouch canEvent = go.GetComponent<GUITouch>();
        if (canEvent != null) {
            if (canEvent.msgHandler != null) {
                canEvent.msgHandler._RemoveHandler(listener);
            }
        }
        else {
            canEvent = go.AddComponent<GUITouch>();
        }
        canEvent.msgHandler = this;
        _AddHandler(listener);
    }
    /// <summary>
    /// Objects without a GUITouch were never touched and are left as they are.
    /// </summary>
    protected void _UnTouchOne(GameObject go) {
        UIEventListener listener = UIEventListener.Get(go);
        GUITouch canEvent = go.GetComponent<GUITouch>();
        if (canEvent != null) {
            if (canEvent.msgHandler != null) {
                canEvent.msgHandler._RemoveHandler(listener);
            }
            canEvent.msgHandler = null;
        }
    }
    /// 注册事件到listener
    /// <param name="eventListener"> 监听对象 </param>
    protected void _AddHandler(UIEventListener eventListener) {
        eventListener.onClick += OnClickHandle;
        eventListener.onDoubleClick += OnDoubleClickHandle;
        eventListener.onPress += OnPressHandle;
        eventListener.onKey += OnKeyHandle;
        eventListener.onDragStart += OnDragStartHandle;
        eventListener.onDrag += OnDragHandle;
        eventListener.onDragOver += OnDragOverHandle;
        eventListener.onDragOut += OnDragOutHandle;
        eventListener.onDragEnd += OnDragEndHandle;
        eventListener.onLongPress += OnLongPressHandle;
        // The deliver component is created on demand, so input, toggle, progress bar, popup list,
        // spring panel and tween callbacks reach this handler too.
        GUIKeyInputDeliver deliver = eventListener.gameObject.GetComponent<GUIKeyInputDeliver>();
        if (deliver == null) {
            deliver = eventListener.gameObject.AddComponent<GUIKeyInputDeliver>();
        }
        deliver.OnSubmitHandle += OnSubmitHandle;
        deliver.OnChangeHandle += OnTextChangeHandle;
        deliver.OnToggleHandle += OnToggleHandle;
        deliver.OnToggleExHandle += OnToggleExHandle;
        deliver.OnProgressBarHandle += OnProgressBarHandle;
        deliver.OnPopupListHandle += OnPopupListHandle;
        deliver.OnSpringPanelHandle += OnSpringPanelHandle;
        deliver.OnTweenerHandle += OnTweenerFinishHandle;
        deliver.OnPlayTweenHandle += OnPlayTweenFinishHandle;
    }
    /// 移除已注册事件
    /// <param name="eventListener"> 监听对象 </param>
    protected void _RemoveHandler(UIEventListener eventListener) {
        eventListener.onClick -= OnClickHandle;
        eventListener.onDoubleClick -= OnDoubleClickHandle;
        eventListener.onPress -= OnPressHandle;
        eventListener.onKey -= OnKeyHandle;
        eventListener.onDragStart -= OnDragStartHandle;
        eventListener.onDrag -= OnDragHandle;
        eventListener.onDragOver -= OnDragOverHandle;
        eventListener.onDragOut -= OnDragOutHandle;
        eventListener.onDragEnd -= OnDragEndHandle;
        eventListener.onLongPress -= OnLongPressHandle;
        GUIKeyInputDeliver deliver = eventListener.gameObject.GetComponent<GUIKeyInputDeliver>();
        if (deliver != null) {
            deliver.OnSubmitHandle -= OnSubmitHandle;
            deliver.OnChangeHandle -= OnTextChangeHandle;
            deliver.OnToggleHandle -= OnToggleHandle;
            deliver.OnToggleExHandle -= OnToggleExHandle;
            deliver.OnProgressBarHandle -= OnProgressBarHandle;
            deliver.OnPopupListHandle -= OnPopupListHandle;
            deliver.OnSpringPanelHandle -= OnSpringPanelHandle;
            deliver.OnTweenerHandle -= OnTweenerFinishHandle;
            deliver.OnPlayTweenHandle -= OnPlayTweenFinishHandle;
        }
    }

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
        if ((m_funcmask & FUNCMASK.ONTICK) == 0) {
            return;
        }
        if (m_tickCount != 0) {
            if ((Time.frameCount % m_tickCount) != 0) {
                return;
            }
        }
        // tick receives the message instance and this handler's GameObject name, with no extra
        // arguments.
        if (CallLuaBegin(this.gameObject, "tick") == false) {
            return;
        }
        CallLuaEnd(0);
    }
    /// <summary>
    /// Uses the same single-release rule as SetMsgTable and resets both references to LUA_NOREF, so
    /// any later CallLuaBegin returns false.
    /// </summary>
    void OnDestroy() {
        if (wLua.L == null) {
            return;
        }
        IntPtr l = wLua.L.L;
        if (m_luaTableRef != LuaDLL.LUA_NOREF) {
            LuaDLL.luaL_unref(l, LuaIndexes.LUA_REGISTRYINDEX, m_luaTableRef);
        }
        if ((m_luaInstanceRef != m_luaTableRef) && (m_luaInstanceRef != LuaDLL.LUA_NOREF)) {
            LuaDLL.luaL_unref(l, LuaIndexes.LUA_REGISTRYINDEX, m_luaInstanceRef);
        }
        m_luaInstanceRef = m_luaTableRef = LuaDLL.LUA_NOREF;
    }
    /// <summary>
    /// On success leaves the stack as table, function, instance, then either the GameObject name or
    /// the GameObject itself, and returns true; a missing state, reference or function returns
    /// false with the stack restored. With checkObjFunc, a function with an Obj suffix is tried
    /// first: for onClick, onClickObj receives the GameObject, and if it is nil the plain onClick
    /// receives the name instead.
    /// </summary>
    bool CallLuaBegin(GameObject go, string luafunc, bool checkObjFunc=false) {
        if (wLua.L == null) {
            return false;
        }
        if (m_luaTableRef == LuaDLL.LUA_NOREF) {
            return false;
        }
        if (m_luaInstanceRef == LuaDLL.LUA_NOREF) {
            return false;
        }
        IntPtr l = wLua.L.L;
        bool realCheckObjFunc = checkObjFunc;
        // Saved so every failure path can reset the stack to exactly where it started.
        int oldLuaTop = LuaDLL.lua_gettop(l);
        LuaDLL.lua_rawgeti(l, LuaIndexes.LUA_REGISTRYINDEX, m_luaTableRef);
        LuaDLL.lua_getfield(l, -1, !checkObjFunc ? luafunc : luafunc + "Obj");
        if (LuaDLL.lua_isnil(l, -1)) {
            if (checkObjFunc == false) {
                LuaDLL.lua_settop(l, oldLuaTop);
                return false;
            }
            else {
                realCheckObjFunc = false;
                LuaDLL.lua_pop(l, 1);
                LuaDLL.lua_getfield(l, -1, luafunc);
                if (LuaDLL.lua_isnil(l, -1)) {
                    LuaDLL.lua_settop(l, oldLuaTop);
                    return false;
                }
            }
        }
        LuaDLL.lua_rawgeti(l, LuaIndexes.LUA_REGISTRYINDEX, m_luaInstanceRef);
        if (realCheckObjFunc == false) {
            LuaDLL.lua_pushstring(l, go.name);
        }
        else {
            LuaStatic.addGameObject2Lua(l, go, "GameObject");
        }
        return true;
    }
    /// <summary>
    /// The argument count is 2 for the instance and the name or GameObject pushed by CallLuaBegin,
    /// plus the extra values each handler pushes, e.g. 2 + 2 = 4 for onSelect.
    /// </summary>
    void CallLuaEnd(int exteraParamCount) {
        IntPtr l = wLua.L.L;
        wLua.L.Call(2 + exteraParamCount);
        LuaDLL.lua_pop(l, 1);
    }
    /// <summary>
    /// Click, press and long press pass checkObjFunc, so Lua can receive either the GameObject or
    /// its name; the other handlers always pass the name.
    /// </summary>
    public void OnClickHandle(GameObject go) {
        if (CallLuaBegin(go, "onClick", true)) {
            CallLuaEnd(0);
        }
    }
    public void OnDoubleClickHandle(GameObject go) {
        if (CallLuaBegin(go, "onDoubleClick")) {
            CallLuaEnd(0);
        }
    }
    public void OnPressHandle(GameObject go, bool state) {
        if (CallLuaBegin(go, "onPress", true)) {
            LuaDLL.lua_pushboolean(wLua.L.L, state);
            CallLuaEnd(1);
        }
    }
    public void OnLongPressHandle(GameObject go, bool isFinished) {
        if (CallLuaBegin(go, "onLongPress", true)) {
            LuaDLL.lua_pushboolean(wLua.L.L, isFinished);
            CallLuaEnd(1);
        }
    }
    public void OnKeyHandle(GameObject go, KeyCode key) {
        if (CallLuaBegin(go, "onKey")) {
            LuaDLL.lua_pushnumber(wLua.L.L, (int)key);
            CallLuaEnd(1);
        }
    }
    void OnSubmitHandle(UIInput textControl) {
        GameObject go = textControl.gameObject;
        if (CallLuaBegin(go, "onSubmit")) {
            LuaStatic.addGameObject2Lua(wLua.L.L, textControl, "UIInput");
            CallLuaEnd(1);
        }
    }
    void OnTextChangeHandle(UIInput textControl) {
        GameObject go = textControl.gameObject;
        if (CallLuaBegin(go, "onTextChange")) {
            LuaDLL.lua_pushstring(wLua.L.L, textControl.value);
            CallLuaEnd(1);
        }
    }
    void OnToggleHandle(UIToggle toggle) {
        GameObject go = toggle.gameObject;
        if (CallLuaBegin(go, "onToggle")) {
            LuaDLL.lua_pushboolean(wLua.L.L, toggle.value);
            CallLuaEnd(1);
        }
    }
    void OnToggleExHandle(UIToggleEx toggle) {
        GameObject go = toggle.gameObject;
        // UIToggleEx changes go to the same onToggle function as UIToggle, with the new value.
        if (CallLuaBegin(go, "onToggle")) {
            LuaDLL.lua_pushboolean(wLua.L.L, toggle.value);
            CallLuaEnd(1);
        }
    }
    void OnProgressBarHandle(UIProgressBar progressBar) {
        GameObject go = progressBar.gameObject;
        if (CallLuaBegin(go, "onScroll")) {
            LuaDLL.lua_pushnumber(wLua.L.L, progressBar.value);
            CallLuaEnd(1);
        }
    }
    void OnPopupListHandle(UIPopupList list) {
        GameObject go = list.gameObject;
        if (CallLuaBegin(go, "onSelect")) {
            LuaDLL.lua_pushstring(wLua.L.L, list.value);
            // Lua receives the selected text first and then its selectIndex.
            LuaDLL.lua_pushinteger(wLua.L.L, list.selectIndex);
            CallLuaEnd(2);
        }
    }
    void OnSpringPanelHandle(SpringPanel spring, int type, Vector3 pos) {
        GameObject go = spring.gameObject;
        if (CallLuaBegin(go, "onSpringFinish")) {
            // The spring panel's GameObject is passed again after its name, followed by the type
            // as a number and the position.
            LuaStatic.addGameObject2Lua(wLua.L.L, go, "GameObject");
            LuaDLL.lua_pushnumber(wLua.L.L, type);
            LuaStatic.WriteVector3ToLua(wLua.L.L, pos);
            CallLuaEnd(3);
        }
    }
    void OnDragStartHandle(GameObject go) {
        if (CallLuaBegin(go, "onDragStart")) {
            CallLuaEnd(0);
        }
    }
    void OnDragHandle(GameObject go, Vector2 delta) {
        if (CallLuaBegin(go, "onDrag")) {
            // Lua receives the drag delta as two separate numbers, x then y.
            LuaDLL.lua_pushnumber(wLua.L.L, delta.x);
            LuaDLL.lua_pushnumber(wLua.L.L, delta.y);
            CallLuaEnd(2);
        }
    }
    void OnDragOverHandle(GameObject go, GameObject draggedGo) {
        if (CallLuaBegin(go, "onDragOver")) {
            LuaStatic.addGameObject2Lua(wLua.L.L, draggedGo, "GameObject");
            CallLuaEnd(1);
        }
    }
    void OnDragOutHandle(GameObject go, GameObject draggedGo) {
        if (CallLuaBegin(go, "onDragOut")) {
            LuaStatic.addGameObject2Lua(wLua.L.L, draggedGo, "GameObject");
            CallLuaEnd(1);
        }
    }
    void OnDragEndHandle(GameObject go) {
        if (CallLuaBegin(go, "onDragEnd")) {
            CallLuaEnd(0);
        }
    }
    void OnTweenerFinishHandle(UITweener tweener) {
        if (CallLuaBegin(tweener.gameObject, "onTweenerFinish")) {
            // The finished tweener's identity string is the only extra argument, and several
            // tweeners on one object all reach the same Lua function.
            LuaDLL.lua_pushstring(wLua.L.L, tweener.identity);
            CallLuaEnd(1);
        }
    }
    void OnPlayTweenFinishHandle(UIPlayTween playTween) {
        if (CallLuaBegin(playTween.gameObject, "onPlayTweenFinish")) {
            CallLuaEnd(0);
        }
    }
}
