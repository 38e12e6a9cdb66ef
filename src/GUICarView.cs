/*
 * Adds a back-button action that returns to the main menu each time the view is enabled. It also
 * passes next and previous car requests on to the garage controller singleton.
 */
using UnityEngine;

public class GUICarView : MonoBehaviour
{
    private void OnEnable()
    {
        Singleton<BackButton>.instance.AddAction(BackButtonAction);
    }

    private void BackButtonAction()
    {
        GUIControllerMainMenu.instance.GoToMainMenu();
        gameObject.SetActive(false);
    }

    public void NextCar()
    {
        Logger.Log("NextCar");
        GUIControllerGarage.instance.NextCar();
    }
    
    public void PreviousCar()
    {
        Logger.Log("PreviousCar");
        GUIControllerGarage.instance.PreviousCar();
    }
}
