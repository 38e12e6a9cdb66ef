/*
 * Confirmation popup in a save-conflict flow. Init sets the texts for either keeping cloud or
 * keeping local data, and stores the cloud data to apply. Confirming either overwrites local prefs
 * from that stored data or pushes local data to the cloud. Declining returns to the conflict
 * panel, and the back button is bound to declining while the popup is enabled. Every outcome
 * destroys the popup.
 */
using UnityEngine;

public class GUIWdOverrideCloudData : MonoBehaviour {

    public UILabel lblMessageInfo;
    public UILabel lblButtonInfo;

    /// <summary>
    /// Cloud data applied on confirm; it is only read when isCloud is true.
    /// </summary>
    private PlayerPrefStore store;
    private bool isCloud;

    void OnEnable(){
        Singleton<BackButton>.instance.AddAction(NotOverrideData);
    }

    void OnDisable(){
        if(Singleton<BackButton>.instance != null){
            Singleton<BackButton>.instance.RemoveAction(NotOverrideData);
        }
    }

    /// <summary>
    /// Must be called before the confirm button is used, because OverrideDataFromCloud branches on
    /// isCloud.
    /// </summary>
    public void Init(PlayerPrefStore store, bool isCloud){
        this.store = store;
        this.isCloud = isCloud;
        if(isCloud){
            lblMessageInfo.text = Localization.Get("permission_progress_conflict_keep_cloud_description");
            lblButtonInfo.text = Localization.Get("permission_progress_conflict_keep_cloud_overwrite");
        }else{
            lblMessageInfo.text = Localization.Get("permission_progress_conflict_keep_local_description");
            lblButtonInfo.text = Localization.Get("permission_progress_conflict_keep_local_overwrite");
        }
    }

    public void OverrideDataFromCloud(){
        if(isCloud){
            Logger.Log("Sobreescribimos ");
            Singleton<ManagerPlayerPrefs>.instance.cloudController.OverritePlayerPrefs(store);
        }else{
            Logger.Log("Mantenemos y actualizamos la nube con copia local ");
            Singleton<ManagerPlayerPrefs>.instance.cloudController.OverriteCloudWithLocal();
        }
        Destroy(gameObject);
    }

    public void NotOverrideData(){
        Logger.Log("Descartamos posibilidad y volvemos al panel de conflicto");
        Singleton<ManagerPlayerPrefs>.instance.cloudController.ShowConflictData();
        Destroy(gameObject);
    }
}
