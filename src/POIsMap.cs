/*
 * Asset holding the world's POI data as one list per kind; other managers index into these lists,
 * taking the first garage and workshop entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class POIsMap : ScriptableObject {
	public List<POIGasStationInfo> poisGasStationInfo = new List<POIGasStationInfo> ();
	public List<POIChallengeInfo> poisChallengeInfo = new List<POIChallengeInfo> ();
	public List<POIGarageInfo> poisGarageInfo = new List<POIGarageInfo> ();
	public List<POIWorkshopInfo> poisWorkshopInfo = new List<POIWorkshopInfo> ();
}
