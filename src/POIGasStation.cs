using System;
using UnityEngine;

public class POIGasStation : MonoBehaviour
{
	public POIGasStationInfo poiInfo;

	private void Reset()
	{
		this.poiInfo.id = "POI_GASSTATION_" + this.poiInfo.number;
		this.poiInfo.position = base.transform.position;
		foreach (Transform transform in base.transform)
		{
			if (transform.tag == "SpawnPoint")
			{
				this.poiInfo.spawnPoint = transform.position;
				this.poiInfo.rotation = transform.rotation;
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
