/*
 * Passes the caller's handler straight to the OK button, so the window holds no action logic of
 * its own.
 */
using UnityEngine;

public class GUIWdFirstCarBought : MonoBehaviour {

	public GenericButton okButton;

	public void SetButtonFunction(GenericButton.ButtonFunctionDelegate buttonFunction) {
		okButton.SetButtonFunction(buttonFunction);
	}
}
