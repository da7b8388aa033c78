/*
 * Dialogs are new child objects of one lazily created root that survives scene loads, and each
 * holds the requested component. If the root is destroyed, Unity's overloaded null check succeeds
 * and Value builds a new one.
 */
using UnityEngine;

public class ECUpdateUIManager : MonoBehaviour
{
	public T CreateDialog<T>(string dialogName) where T : Component
	{
		GameObject dialog = new GameObject(dialogName);
		dialog.transform.parent = transform;
		return dialog.AddComponent<T>();
	}

	public void DestroyDialog(Component dialog)
	{
		Destroy(dialog.gameObject);
	}
}

public static class ECUpdateUIManagerInstance
{
	private static ECUpdateUIManager ms_value;

	public static ECUpdateUIManager Value
	{
		get
		{
			if (ms_value == null)
			{
				GameObject root = new GameObject("UpdateUI");
				Object.DontDestroyOnLoad(root);
				ms_value = root.AddComponent<ECUpdateUIManager>();
			}
			return ms_value;
		}
	}
}
