/*
 * Names a sprite after a car's ID. Initialize must run before UpdateGUI, or UpdateGUI logs an
 * error and returns.
 */
using UnityEngine;

public class GUISpCarIcon : MonoBehaviour {

    private UISprite spCarIcon;

    public void Initialize () {
        spCarIcon = GetComponent<UISprite>();
    }

    public void UpdateGUI (CarInfo carInfo) {
        if(spCarIcon == null){
            Logger.LogError("ERROR SPRITE NO ENCONTRADO", Color.red, gameObject);
            return;
        }
        // For a car with ID 3, the sprite name becomes "CarIcon3".
        spCarIcon.spriteName = "CarIcon" + carInfo.ID;
    }
}
