/*
 * Serializable base data for every point of interest: position, spawn point, spawn rotation and
 * string id.
 */
using System;
using UnityEngine;

[Serializable]
public abstract class POIInfo {
	public Vector3 position;
	public Vector3 spawnPoint;
	public Quaternion rotation;
	public string id;
	public const string COMMON_PREFIX = "POI_";
}
