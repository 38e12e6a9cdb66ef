using UnityEngine;

/// <summary>
/// El coche que se ve en el garaje como botón: al tocarlo, si es del jugador, se sale a conducirlo.
/// </summary>
public class CarButton : MonoBehaviour {
    [HideInInspector]
    public CarInfo carInfo;

    void OnClick()
    {
        if (carInfo.IsUnlock())
            GUIControllerGarage.instance.GoToGame();
    }
}
