// Stand-in for NGUI's UIPlaySound: plays its clip through NGUITools.PlaySound on the chosen trigger.
using UnityEngine;

public class UIPlaySound : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		Custom,
		OnEnable,
		OnDisable,
	}

	public AudioClip audioClip;
	public Trigger trigger = Trigger.OnClick;
	public float volume = 1f;
	public float pitch = 1f;

	void OnEnable()
	{
		if (trigger == Trigger.OnEnable)
			Play();
	}

	void OnDisable()
	{
		if (trigger == Trigger.OnDisable)
			Play();
	}

	/// <summary>
	/// These handlers play without checking enabled or a UIButton's isEnabled, which NGUI's
	/// handlers do.
	/// </summary>
	void OnHover(bool isOver)
	{
		if (trigger == (isOver ? Trigger.OnMouseOver : Trigger.OnMouseOut))
			Play();
	}

	void OnPress(bool isPressed)
	{
		if (trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease))
			Play();
	}

	void OnClick()
	{
		if (trigger == Trigger.OnClick)
			Play();
	}

	public void Play()
	{
		NGUITools.PlaySound(audioClip, volume, pitch);
	}
}
