using UnityEngine;

/// <summary> clas workder for notify roulette call </summary>
public class GUIWdNotifyRoulette : MonoBehaviour {
    public UIWidget wdCloseButton;
    /// <summary>
    /// True once the back action has been removed, so Close does not remove it twice.
    /// </summary>
    bool backbuttonFlag = false;
	// Use this for initialization
	void Start () {
        Singleton<BackButton>.instance.AddAction(this.Close);
    }
	
	/// <summary> When the user click Roulette </summary>
	public void GoToRoulette(){
        // Removed before launching the roulette, so the back button no longer targets this popup.
        Singleton<BackButton>.instance.RemoveAction(this.Close);
        backbuttonFlag = true;
        Singleton<ManagerRoulette>.instance.LaunchRoulette();
		Close();
	}
	
	/// <summary> When the user click in close </summary>
	public void Close(){
        if (!backbuttonFlag)
            Singleton<BackButton>.instance.RemoveAction(this.Close);
        backbuttonFlag = false;
        Destroy(this.gameObject);
	}
}
