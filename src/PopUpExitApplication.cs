/*
 * Exit-confirmation popup. While enabled, it registers its close action with the back-button
 * handler; on disable, it hands the back button back to the main menu if one exists.
 */
using UnityEngine;

public class PopUpExitApplication : MonoBehaviour {

    void OnEnable()
    {
        Singleton<BackButton>.instance.AddAction(ClosePopUpAction);
    }

    void OnDisable()
    {
        if (GUIControllerMainMenu.instance != null)
        {
            GUIControllerMainMenu.instance.RegisterBackButtonAction();
        }
    }

    public void CloseApplication()
    {
        Application.Quit();
    }

    public void ClosePopUp()
    {
        Singleton<BackButton>.instance.ExecuteBackButtonAction();
    }

    public void ClosePopUpAction()
    {
        gameObject.SetActive(false);
    }
}
