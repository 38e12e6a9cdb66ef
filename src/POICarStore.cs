/*
 * Scene component carrying a car store's serialized POI data and id prefix.
 */
using System;
using UnityEngine;

public class POICarStore : MonoBehaviour
{
	public POICarStoreInfo poiInfo;
}

[Serializable]
public class POICarStoreInfo : POIInfo
{
	public const string ID_PREFIX = "CARSTORE_";
}
