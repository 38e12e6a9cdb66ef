/*
 * Gas station marker that, unless a top bar element is open, opens the gas station panel with an
 * interaction point at the POI's spawn point. On enable it looks up the station's progress data,
 * using the POI number as a string.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlipInfoGasStation : BlipInfo
{
    public POIGasStationInfo poiInfo;
    private GasStationInfo myGasStation;
	private bool lockMap;

    public void OnEnable()
    {
        GUIWdTopBar.OnTopBarElementOpen += OnTopBarElementOpen;
        myGasStation = Singleton<ManagerPlayerProgress>.instance.gasStations.GetGasStationInfoById(poiInfo.number.ToString());
        gameObject.SetActive(true);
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

        // The point carries only the spawn position; no other field is set here.
        PointInteractionable po = new PointInteractionable();
        po.position = poiInfo.spawnPoint;
        guiPnMapController.ShowGasStationInfo(poiInfo, po);
        base.Click();
    }

    public override POIInfo GetPOIInfo()
    {
        return poiInfo;
    }
}
