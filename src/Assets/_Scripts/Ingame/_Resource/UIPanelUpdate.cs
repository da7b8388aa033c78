/*
 * Awake fills each of the three references left unset by creating a named child on this object's
 * layer and adding the component to it. References that were set beforehand are kept.
 */
using UnityEngine;

public class UIPanelUpdate : MonoBehaviour
{
	public UISlider sub_progress;
	public UILabel sub_statusText;
	public UILabel sub_progressText;

	void Awake()
	{
		if (sub_progress == null)
			sub_progress = AddChild<UISlider>("sub_progress");
		if (sub_statusText == null)
			sub_statusText = AddChild<UILabel>("sub_statusText");
		if (sub_progressText == null)
			sub_progressText = AddChild<UILabel>("sub_progressText");
	}

	private T AddChild<T>(string childName) where T : Component
	{
		GameObject child = new GameObject(childName);
		child.transform.parent = transform;
		child.layer = gameObject.layer;
		return child.AddComponent<T>();
	}
}
