// Stand-in for NGUI's UIEventListener: turns the event messages that UICamera sends into delegate calls.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);
	public delegate void ObjectDelegate(GameObject go, GameObject draggedObject);
	public delegate void KeyCodeDelegate(GameObject go, KeyCode key);

	/// <summary>
	/// This stub has no onSubmit, onHover, onSelect, onScroll or onDrop delegates, so those
	/// messages reach no handler, unlike in NGUI's UIEventListener.
	/// </summary>
	public VoidDelegate onClick;
	public VoidDelegate onDoubleClick;
	public BoolDelegate onPress;
	public BoolDelegate onLongPress;
	public VoidDelegate onDragStart;
	public VectorDelegate onDrag;
	public ObjectDelegate onDragOver;
	public ObjectDelegate onDragOut;
	public VoidDelegate onDragEnd;
	public KeyCodeDelegate onKey;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnLongPress(bool isFinished) { if (onLongPress != null) onLongPress(gameObject, isFinished); }
	void OnDragStart() { if (onDragStart != null) onDragStart(gameObject); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
	void OnDragOver(GameObject go) { if (onDragOver != null) onDragOver(gameObject, go); }
	void OnDragOut(GameObject go) { if (onDragOut != null) onDragOut(gameObject, go); }
	void OnDragEnd() { if (onDragEnd != null) onDragEnd(gameObject); }
	void OnKey(KeyCode key) { if (onKey != null) onKey(gameObject, key); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null)
			listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
