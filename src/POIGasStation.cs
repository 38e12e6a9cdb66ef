/*
 * Scene component for a gas station POI. On editor Reset, it builds the id from the station number
 * (3 gives "POI_GASSTATION_3") and copies position and spawn data.
 */
using System;
using UnityEngine;

public class POIGasStation : MonoBehaviour
{
	public POIGasStationInfo poiInfo;

	private void Reset()
	{
		this.poiInfo.id = "POI_GASSTATION_" + this.poiInfo.number;
		this.poiInfo.position = transform.position;
		// Uses the first direct child tagged SpawnPoint; without one, the spawn point and rotation
		// keep their previous values.
		foreach (Transform child in transform)
		{
			if (child.tag == "SpawnPoint")
			{
				this.poiInfo.spawnPoint = child.position;
				this.poiInfo.rotation = child.rotation;
				break;
			}
		}
	}
}

[Serializable]
public class POIGasStationInfo : POIInfo
{
	public int number;
	public const string ID_PREFIX = "GASSTATION_";
}
