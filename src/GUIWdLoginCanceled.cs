/*
 * Offers a retry of the social login, whose callback does nothing, or dismissal. Both choices
 * destroy the popup right away.
 */
using UnityEngine;

public class GUIWdLoginCanceled : MonoBehaviour {

    public void LoginToGoogleServices(){
        Singleton<ManagerSocial>.instance.Login(Action, false);
        Destroy(gameObject);
    }

    void Action(bool success){
        
    }

    public void ContinueAnyway(){
        Destroy(gameObject);
    }
}
