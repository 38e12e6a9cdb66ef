/*
 * Forwards a button press to the top bar's ShowGacha call.
 */
using UnityEngine;

public class OpenGachaButton : MonoBehaviour {
	public void ShowGacha(){
		GUIWdTopBar.instance.ShowGacha();
	}
}
