/*
 * Workshop marker that, unless a top bar element is open, shows the workshop panel and sets the
 * car spawn point from its POI. For the two known workshop ids it also stores the matching entry
 * of the POI map list as the current workshop. It then sets the spawn point again from that entry,
 * keeping poiInfo as the POI argument.
 */
using UnityEngine;

public class BlipWorkshopInfo : BlipInfo
{
    public POIWorkshopInfo poiInfo;
    private bool lockMap;

    void OnEnable()
    {
        GUIWdTopBar.OnTopBarElementOpen += OnTopBarElementOpen;
    }

    void OnDisable()
    {
        GUIWdTopBar.OnTopBarElementOpen -= OnTopBarElementOpen;
    }

    void OnTopBarElementOpen(bool isOpen)
    {
        lockMap = isOpen;
    }

    public override void Click()
    {
        if (lockMap)
            return;

        guiPnMapController.ShowWorkshopInfo(poiInfo);
        Singleton<ManagerCarLoader>.instance.SetSpawnPoint(poiInfo.spawnPoint, poiInfo, poiInfo.rotation);
        // POI_WORKSHOP_1 maps to index 0 and POI_WORKSHOP_2 to index 1. Any other id keeps only
        // the spawn point set just above.
        switch(poiInfo.id)
        {
            case "POI_WORKSHOP_1":
                Singleton<ManagerPOIInfo>.instance.poisWorkshop = Singleton<ManagerPOIInfo>.instance.poisMap.poisWorkshopInfo[0];
                Singleton<ManagerCarLoader>.instance.SetSpawnPoint(Singleton<ManagerPOIInfo>.instance.poisMap.poisWorkshopInfo[0].spawnPoint, poiInfo, Singleton<ManagerPOIInfo>.instance.poisMap.poisWorkshopInfo[0].rotation);
                break;
            case "POI_WORKSHOP_2":
                Singleton<ManagerPOIInfo>.instance.poisWorkshop = Singleton<ManagerPOIInfo>.instance.poisMap.poisWorkshopInfo[1];
                Singleton<ManagerCarLoader>.instance.SetSpawnPoint(Singleton<ManagerPOIInfo>.instance.poisMap.poisWorkshopInfo[1].spawnPoint, poiInfo, Singleton<ManagerPOIInfo>.instance.poisMap.poisWorkshopInfo[1].rotation);
                break;
        }
        base.Click();
    }

    public override POIInfo GetPOIInfo()
    {
        return poiInfo;
    }
}
