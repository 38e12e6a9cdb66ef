/*
 * Scene component carrying a garage's serialized POI data and id prefix.
 */
using System;
using UnityEngine;

public class POIGarage : MonoBehaviour
{
	public POIGarageInfo poiInfo;
}

[Serializable]
public class POIGarageInfo : POIInfo
{
	public const string ID_PREFIX = "GARAGE_";
}
