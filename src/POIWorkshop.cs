/*
 * Scene component carrying a workshop's serialized POI data and id prefix.
 */
using System;
using UnityEngine;

public class POIWorkshop : MonoBehaviour
{
	public POIWorkshopInfo poiInfo;
}

[Serializable]
public class POIWorkshopInfo : POIInfo
{
	public const string ID_PREFIX = "WORKSHOP_";
}
