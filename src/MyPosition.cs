/*
 * Shows the player's position as a blinking blip. Init anchors the Blip1 either to the selected
 * car's transform or, when a current POI and a blips controller exist, to the fixed position of
 * that POI's blip. Update pulses the alpha of the icon and background texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyPosition : MonoBehaviour {
	public BlipsControllerMap blipsMapController;
	private BlipInfo myBlipInfoPosition;
	[Header ("GUIReferences")]
	public Text icon;
	public Text background;
	private Color colorIcon, colorBackground;

	private Blip1 myBlip;
	
	void Awake () {
	}

	public void Init () {
		myBlip = GetComponent<Blip1>();
		colorIcon = icon.color;
		colorBackground = background.color;
		POIInfo myPOIInfoPosition = Singleton<ManagerCarLoader>.instance.currentPOIInfo;
		if (myPOIInfoPosition == null || blipsMapController == null) {
			// Posición de nuestro coche
			myBlip.target = Singleton<ManagerCarLoader>.instance.selectedCarTransform;
		} else {
			// This branch expects the controller to find a blip whose POI id matches the current
			// POI; clearing target pins the blip to the copied position.
			myBlipInfoPosition = blipsMapController.GetCurrenBlipInfoPosition ();
			myBlip.target = null;
			myBlip.position = myBlipInfoPosition.GetComponent<Blip1>().position;
		}
	}
	
	// Update is called once per frame
	void Update () {
		Color newIconColor = icon.color;
		Color newBackgroundColor = background.color;
		// PingPong on unscaled time ramps alpha from 0 to 1 and back every two seconds, even while
		// the game is paused; at 1.5 s alpha is 0.5.
		newIconColor.a = Mathf.Lerp (0f, 1f, Mathf.PingPong (Time.unscaledTime, 1f));
		newBackgroundColor.a = Mathf.Lerp (0f, 1f, Mathf.PingPong (Time.unscaledTime, 1f));
		icon.color = newIconColor;
		background.color = newBackgroundColor;
	}
}
