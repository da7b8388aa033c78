// Stand-in for NGUI's NGUITools: hierarchy, activation, layer, depth, collider, sound and file helpers.
using System.IO;
using UnityEngine;

public static class NGUITools
{
	static AudioListener mListener;
	static bool mLoaded = false;
	static float mGlobalVolume = 1f;
	public static bool mGlobalSoundToggle = true;
	static string mClipboard = "";

	public static float soundVolume
	{
		get
		{
			if (!mLoaded)
			{
				mLoaded = true;
				mGlobalVolume = PlayerPrefs.GetFloat("Sound", 1f);
			}
			return mGlobalVolume;
		}
		set
		{
			if (mGlobalVolume != value)
			{
				mLoaded = true;
				mGlobalVolume = value;
				PlayerPrefs.SetFloat("Sound", value);
			}
		}
	}

	/// <summary>
	/// Always true in this stub, whereas NGUI reports false on web player platforms, where local
	/// files can't be written.
	/// </summary>
	public static bool fileAccess { get { return true; } }

	public static Vector2 screenSize { get { return new Vector2(Screen.width, Screen.height); } }

	/// <summary>
	/// Holds the text only in this static field for the running process, unlike NGUI, which reads
	/// and writes the system clipboard.
	/// </summary>
	public static string clipboard { get { return mClipboard; } set { mClipboard = value ?? ""; } }

	public static AudioSource PlaySound(AudioClip clip) { return PlaySound(clip, 1f, 1f); }

	public static AudioSource PlaySound(AudioClip clip, float volume) { return PlaySound(clip, volume, 1f); }

	public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
	{
		volume *= soundVolume;
		if (!mGlobalSoundToggle || clip == null || volume <= 0.01f)
			return null;
		if (mListener == null || !GetActive(mListener))
		{
			mListener = Object.FindObjectOfType<AudioListener>();
			if (mListener == null)
			{
				Camera cam = Camera.main;
				if (cam == null)
					cam = Object.FindObjectOfType<Camera>();
				if (cam != null)
					mListener = cam.gameObject.AddComponent<AudioListener>();
			}
		}
		if (mListener != null && mListener.enabled && GetActive(mListener.gameObject))
		{
			AudioSource source = mListener.GetComponent<AudioSource>();
			if (source == null)
				source = mListener.gameObject.AddComponent<AudioSource>();
			source.pitch = pitch;
			source.PlayOneShot(clip, volume);
			return source;
		}
		return null;
	}

	public static int RandomRange(int min, int max)
	{
		if (min == max)
			return min;
		return Random.Range(min, max + 1);
	}

	public static string GetHierarchy(GameObject obj)
	{
		if (obj == null)
			return "";
		string path = obj.name;
		while (obj.transform.parent != null)
		{
			obj = obj.transform.parent.gameObject;
			path = obj.name + "\\" + path;
		}
		return path;
	}

	public static Camera FindCameraForLayer(int layer)
	{
		int layerMask = 1 << layer;
		UICamera uc = UICamera.FindCameraForLayer(layer);
		if (uc != null)
			return uc.cachedCamera;
		Camera cam = Camera.main;
		if (cam != null && (cam.cullingMask & layerMask) != 0)
			return cam;
		foreach (Camera c in Camera.allCameras)
			if (c != null && c.enabled && (c.cullingMask & layerMask) != 0)
				return c;
		return null;
	}

	public static void AddWidgetCollider(GameObject go) { AddWidgetCollider(go, false); }

	public static void AddWidgetCollider(GameObject go, bool considerInactive)
	{
		if (go == null)
			return;
		Collider col = go.GetComponent<Collider>();
		BoxCollider box = col as BoxCollider;
		if (box != null)
		{
			UpdateWidgetCollider(box, considerInactive);
			return;
		}
		if (col != null)
			return;
		BoxCollider2D box2 = go.GetComponent<BoxCollider2D>();
		if (box2 != null)
		{
			UpdateWidgetCollider(box2, considerInactive);
			return;
		}
		UICamera ui = UICamera.FindCameraForLayer(go.layer);
		UIWidget widget = go.GetComponent<UIWidget>();
		if (widget != null)
			widget.autoResizeBoxCollider = true;
		if (ui != null && (ui.eventType == UICamera.EventType.World_2D || ui.eventType == UICamera.EventType.UI_2D))
		{
			box2 = go.AddComponent<BoxCollider2D>();
			box2.isTrigger = true;
			UpdateWidgetCollider(box2, considerInactive);
		}
		else
		{
			box = go.AddComponent<BoxCollider>();
			box.isTrigger = true;
			UpdateWidgetCollider(box, considerInactive);
		}
	}

	public static void UpdateWidgetCollider(GameObject go) { UpdateWidgetCollider(go, false); }

	public static void UpdateWidgetCollider(GameObject go, bool considerInactive)
	{
		if (go == null)
			return;
		BoxCollider bc = go.GetComponent<BoxCollider>();
		if (bc != null)
			UpdateWidgetCollider(bc, considerInactive);
		else
			UpdateWidgetCollider(go.GetComponent<BoxCollider2D>(), considerInactive);
	}

	static Bounds ColliderBounds(GameObject go, bool considerInactive)
	{
		UIWidget w = go.GetComponent<UIWidget>();
		if (w == null)
			return NGUIMath.CalculateRelativeWidgetBounds(go.transform, go.transform, considerInactive);
		Vector4 region = w.drawingDimensions;
		return new Bounds(new Vector3((region.x + region.z) * 0.5f, (region.y + region.w) * 0.5f), new Vector3(region.z - region.x, region.w - region.y));
	}

	public static void UpdateWidgetCollider(BoxCollider box, bool considerInactive)
	{
		if (box != null)
		{
			Bounds b = ColliderBounds(box.gameObject, considerInactive);
			box.center = b.center;
			box.size = new Vector3(b.size.x, b.size.y, 0f);
		}
	}

	public static void UpdateWidgetCollider(BoxCollider2D box, bool considerInactive)
	{
		if (box != null)
		{
			Bounds b = ColliderBounds(box.gameObject, considerInactive);
			box.center = b.center;
			box.size = b.size;
		}
	}

	public static string GetTypeName(Object obj)
	{
		if (obj == null)
			return "Null";
		string s = obj.GetType().ToString();
		if (s.StartsWith("UI"))
			s = s.Substring(2);
		else if (s.StartsWith("UnityEngine."))
			s = s.Substring(12);
		return s;
	}

	public static int CalculateRaycastDepth(GameObject go)
	{
		UIWidget w = go.GetComponent<UIWidget>();
		if (w != null)
			return w.raycastDepth;
		UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0)
			return 0;
		int depth = int.MaxValue;
		foreach (UIWidget wi in widgets)
			if (wi.enabled)
				depth = Mathf.Min(depth, wi.raycastDepth);
		return depth;
	}

	public static int CalculateNextDepth(GameObject go)
	{
		int depth = -1;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>())
			depth = Mathf.Max(depth, w.depth);
		return depth + 1;
	}

	public static int CalculateNextDepth(GameObject go, bool ignoreChildren)
	{
		if (!ignoreChildren)
			return CalculateNextDepth(go);
		int depth = -1;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>())
			if (w.cachedGameObject != go && (w.GetComponent<Collider>() != null || w.GetComponent<Collider2D>() != null))
				depth = Mathf.Max(depth, w.depth);
		return depth + 1;
	}

	public static int AdjustDepth(GameObject go, int adjustment)
	{
		if (go == null)
			return 0;
		if (go.GetComponent<UIPanel>() != null)
		{
			foreach (UIPanel p in go.GetComponentsInChildren<UIPanel>(true))
				p.depth = p.depth + adjustment;
			return 1;
		}
		if (FindInParents<UIPanel>(go) == null)
			return 0;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
			w.depth = w.depth + adjustment;
		return 2;
	}

	public static void BringForward(GameObject go)
	{
		int val = AdjustDepth(go, 1000);
		if (val == 1)
			NormalizePanelDepths();
		else if (val == 2)
			NormalizeWidgetDepths();
	}

	public static void PushBack(GameObject go)
	{
		int val = AdjustDepth(go, -1000);
		if (val == 1)
			NormalizePanelDepths();
		else if (val == 2)
			NormalizeWidgetDepths();
	}

	public static void NormalizeDepths()
	{
		NormalizeWidgetDepths();
		NormalizePanelDepths();
	}

	public static void NormalizeWidgetDepths()
	{
		UIWidget[] list = Object.FindObjectsOfType<UIWidget>();
		System.Array.Sort(list, (a, b) => a.depth.CompareTo(b.depth));
		int start = 0;
		int current = list.Length > 0 ? list[0].depth : 0;
		foreach (UIWidget w in list)
		{
			if (w.depth != current)
			{
				current = w.depth;
				++start;
			}
			w.depth = start;
		}
	}

	public static void NormalizePanelDepths()
	{
		UIPanel[] list = Object.FindObjectsOfType<UIPanel>();
		System.Array.Sort(list, (a, b) => a.depth.CompareTo(b.depth));
		int start = 0;
		int current = list.Length > 0 ? list[0].depth : 0;
		foreach (UIPanel p in list)
		{
			if (p.depth != current)
			{
				current = p.depth;
				++start;
			}
			p.depth = start;
		}
	}

	public static UIPanel CreateUI(bool advanced3D) { return CreateUI(null, advanced3D, -1); }

	public static UIPanel CreateUI(bool advanced3D, int layer) { return CreateUI(null, advanced3D, layer); }

	public static UIPanel CreateUI(Transform trans, bool advanced3D, int layer)
	{
		UIRoot root = trans != null ? FindInParents<UIRoot>(trans.gameObject) : null;
		if (root == null)
			foreach (UIRoot r in UIRoot.list)
				if (r.gameObject.layer == layer)
				{
					root = r;
					break;
				}
		if (root == null)
		{
			GameObject go = AddChild(null);
			root = go.AddComponent<UIRoot>();
			if (layer == -1)
				layer = LayerMask.NameToLayer("UI");
			if (layer == -1)
				layer = LayerMask.NameToLayer("2D UI");
			go.layer = Mathf.Max(layer, 0);
			go.name = advanced3D ? "UI Root (3D)" : "UI Root";
			root.scalingStyle = advanced3D ? UIRoot.Scaling.FixedSize : UIRoot.Scaling.PixelPerfect;
		}
		UIPanel panel = root.GetComponent<UIPanel>();
		if (panel == null)
			panel = root.gameObject.AddComponent<UIPanel>();
		if (root.GetComponentInChildren<UICamera>() == null)
		{
			Camera cam = AddChild<Camera>(root.gameObject);
			cam.gameObject.AddComponent<UICamera>();
			cam.backgroundColor = Color.grey;
			cam.cullingMask = 1 << root.gameObject.layer;
			cam.depth = 0f;
			cam.orthographic = !advanced3D;
			cam.orthographicSize = 1f;
			cam.nearClipPlane = advanced3D ? 0.1f : -10f;
			cam.farClipPlane = advanced3D ? 4f : 10f;
		}
		if (trans != null)
		{
			while (trans.parent != null)
				trans = trans.parent;
			if (IsChild(trans, panel.transform))
				panel = trans.gameObject.AddComponent<UIPanel>();
			else
			{
				trans.parent = panel.transform;
				trans.localScale = Vector3.one;
				trans.localPosition = Vector3.zero;
				SetChildLayer(panel.cachedTransform, panel.cachedGameObject.layer);
			}
		}
		return panel;
	}

	public static void SetChildLayer(Transform t, int layer)
	{
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			child.gameObject.layer = layer;
			SetChildLayer(child, layer);
		}
	}

	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static T AddChild<T>(GameObject parent) where T : Component
	{
		GameObject go = AddChild(parent);
		string s = typeof(T).ToString();
		go.name = s.StartsWith("UI") ? s.Substring(2) : (s.StartsWith("UnityEngine.") ? s.Substring(12) : s);
		return go.AddComponent<T>();
	}

	public static T AddWidget<T>(GameObject go) where T : UIWidget
	{
		int depth = CalculateNextDepth(go);
		T widget = AddChild<T>(go);
		widget.width = 100;
		widget.height = 100;
		widget.depth = depth;
		widget.gameObject.layer = go.layer;
		return widget;
	}

	public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
	{
		UISpriteData sp = atlas != null ? atlas.GetSprite(spriteName) : null;
		UISprite sprite = AddWidget<UISprite>(go);
		sprite.type = (sp == null || !sp.hasBorder) ? UIBasicSprite.Type.Simple : UIBasicSprite.Type.Sliced;
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}

	public static GameObject GetRoot(GameObject go)
	{
		Transform t = go.transform;
		while (t.parent != null)
			t = t.parent;
		return t.gameObject;
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		return go == null ? null : FindInParents<T>(go.transform);
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		for (; trans != null; trans = trans.parent)
		{
			T comp = trans.GetComponent<T>();
			if (comp != null)
				return comp;
		}
		return null;
	}

	public static void Destroy(Object obj)
	{
		if (obj != null)
		{
			GameObject go = obj as GameObject;
			if (go != null)
				go.transform.parent = null;
			// Always uses Object.Destroy, even outside play mode, where NGUI's version falls back
			// to Object.DestroyImmediate.
			Object.Destroy(obj);
		}
	}

	public static void DestroyImmediate(Object obj)
	{
		if (obj != null)
			Object.DestroyImmediate(obj);
	}

	public static void Broadcast(string funcName)
	{
		foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
			go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
	}

	public static void Broadcast(string funcName, object param)
	{
		foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
			go.SendMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
	}

	public static bool IsChild(Transform parent, Transform child)
	{
		if (parent == null || child == null)
			return false;
		for (; child != null; child = child.parent)
			if (child == parent)
				return true;
		return false;
	}

	static void Activate(Transform t, bool compatibilityMode)
	{
		SetActiveSelf(t.gameObject, true);
		if (compatibilityMode)
		{
			for (int i = 0; i < t.childCount; ++i)
				if (t.GetChild(i).gameObject.activeSelf)
					return;
			for (int i = 0; i < t.childCount; ++i)
				Activate(t.GetChild(i), true);
		}
	}

	public static void SetActive(GameObject go, bool state) { SetActive(go, state, true); }

	public static void SetActive(GameObject go, bool state, bool compatibilityMode)
	{
		if (go == null)
			return;
		if (state)
		{
			Activate(go.transform, compatibilityMode);
			foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>())
				w.CreatePanel();
		}
		else
			SetActiveSelf(go, false);
	}

	public static void SetActiveChildren(GameObject go, bool state)
	{
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			if (state)
				Activate(t.GetChild(i), true);
			else
				SetActiveSelf(t.GetChild(i).gameObject, false);
		}
	}

	public static bool GetActive(Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }

	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	public static void SetActiveSelf(GameObject go, bool state) { go.SetActive(state); }

	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; ++i)
			SetLayer(t.GetChild(i).gameObject, layer);
	}

	public static Vector3 Round(Vector3 v)
	{
		v.x = Mathf.Round(v.x);
		v.y = Mathf.Round(v.y);
		v.z = Mathf.Round(v.z);
		return v;
	}

	public static void MakePixelPerfect(Transform t)
	{
		UIWidget w = t.GetComponent<UIWidget>();
		if (w != null)
			w.MakePixelPerfect();
		if (t.GetComponent<UIAnchor>() == null && t.GetComponent<UIRoot>() == null)
		{
			t.localPosition = Round(t.localPosition);
			t.localScale = Round(t.localScale);
		}
		for (int i = 0; i < t.childCount; ++i)
			MakePixelPerfect(t.GetChild(i));
	}

	public static bool Save(string fileName, byte[] bytes)
	{
		string path = Application.persistentDataPath + "/" + fileName;
		if (bytes == null)
		{
			if (File.Exists(path))
				File.Delete(path);
			return true;
		}
		try
		{
			File.WriteAllBytes(path, bytes);
		}
		catch (System.Exception ex)
		{
			Debug.LogError(ex.Message);
			return false;
		}
		return true;
	}

	public static byte[] Load(string fileName)
	{
		string path = Application.persistentDataPath + "/" + fileName;
		return File.Exists(path) ? File.ReadAllBytes(path) : null;
	}

	public static Color ApplyPMA(Color c)
	{
		if (c.a != 1f)
		{
			c.r *= c.a;
			c.g *= c.a;
			c.b *= c.a;
		}
		return c;
	}

	public static void MarkParentAsChanged(GameObject go)
	{
		foreach (UIRect r in go.GetComponentsInChildren<UIRect>())
			r.ParentHasChanged();
	}

	public static Vector3[] GetSides(Camera cam) { return GetSides(cam, Mathf.Lerp(cam.nearClipPlane, cam.farClipPlane, 0.5f), null); }

	public static Vector3[] GetSides(Camera cam, float depth) { return GetSides(cam, depth, null); }

	public static Vector3[] GetSides(Camera cam, Transform relativeTo)
	{
		return GetSides(cam, Mathf.Lerp(cam.nearClipPlane, cam.farClipPlane, 0.5f), relativeTo);
	}

	public static Vector3[] GetSides(Camera cam, float depth, Transform relativeTo)
	{
		return CameraPoints(cam, depth, relativeTo, new Vector2[] { new Vector2(0f, 0.5f), new Vector2(0.5f, 1f), new Vector2(1f, 0.5f), new Vector2(0.5f, 0f) });
	}

	public static Vector3[] GetWorldCorners(Camera cam)
	{
		return GetWorldCorners(cam, Mathf.Lerp(cam.nearClipPlane, cam.farClipPlane, 0.5f), null);
	}

	public static Vector3[] GetWorldCorners(Camera cam, float depth) { return GetWorldCorners(cam, depth, null); }

	public static Vector3[] GetWorldCorners(Camera cam, Transform relativeTo)
	{
		return GetWorldCorners(cam, Mathf.Lerp(cam.nearClipPlane, cam.farClipPlane, 0.5f), relativeTo);
	}

	public static Vector3[] GetWorldCorners(Camera cam, float depth, Transform relativeTo)
	{
		return CameraPoints(cam, depth, relativeTo, new Vector2[] { new Vector2(0f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f), new Vector2(1f, 0f) });
	}

	static Vector3[] CameraPoints(Camera cam, float depth, Transform relativeTo, Vector2[] viewport)
	{
		Vector3[] points = new Vector3[viewport.Length];
		Rect rect = cam.rect;
		Vector2 size = screenSize;
		for (int i = 0; i < viewport.Length; ++i)
		{
			if (cam.orthographic)
			{
				float os = cam.orthographicSize;
				float aspect = (size.x * rect.width) / (size.y * rect.height);
				Vector3 local = new Vector3((viewport[i].x * 2f - 1f) * os * aspect, (viewport[i].y * 2f - 1f) * os, depth);
				points[i] = cam.transform.rotation * local + cam.transform.position;
			}
			else
				points[i] = cam.ViewportToWorldPoint(new Vector3(viewport[i].x, viewport[i].y, depth));
			if (relativeTo != null)
				points[i] = relativeTo.InverseTransformPoint(points[i]);
		}
		return points;
	}

	public static string GetFuncName(object obj, string method)
	{
		if (obj == null)
			return "<null>";
		string type = obj.GetType().ToString();
		int period = type.LastIndexOf('/');
		if (period > 0)
			type = type.Substring(period + 1);
		return string.IsNullOrEmpty(method) ? type : type + "/" + method;
	}

	/// <summary>
	/// Only calls CreatePanel on the child widgets, whereas NGUI's version also runs the widgets'
	/// and panels' update steps so their draw calls are built at once.
	/// </summary>
	public static void ImmediatelyCreateDrawCalls(GameObject go)
	{
		if (go != null)
			foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>())
				w.CreatePanel();
	}
}
