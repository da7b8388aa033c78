/*
 * Replaces the text of labelN with NewLabelText each time changeLabelText is called.
 */
using UnityEngine;

public class changeLabel : MonoBehaviour {
	public UILabel labelN;
	public string NewLabelText;
	public void changeLabelText() {
		labelN.text=NewLabelText;
	}
}
