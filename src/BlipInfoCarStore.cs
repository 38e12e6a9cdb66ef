/*
 * Car store marker whose tap does nothing, not even selection or sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlipInfoCarStore : BlipInfo
{
    public POICarStoreInfo poiInfo;
    public Text background;

    public override void Click() 
    {
    }

    public override POIInfo GetPOIInfo()
    {
        return poiInfo;
    }
}
