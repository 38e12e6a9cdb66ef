/*
 * Serializable record of one slot: two timers, the saved mission progress and a mission id.
 */
using UnityEngine;
using System;

[Serializable]
public class MissionSlotData
{
	public float timeWaitLeft;
	public float timeGameLeft;
	public MissionDataPrefs missionDataPrefs;
	public int missionId;
}
