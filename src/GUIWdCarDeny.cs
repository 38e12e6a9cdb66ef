/*
 * A popup that shows a car's icon and offers to open the garage on that car. It adds its close
 * action to the back button when enabled and removes that action before destroying itself. Outside
 * the main menu it asks the scene manager to go to the garage with the car. Inside the main menu
 * it shows the car, switches the top bar to challenges and opens the garage directly.
 */
using UnityEngine;

public class GUIWdCarDeny : MonoBehaviour {

    public UISprite spCarIcon;
    public UIWidget wdButtonGarage;
	int carId;

    void OnEnable()
    {
		Singleton<BackButton> .instance.AddAction (ClosePopUp);
    }

	public void UpdateInfo(int carId){
		this.carId = carId;
		// The sprite name is built from the id; for example, 7 gives "CarIconAlpha_7".
		spCarIcon.spriteName = "CarIconAlpha_" + carId;
	}

	public void GoToGarage(){
		if (Singleton<ManagerScenes>.instance.GetCurrentMainScene() != MainScene.MAIN_MENU) 		{
			Singleton<ManagerScenes>.instance.GoToGarage (carId);
		} else {
			// If either instance is missing, nothing happens and the popup stays open.
			if (GUIControllerMainMenu.instance && GUIWdTopBar.instance) {
				GUIControllerMainMenu.instance.garageCarsManager.ShowCarWithID (carId);
				GUIWdTopBar.instance.ShowChallenges ();
				GUIControllerMainMenu.instance.GoToGarage ();
				ClosePopUp();
			}
		}
	}

	public void ClosePopUp(){
		Singleton<BackButton>.instance.RemoveAction( ClosePopUp );
        Destroy (this.gameObject);
	}
}
