// Stand-in for NGUI's UIRoot: the UI scaling rules (active height, pixel size adjustment) and the root's scale.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public enum Scaling { PixelPerfect, FixedSize, FixedSizeOnMobiles }

	internal static List<UIRoot> list = new List<UIRoot>();

	public Scaling scalingStyle = Scaling.PixelPerfect;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;
	public bool adjustByDPI = false;
	public bool shrinkPortraitUI = false;

	public int activeHeight
	{
		get
		{
			if (scalingStyle == Scaling.FixedSize)
				return manualHeight;
			if (scalingStyle == Scaling.FixedSizeOnMobiles && (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer))
				return manualHeight;
			Vector2 screen = NGUITools.screenSize;
			float aspect = screen.x / screen.y;
			if (screen.y < minimumHeight)
			{
				screen.y = minimumHeight;
				screen.x = screen.y * aspect;
			}
			else if (screen.y > maximumHeight)
			{
				screen.y = maximumHeight;
				screen.x = screen.y * aspect;
			}
			int height = Mathf.RoundToInt((shrinkPortraitUI && screen.y > screen.x) ? screen.y / aspect : screen.y);
			return adjustByDPI ? NGUIMath.AdjustByDPI(height) : height;
		}
	}

	public float pixelSizeAdjustment { get { return GetPixelSizeAdjustment(Screen.height); } }

	public static float GetPixelSizeAdjustment(GameObject go)
	{
		UIRoot root = NGUITools.FindInParents<UIRoot>(go);
		return root != null ? root.pixelSizeAdjustment : 1f;
	}

	public float GetPixelSizeAdjustment(int height)
	{
		height = Mathf.Max(2, height);
		if (scalingStyle == Scaling.FixedSize)
			return (float)manualHeight / height;
		if (scalingStyle == Scaling.FixedSizeOnMobiles && (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer))
			return (float)manualHeight / height;
		if (height < minimumHeight)
			return (float)minimumHeight / height;
		if (height > maximumHeight)
			return (float)maximumHeight / height;
		return 1f;
	}

	void OnEnable() { list.Add(this); }

	void OnDisable() { list.Remove(this); }

	void Start()
	{
		UIOrthoCamera oc = GetComponentInChildren<UIOrthoCamera>();
		if (oc != null)
		{
			// NGUI's UIRoot also logs a warning before disabling the UIOrthoCamera; this stub
			// disables it without one.
			Camera cam = oc.GetComponent<Camera>();
			oc.enabled = false;
			if (cam != null)
				cam.orthographicSize = 1f;
		}
		else
			Update();
	}

	void Update()
	{
		int height = activeHeight;
		if (height > 0)
		{
			float size = 2f / height;
			Vector3 ls = transform.localScale;
			if (ls.x != size || ls.y != size || ls.z != size)
				transform.localScale = new Vector3(size, size, size);
		}
	}

	public static void Broadcast(string funcName)
	{
		foreach (UIRoot root in list.ToArray())
			if (root != null)
				root.BroadcastMessage(funcName, null, SendMessageOptions.DontRequireReceiver);
	}

	public static void Broadcast(string funcName, object param)
	{
		if (param == null)
			Debug.LogError("SendMessage is bugged when you try to pass 'null' in the parameter field. It behaves as if no parameter was specified.");
		else
			foreach (UIRoot root in list.ToArray())
				if (root != null)
					root.BroadcastMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
	}
}
