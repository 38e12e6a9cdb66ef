/*
 * Singleton that, on enable, takes the first workshop and first garage entries from the POI map
 * asset. It also finds the challenge POI whose cluster number matches a given challenge's.
 */
using System;
using UnityEngine;

public class ManagerPOIInfo: Singleton<ManagerPOIInfo> 
{
	public POIsMap poisMap;
	public POIWorkshopInfo poisWorkshop;
	public POIGarageInfo poisGarage;

	void OnEnable() {
		poisWorkshop = poisMap.poisWorkshopInfo[0];
		poisGarage = poisMap.poisGarageInfo[0];
	}

	public POIChallengeInfo GetBlipChallenge(ChallengeInfo challengeInfo) {
		return Array.Find(poisMap.poisChallengeInfo.ToArray(), x => x.cluster == challengeInfo.cluster);
	}
}
