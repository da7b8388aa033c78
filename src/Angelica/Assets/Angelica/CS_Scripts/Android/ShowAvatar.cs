using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class ShowAvatar:MonoBehaviour
{

	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Receives a file name relative to persistentDataPath, loads it, then calls the Lua global
	/// onTakePhoto.
	/// </summary>
	void message(string str)
	{
		Debug.Log("ShowAvatar get message from java!");
		StartCoroutine(LoadTexture(str));
	}

	public Texture imageTexture;

	public string filePath = string.Empty;

	public IEnumerator LoadTexture(string name)
	{
		filePath = "file://" + Application.persistentDataPath + "/" + name;
		Debug.Log("filePath = " + filePath);
		WWW www = new WWW(filePath);

		yield return www;
	
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.Log(www.error);
		}
		if (www.texture == null) {
			Debug.LogWarning("texture is null!!");
		}
		// The texture is stored and Lua is notified even after an error was logged.
		this.imageTexture = www.texture;

		onTakePhoto();
	}

	void onTakePhoto()
	{
		LuaDLL.lua_getglobal(wLua.L.L, "onTakePhoto");
		wLua.L.Call(0);
	}
}
