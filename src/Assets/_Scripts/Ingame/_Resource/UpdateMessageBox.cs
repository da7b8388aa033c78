/*
 * Only when enumerated, Pop builds a dialog under the update UI root, shows the message in a new
 * label, logs it as a warning and yields once.
 */
using System.Collections;
using UnityEngine;

public class UpdateMessageBox : MonoBehaviour
{
	public enum MessageBoxType
	{
		None
	}

	public UILabel messageText;

	public static IEnumerable Pop(string message, MessageBoxType type)
	{
		UpdateMessageBox box = ECUpdateUIManagerInstance.Value.CreateDialog<UpdateMessageBox>("UpdateMessageBox");
		box.messageText = box.gameObject.AddComponent<UILabel>();
		box.messageText.text = message;
		Debug.LogWarning("UpdateMessageBox: " + message);
		yield return null;
	}
}
