/*
 * Scene component for a challenge POI. On editor Reset, it takes the cluster from the last
 * underscore-separated part of the object's name and uses the object's position for both position
 * and spawn point.
 */
using System;
using UnityEngine;

public class POIChallenge : MonoBehaviour
{
	public POIChallengeInfo poiInfo;

	private void Reset()
	{
		string[] split = name.Split (new char[]{ '_' });
		// A name ending in "_7" gives cluster 7; a non-numeric ending leaves 0.
		int.TryParse (split [split.Length - 1], out poiInfo.cluster);
		poiInfo.position = transform.position;
		poiInfo.spawnPoint = transform.position;
	}
}

[Serializable]
public class POIChallengeInfo : POIInfo
{
	public int cluster;
	public int ir;
	public ChallengeType challengeType;
	public int challengeID;
}
