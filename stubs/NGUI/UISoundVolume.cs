// Stand-in for NGUI's UISoundVolume: a slider bound to NGUITools.soundVolume.
using UnityEngine;

public class UISoundVolume : MonoBehaviour
{
	UISlider mSlider;

	void Awake()
	{
		mSlider = GetComponent<UISlider>();
		if (mSlider == null)
			return;
		mSlider.value = NGUITools.soundVolume;
		EventDelegate.Add(mSlider.onChange, OnChange);
	}

	void OnChange()
	{
		NGUITools.soundVolume = mSlider.value;
	}
}
