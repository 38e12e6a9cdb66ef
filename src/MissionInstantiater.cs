/*
 * Builds the scene's mission objects from data at start-up. Start asks the economy manager's
 * mission DAO for the records of each mission type and clones the matching prefab under that
 * type's parent once per record. It then collects the resulting components into typed lists. Those
 * lists are given to the MissionsManager on this same GameObject, which Awake caches. Only after
 * every list is assigned is the manager's Init called. The private Instantiate overload does the
 * per-record work: it clones, re-parents, picks the component by the record's mission type, names
 * the clone and attaches the record.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionInstantiater : MonoBehaviour
{
	#region INSPECTOR_VARIABLES
	
	/// <summary>
	/// One prefab per mission type, cloned once for each record of that type. The prefab has to
	/// carry the Mission subclass that the Instantiate switch looks up for that type; otherwise
	/// GetComponent finds nothing and attaching missionData fails.
	/// </summary>
	[Header("Prefab references")]
	public GameObject prefabMissionDriven;
	public GameObject prefabMissionDrift;
	public GameObject prefabMissionPhoto;
	public GameObject prefabMissionJump;
	public GameObject prefabMissionJumpAtOnce;
	public GameObject prefabMissionJumpCounter;
	public GameObject prefabMissionCustomizeCar;
	public GameObject prefabMissionDestroyLampPosts;
	public GameObject prefabMissionScratchCount;
	public GameObject prefabMissionJumpTruck;
	public GameObject prefabMissionJumpDoughnut;
	public GameObject prefabMissionJumpTubePlatform;
	public GameObject prefabMissionSpeedLimitTime;
	public GameObject prefabMissionCompleteChallengeCount;
	public GameObject prefabMissionBullEyeCount;
	public GameObject prefabMissionBullEyeRewardCount;
	public GameObject prefabMissionBurnoutTimeAtOnce;
	public GameObject prefabMissionRepairCar;
	
	/// <summary>
	/// Each clone is re-parented under the container given for its type, so all instances of one
	/// type end up together under the same parent.
	/// </summary>
	[Header("Parents to instantiate")]
	public GameObject parentDriven;
	public GameObject parentDrift;
	public GameObject parentPhoto;
	public GameObject parentJump;
	public GameObject parentJumpAtOnce;
	public GameObject parentJumpCounter;
	public GameObject parentCustomizeCar;
	public GameObject parentDestroyLampPosts;
	public GameObject parentMissionScratchCount;
	public GameObject parentMissionsJumpTruck;
	public GameObject parentMissionsJumpDoughnut;
	public GameObject parentMissionsJumpTubePlatform;
	public GameObject parentMissionsSpeedLimitTime;
	public GameObject parentMissionsCompleteChallengeCount;
	public GameObject parentMissionBullEyeCount;
	public GameObject parentMissionBullEyeRewardCount;
	public GameObject parentMissionBurnoutTimeAtOnce;
	public GameObject parentMissionRepairCar;

	#endregion
	
	// COMPONENTS
	private MissionsManager manager;
	
	/// <summary>
	/// Caches the MissionsManager, which must sit on this same GameObject. Awake runs before this
	/// object's Start, so the reference is ready when the lists are handed over.
	/// </summary>
	void Awake ()
	{
		// GetComponent searches only this GameObject, not its parents or children.
		manager = GetComponent<MissionsManager>();
	}

	/// <summary>
	/// Runs once, after Awake, and relies on EconomyManager.instance and its missionDAO already
	/// being set up.
	/// </summary>
	void Start ()
	{
		// All records are fetched up front, one array per mission type. The loops read each
		// array's Length, so a type with no records simply produces an empty list.
		MissionData[] drivenMissions = EconomyManager.instance.missionDAO.GetMissionsDataByType(MissionType.DRIVEN_DISTANCE);
		MissionData[] driftMissions = EconomyManager.instance.missionDAO.GetMissionsDataByType(MissionType.DRIFT_DISTANCE);
		MissionData[] photoCounterMissions = EconomyManager.instance.missionDAO.GetMissionsDataByType(MissionType.PHOTO_COUNTER);
		MissionData[] jumpTimeMissions = EconomyManager.instance.missionDAO.GetMissionsDataByType(MissionType.JUMP_TIME);
		MissionData[] jumpTimeAtOnceMissions = EconomyManager.instance.missionDAO.GetMissionsDataByType(MissionType.JUMP_TIME_AT_ONCE);
		MissionData[] jumpCountMissions = EconomyManager.instance.missionDAO.GetMissionsDataByType(MissionType.JUMP_COUNT);
		MissionData[] customizeCarMissions = EconomyManager.instance.missionDAO.GetMissionsDataByType(MissionType.CUSTOMIZE_CAR);
		MissionData[] destroyLampPost = EconomyManager.instance.missionDAO.GetMissionsDataByType(MissionType.DESTROY_BREAKABLES);
		MissionData[] speedLimitTimeMissions = EconomyManager.instance.missionDAO.GetMissionsDataByType(MissionType.SPEED_LIMIT_TIME);
		MissionData[] scratchCounter = EconomyManager.instance.missionDAO.GetMissionsDataByType(MissionType.SCRATCH_COUNT);
		MissionData[] jumpTruckMissions = EconomyManager.instance.missionDAO.GetMissionsDataByType(MissionType.JUMP_TRUCK);
		MissionData[] jumpDoughnutMissions = EconomyManager.instance.missionDAO.GetMissionsDataByType(MissionType.JUMP_DOUGHNUT);
		MissionData[] jumpTubePlatformMissions = EconomyManager.instance.missionDAO.GetMissionsDataByType(MissionType.JUMP_TUBE_PLATFORM);
		MissionData[] completeChallengeCountMissions = EconomyManager.instance.missionDAO.GetMissionsDataByType(MissionType.COMPLETE_CHALLENGE_COUNT);
		MissionData[] bullEyeCountMissions = EconomyManager.instance.missionDAO.GetMissionsDataByType(MissionType.BULLEYE_COUNT);
		MissionData[] bullEyeRewardCountMissions = EconomyManager.instance.missionDAO.GetMissionsDataByType(MissionType.BULLEYE_REWARD_COUNT);
		MissionData[] burnoutTimeAtOnceMissions = EconomyManager.instance.missionDAO.GetMissionsDataByType(MissionType.BURNOUT_TIME_AT_ONCE);
		MissionData[] repairCarMissions = EconomyManager.instance.missionDAO.GetMissionsDataByType(MissionType.REPAIR_CAR);

		// Each loop clones one prefab per record in the order the DAO returned them. It casts the
		// returned Mission to the concrete type of its list. The cast holds only while each
		// record's own mission type matches the type that was queried, because the switch picks
		// the component from data.mission.
		List<MissionDriveDistance> drivenMissionsList = new List<MissionDriveDistance>();
		for(int i = 0, iter = drivenMissions.Length; i < iter; i++)
		{
			// The string of positional arguments must pair data, prefab and parent of the same
			// type; swapping a prefab or parent here changes where and from what the clones are
			// built.
			drivenMissionsList.Add((MissionDriveDistance)Instantiate(drivenMissions[i], prefabMissionDriven, parentDriven));
		}

		List<MissionDriftDistance> driftMissionsList = new List<MissionDriftDistance>();
		for(int i = 0, iter = driftMissions.Length; i < iter; i++)
		{
			driftMissionsList.Add((MissionDriftDistance)Instantiate(driftMissions[i], prefabMissionDrift, parentDrift));
		}

		List<MissionPhotoCount> photoCounterMissionsList = new List<MissionPhotoCount>();
		for(int i = 0, iter = photoCounterMissions.Length; i < iter; i++)
		{
			photoCounterMissionsList.Add((MissionPhotoCount)Instantiate(photoCounterMissions[i], prefabMissionPhoto, parentPhoto));
		}

		List<MissionJumpTotalTime> jumpTimeMissionsList = new List<MissionJumpTotalTime>();
		for(int i = 0, iter = jumpTimeMissions.Length; i < iter; i++)
		{
			jumpTimeMissionsList.Add((MissionJumpTotalTime)Instantiate(jumpTimeMissions[i], prefabMissionJump, parentJump));
		}

		List<MissionJumpTimeAtOnce> jumpTimeAtOnceMissionsList = new List<MissionJumpTimeAtOnce>();
		for(int i = 0, iter = jumpTimeAtOnceMissions.Length; i < iter; i++)
		{
			jumpTimeAtOnceMissionsList.Add((MissionJumpTimeAtOnce)Instantiate(jumpTimeAtOnceMissions[i], prefabMissionJumpAtOnce, parentJumpAtOnce));
		}

		List<MissionJumpCount> jumpCountMissionsList = new List<MissionJumpCount>();
		for(int i = 0, iter = jumpCountMissions.Length; i < iter; i++)
		{
			jumpCountMissionsList.Add((MissionJumpCount)Instantiate(jumpCountMissions[i], prefabMissionJumpCounter, parentJumpCounter));
		}

		List<MissionCustomizeCar> customizeCarMissionsList = new List<MissionCustomizeCar>();
		for(int i = 0, iter = customizeCarMissions.Length; i < iter; i++)
		{
			customizeCarMissionsList.Add((MissionCustomizeCar)Instantiate(customizeCarMissions[i], prefabMissionCustomizeCar, parentCustomizeCar));
		}

		// DESTROY_BREAKABLES records use the lamp-post prefab and parent and are stored as
		// MissionDestroyObject, which counts only reports whose integer part equals the record's
		// auxiliarValue.
		List<MissionDestroyObject> destroyLampPostList = new List<MissionDestroyObject>();
		for(int i = 0, iter = destroyLampPost.Length; i < iter; i++)
		{
			destroyLampPostList.Add((MissionDestroyObject)Instantiate(destroyLampPost[i], prefabMissionDestroyLampPosts, parentDestroyLampPosts));
		}

		List<MissionSpeedLimitTime> speedLimitTimeMissionList = new List<MissionSpeedLimitTime>();
		for(int i = 0, iter = speedLimitTimeMissions.Length; i < iter; i++)
		{
			speedLimitTimeMissionList.Add((MissionSpeedLimitTime)Instantiate(speedLimitTimeMissions[i], prefabMissionSpeedLimitTime, parentMissionsSpeedLimitTime));
		}

		List<MissionScratchCount> scratchCounterList = new List<MissionScratchCount>();
		for(int i = 0, iter = scratchCounter.Length; i < iter; i++)
		{
			scratchCounterList.Add((MissionScratchCount)Instantiate(scratchCounter[i], prefabMissionScratchCount, parentMissionScratchCount));
		}

		List<MissionJumpTruck> jumpTruckMissionList = new List<MissionJumpTruck>();
		for(int i = 0, iter = jumpTruckMissions.Length; i < iter; i++)
		{
			jumpTruckMissionList.Add((MissionJumpTruck)Instantiate(jumpTruckMissions[i], prefabMissionJumpTruck, parentMissionsJumpTruck));
		}

		List<MissionJumpDoughnut> jumpDoughnutMissionList = new List<MissionJumpDoughnut>();
		for(int i = 0, iter = jumpDoughnutMissions.Length; i < iter; i++)
		{
			jumpDoughnutMissionList.Add((MissionJumpDoughnut)Instantiate(jumpDoughnutMissions[i], prefabMissionJumpDoughnut, parentMissionsJumpDoughnut));
		}

		List<MissionJumpTubePlatform> jumpTubePlatformMissionList = new List<MissionJumpTubePlatform>();
		for(int i = 0, iter = jumpTubePlatformMissions.Length; i < iter; i++)
		{
			jumpTubePlatformMissionList.Add((MissionJumpTubePlatform)Instantiate(jumpTubePlatformMissions[i], prefabMissionJumpTubePlatform, parentMissionsJumpTubePlatform));
		}

		List<MissionCompleteChallengeCount> completeChallengeCountMissionList = new List<MissionCompleteChallengeCount>();
		for(int i = 0, iter = completeChallengeCountMissions.Length; i < iter; i++)
		{
			completeChallengeCountMissionList.Add((MissionCompleteChallengeCount)Instantiate(completeChallengeCountMissions[i], prefabMissionCompleteChallengeCount, parentMissionsCompleteChallengeCount));
		}

		List<MissionBullEyeCount> bullEyeCountMissionList = new List<MissionBullEyeCount>();
		for(int i = 0, iter = bullEyeCountMissions.Length; i < iter; i++)
		{
			bullEyeCountMissionList.Add((MissionBullEyeCount)Instantiate(bullEyeCountMissions[i], prefabMissionBullEyeCount, parentMissionBullEyeCount));
		}

		List<MissionBullEyeRewardCount> bullEyeRewardCountMissionList = new List<MissionBullEyeRewardCount>();
		for(int i = 0, iter = bullEyeRewardCountMissions.Length; i < iter; i++)
		{
			bullEyeRewardCountMissionList.Add((MissionBullEyeRewardCount)Instantiate(bullEyeRewardCountMissions[i], prefabMissionBullEyeRewardCount, parentMissionBullEyeRewardCount));
		}

		List<MissionBurnoutTimeAtOnce> burnoutTimeAtOnceMissionList = new List<MissionBurnoutTimeAtOnce>();
		for(int i = 0, iter = burnoutTimeAtOnceMissions.Length; i < iter; i++)
		{
			burnoutTimeAtOnceMissionList.Add((MissionBurnoutTimeAtOnce)Instantiate(burnoutTimeAtOnceMissions[i], prefabMissionBurnoutTimeAtOnce, parentMissionBurnoutTimeAtOnce));
		}

		List<MissionRepairCar> repairCarMissionList = new List<MissionRepairCar>();
		for(int i = 0, iter = repairCarMissions.Length; i < iter; i++)
		{
			repairCarMissionList.Add((MissionRepairCar)Instantiate(repairCarMissions[i], prefabMissionRepairCar, parentMissionRepairCar));
		}
		
		// The manager receives these list objects directly, one field per type, and all of them
		// are set before Init is called below.
		manager.drivenDistanceMissions = drivenMissionsList;
		manager.driftDistanceMissions = driftMissionsList;
		manager.photoCounterMissions = photoCounterMissionsList;
		manager.jumpTimeMissions = jumpTimeMissionsList;
		manager.jumpTimeAtOnceMissions = jumpTimeAtOnceMissionsList;
		manager.jumpCountMissions = jumpCountMissionsList;
		manager.customizeCarMissions = customizeCarMissionsList;
		manager.destroyLampPost = destroyLampPostList;
        manager.speedLimitTimeMissions = speedLimitTimeMissionList;
        manager.scratchCounter = scratchCounterList;
        manager.jumpTruckMissions = jumpTruckMissionList;
        manager.jumpDoughnutMissions = jumpDoughnutMissionList;
        manager.jumpTubePlatformMissions = jumpTubePlatformMissionList;
        manager.completeChallengeCountMissions = completeChallengeCountMissionList;
        manager.bullEyeCountMissions = bullEyeCountMissionList;
        manager.bullEyeRewardCountMissions = bullEyeRewardCountMissionList;
        manager.burnoutTimeAtOnceMissions = burnoutTimeAtOnceMissionList;
        manager.repairCarMissions = repairCarMissionList;
       		// Called last, once the manager holds every list built above.
       		manager.Init();
	}

	/// <summary>
	/// Clones a mission prefab for one record and returns its Mission component with the record
	/// attached. The calls in Start pick this overload because their first argument is a
	/// MissionData. The call inside, with a GameObject, position and rotation, resolves to
	/// UnityEngine.Object.Instantiate instead.
	/// </summary>
	private Mission Instantiate(MissionData data, GameObject prefabMission, GameObject parent)
	{
		// The clone spawns at this object's world position with identity rotation.
		GameObject go = Instantiate(prefabMission, transform.position, Quaternion.identity);
		// SetParent with a single argument keeps the world position, so the clone stays where it
		// spawned while moving under the parent.
		go.transform.SetParent(parent.transform);
		
		// Starts as null and is set by exactly one branch of the switch below.
		Mission mission = null;
		
		// The component is chosen from the record's own mission type, independently of which
		// prefab was passed in, so the two must agree. For example, a DRIFT_DISTANCE record looks
		// up MissionDriftDistance on whatever prefab it was cloned from.
		switch (data.mission)
		{
		    case MissionType.DRIVEN_DISTANCE:
				mission = go.GetComponent<MissionDriveDistance>();
		        break;
		
		    case MissionType.DRIFT_DISTANCE:
				mission = go.GetComponent<MissionDriftDistance>();
		        break;
		
		    case MissionType.PHOTO_COUNTER:
				mission = go.GetComponent<MissionPhotoCount>();
		        break;
		
		    case MissionType.JUMP_TIME:
				mission = go.GetComponent<MissionJumpTotalTime>();
		        break;
		
		    case MissionType.JUMP_TIME_AT_ONCE:
				mission = go.GetComponent<MissionJumpTimeAtOnce>();
		        break;
		
		    case MissionType.JUMP_COUNT:
				mission = go.GetComponent<MissionJumpCount>();
		        break;
		
            case MissionType.CUSTOMIZE_CAR:
                mission = go.GetComponent<MissionCustomizeCar>();
                break;

            case MissionType.DESTROY_BREAKABLES:
                mission = go.GetComponent<MissionDestroyObject>();
                break;

			case MissionType.SPEED_LIMIT_TIME:
				mission = go.GetComponent<MissionSpeedLimitTime>();
				break;

            case MissionType.SCRATCH_COUNT:
                mission = go.GetComponent<MissionScratchCount>();
                break;

			case MissionType.JUMP_TRUCK:
				mission = go.GetComponent<MissionJumpTruck>();
				break;

			case MissionType.JUMP_DOUGHNUT:
				mission = go.GetComponent<MissionJumpDoughnut>();
				break;

			case MissionType.JUMP_TUBE_PLATFORM:
				mission = go.GetComponent<MissionJumpTubePlatform>();
				break;

			case MissionType.COMPLETE_CHALLENGE_COUNT:
				mission = go.GetComponent<MissionCompleteChallengeCount>();
				break;

			case MissionType.BULLEYE_COUNT:
				mission = go.GetComponent<MissionBullEyeCount>();
				break;

			case MissionType.BULLEYE_REWARD_COUNT:
				mission = go.GetComponent<MissionBullEyeRewardCount>();
				break;

			case MissionType.BURNOUT_TIME_AT_ONCE:
				mission = go.GetComponent<MissionBurnoutTimeAtOnce>();
				break;

			case MissionType.REPAIR_CAR:
				mission = go.GetComponent<MissionRepairCar>();
				break;
				
			// Any mission type without a case above is looked up as MissionDriftDistance.
			default:
				mission = go.GetComponent<MissionDriftDistance>();
		        break;
		}

		// Names the clone from type and id. A DRIFT_DISTANCE record with id 7 becomes
		// DRIFT_DISTANCE_7, which tells instances of one type apart under their shared parent.
		go.name = data.mission.ToString() + "_" + data.id;
		// The record is attached only after the component is found. The Mission subclasses read
		// targetValue and auxiliarValue from it when progress is reported.
		mission.missionData = data;

		// Returned as the base type; each loop in Start casts it to the concrete type of its list.
		return mission;
	}
}
