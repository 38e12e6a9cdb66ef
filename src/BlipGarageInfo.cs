/*
 * Garage marker that, unless a top bar element is open, shows the garage panel, sets the car spawn
 * point from its POI and then records the selection through the base click.
 */
using UnityEngine;

public class BlipGarageInfo : BlipInfo
{
    public POIGarageInfo poiInfo;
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

        guiPnMapController.ShowGarageInfo(poiInfo);
        // The spawn point and rotation come from the POI data itself.
        Singleton<ManagerCarLoader>.instance.SetSpawnPoint(poiInfo.spawnPoint, poiInfo, poiInfo.rotation);
        base.Click();
    }

    public override POIInfo GetPOIInfo()
    {
        return poiInfo;
    }
}
