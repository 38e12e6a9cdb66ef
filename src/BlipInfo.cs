/*
 * Base for tappable map markers. Subclasses handle the tap, then call Click here to record the
 * selection and play the click sound, and they expose their POI data.
 */
using UnityEngine;

public abstract class BlipInfo: MonoBehaviour {

    [Header("GUI References")]
    public GUIPnMapController guiPnMapController;
    public string spriteName;
    public MainScene mainScene;

    public virtual void Click() 
    {
        // The old selection is kept before it is overwritten.
        guiPnMapController.previousSelectedBlip = guiPnMapController.selectedBlip;
        guiPnMapController.selectedBlip = this;
        guiPnMapController.selectedMainScene = mainScene;
        Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.neutralClic);
    }

    public abstract POIInfo GetPOIInfo();
}
