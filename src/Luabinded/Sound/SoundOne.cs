/*
 * Plays sound through an AudioSource on this GameObject, with optional linear fades that Update
 * advances each frame. Play resets the fade state and stores a Lua callback. Stop either starts a
 * fade-out or ends the sound at once. Update ends the sound when a fade-out finishes or the source
 * stops playing. LifeEnd calls the Lua callback once with this component, then tells the end
 * handler false. OnDestroy releases any pending callback and tells the handler true.
 */
using System;
using LuaInterface;
using UnityEngine;

public class SoundOne : MonoBehaviour {

	public string mName;
	public string m_type;
	public bool m_playing = false;
	public int priority = 10;
	private SoundEventHandler m_OnLifeEnd = null;
	private LUACALLBACKFUNC m_callback = null;
	private AudioSource m_source;
	private float m_volume = 1f;
	private float m_fadeIn;
	/// <summary>
	/// A negative value means no fade-out is running, and only then does the volume setter write to
	/// the source.
	/// </summary>
	private float m_fadeOut = -1f;
	private float m_fadeTime;

	public AudioSource Source
	{
		get
		{
			if(m_source == null)
			{
				m_source = GetComponent<AudioSource>();
				if(m_source == null)
					m_source = gameObject.AddComponent<AudioSource>();
				m_source.playOnAwake = false;
			}
			return m_source;
		}
	}

	public bool IsPlaying
	{
		get {return m_playing && Source.isPlaying;}
		set
		{
			if(value && !IsPlaying)
			{
				m_playing = true;
				Source.Play();
			}
			else if(!value && m_playing)
				Stop(0f);
		}
	}

	public float volume
	{
		get {return m_volume;}
		set
		{
			m_volume = value;
			// While a fade-out runs, Update sets Source.volume itself, so the new value only
			// scales the rest of the fade.
			if(m_fadeOut < 0f)
				Source.volume = value;
		}
	}

	public float currentVolume
	{
		get {return Source.volume;}
		set {Source.volume = value;}
	}

	public bool mute
	{
		get {return Source.mute;}
		set {Source.mute = value;}
	}

	public float minDistance
	{
		get {return Source.minDistance;}
		set {Source.minDistance = value;}
	}

	public float maxDistance
	{
		get {return Source.maxDistance;}
		set {Source.maxDistance = value;}
	}

	public void SetEndHandler(SoundEventHandler handler)
	{
		m_OnLifeEnd = handler;
	}

	public void Play(float fadeIn, bool loop, LUACALLBACKFUNC callback)
	{
		ReleaseCallback();
		m_callback = callback;
		m_playing = true;
		m_fadeIn = fadeIn;
		m_fadeOut = -1f;
		m_fadeTime = 0f;
		gameObject.SetActive(true);
		Source.loop = loop;
		// A fade-in starts from silence. For example, with fadeIn 2 the sound reaches half of
		// m_volume after 1 second.
		Source.volume = fadeIn > 0f ? 0f : m_volume;
		Source.Play();
	}

	public void Stop(float fadeOut)
	{
		if(!m_playing)
			return;
		if(fadeOut > 0f)
		{
			m_fadeOut = fadeOut;
			m_fadeTime = 0f;
			return;
		}
		LifeEnd();
	}

	void Update()
	{
		if(!m_playing)
			return;
		m_fadeTime += Time.deltaTime;
		if(m_fadeOut > 0f)
		{
			// Example: with m_volume 0.8 and fadeOut 2, after 0.5 seconds the volume is 0.8 * 0.75
			// = 0.6.
			Source.volume = m_volume * Mathf.Clamp01(1f - m_fadeTime / m_fadeOut);
			if(m_fadeTime >= m_fadeOut)
				LifeEnd();
		}
		else if(!Source.isPlaying)
			LifeEnd();
		else if(m_fadeIn > 0f)
			Source.volume = m_volume * Mathf.Clamp01(m_fadeTime / m_fadeIn);
	}

	void LifeEnd()
	{
		m_playing = false;
		m_fadeOut = -1f;
		Source.Stop();
		// m_callback is cleared before the call into Lua, so a later ReleaseCallback will not
		// unref the same reference again.
		LUACALLBACKFUNC callback = m_callback;
		m_callback = null;
		if(callback != null && wLua.L != null)
		{
			IntPtr L = wLua.L.L;
			// The function is pushed first and its registry reference is dropped after, so the
			// copy on the stack can still be called with this component as its one argument.
			LuaDLL.lua_rawgeti(L, LUA.LUA_REGISTRYINDEX, callback.funcRef);
			LuaDLL.luaL_unref(L, LUA.LUA_REGISTRYINDEX, callback.funcRef);
			LuaStatic.addGameObject2Lua(L, this, "SoundOne");
			wLua.L.Call(1);
		}
		if(m_OnLifeEnd != null)
			m_OnLifeEnd(this, false);
	}

	void ReleaseCallback()
	{
		if(m_callback != null && wLua.L != null)
			LuaDLL.luaL_unref(wLua.L.L, LUA.LUA_REGISTRYINDEX, m_callback.funcRef);
		m_callback = null;
	}

	void OnDestroy()
	{
		ReleaseCallback();
		if(m_OnLifeEnd != null)
			m_OnLifeEnd(this, true);
	}
}
