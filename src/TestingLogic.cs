/*
 * Debug panel actions that change game state directly through the singleton managers. They grant
 * currencies, mark progress items and challenges done, shorten chronometers, unlock cars, toggle
 * ads and fake cloud data. Each progress and challenge helper keeps its own private cursor, so
 * successive calls mark entries in list order. Several actions end by loading a main scene.
 */
using System;
using UnityEngine;

public class TestingLogic : MonoBehaviour {

	public int dailyMission;
	public int experience;
	public int tier;

	public GameObject reporter;


    public UILabel lbAds;

    void OnEnable()
    {
        // lbAds is optional here; it is checked for null before it shows the debug ads flag.
        if (lbAds != null)
        {
            if (ManagerAds.debugFlagToShowAds)
            {
                lbAds.text = "Ads On";

            }
            else
            {
                lbAds.text = "Ads Off";
            }
        }
    }

    public void ChangeUser()
    {
        Singleton<ManagerSocial>.instance.ShowLeaderboard1();
    }

    public void EarnExp()
    {
    }

    int auxGas;
    public void VisitGasStation()
    {
        // auxGas moves forward on every call, even past the end of the list, so once every station
        // is visited further calls change nothing.
        if (auxGas < Singleton<ManagerPlayerProgress>.instance.gasStations.gasStationInfos.Count)
        {
            Singleton<ManagerPlayerProgress>.instance.gasStations.gasStationInfos[auxGas].visited = true;
        }
        auxGas ++;
    }


    GameObject reporterInstance;
    public void EnableDisableReporter()
    {
        // Only the first call instantiates the reporter prefab. Because this is Unity's null
        // check, an instance that was destroyed is created again.
        if (!reporterInstance)
        {
            reporterInstance = Instantiate(reporter);
        }

    }

    int auxPhoto;
    public void VisitPhoto()
    {
        // As in VisitGasStation, the cursor moves on every call and marks photos in list order.
        if (auxPhoto < Singleton<ManagerPlayerProgress>.instance.photos.photoInfos.Count)
        {
            Singleton<ManagerPlayerProgress>.instance.photos.photoInfos[auxPhoto].completed = true;
        }
        auxPhoto++;
    }

	int auxGymkana;
	public void CompleteGymkana()
	{
        // Unlike the gas and photo helpers, this cursor only moves when an entry was marked, so it
        // stops at the list's count; the sprint, search and radar helpers below work the same way.
        if (auxGymkana < Singleton<ManagerChallenge>.instance.gymkhanaChallengeInfo.Count)
        {
            Singleton<ManagerChallenge>.instance.gymkhanaChallengeInfo[auxGymkana].completed = true;
            auxGymkana++;
        }
	}

	int auxSprint;
	public void CompleteSprint()
	{
        if(auxSprint < Singleton<ManagerChallenge>.instance.sprintChallengeInfo.Count)
        {
            Singleton<ManagerChallenge>.instance.sprintChallengeInfo[auxSprint].completed = true;
            auxSprint++;
        }
	}

    int auxSearch;
    public void CompleteSearch()
    {
        if(auxSearch < Singleton<ManagerChallenge>.instance.searchChallengeInfo.Count)
        {
            Singleton<ManagerChallenge>.instance.searchChallengeInfo[auxSearch].completed = true;
            auxSearch++;
        }
    }

    int auxRadar;
    public void CompleteRadar()
    {
        if (auxRadar < Singleton<ManagerChallenge>.instance.radarChallengeInfo.Count)
        {
            Singleton<ManagerChallenge>.instance.radarChallengeInfo[auxRadar].completed = true;
            auxRadar++;
        }
    }

	public void EarnHard()
	{
		Singleton<ManagerBilling>.instance.Give (CurrencyType.HARD_CURRENCY, 10000);
	}

	public void EarnBlueprint()
	{
		// Gives 5 blueprints of the currency whose number matches the selected car's ID, for IDs 1
		// to 14; any other ID gives nothing.
		switch(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID)
		{
		case 1: Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_1, 5);
			break;
		case 2: Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_2, 5);
			break;
		case 3: Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_3, 5);
			break;
		case 4: Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_4, 5);
			break;
		case 5: Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_5, 5);
			break;
		case 6: Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_6, 5);
			break;
		case 7: Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_7, 5);
			break;
		case 8: Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_8, 5);
			break;
		case 9: Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_9, 5);
			break;
		case 10: Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_10, 5);
			break;
		case 11: Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_11, 5);
			break;
		case 12: Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_12, 5);
			break;
		case 13: Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_13, 5);
			break;
		case 14: Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_14, 5);
			break;
		}
	}

	public void lessHourTickets()
	{
        // Subtracts 3600 from the tickets chronometer, but any value of 3605 or less is set to 5
        // instead. Example: 4000 becomes 400, and 3000 becomes 5.
        if (Singleton<ManagerTickets>.instance.chronoTickets.data.timeLeft <= (3600 + 5))
        {
            Singleton<ManagerTickets>.instance.chronoTickets.data.timeLeft = 5;
        }
	    else
	    {
	        Singleton<ManagerTickets>.instance.chronoTickets.data.timeLeft -= 3600;
	    }
	}

    public void resetBlueprints()
    {
        Singleton<ManagerBluePrint>.instance.ReloadBlueprint();
        Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.GAME);


    }

    public void lessHourGacha()
    {
        // Same rule as lessHourTickets, applied to the gacha chronometer.
        if (Singleton<ManagerGacha>.instance.chronoController.data.timeLeft <= (3600 + 5))
        {
            Singleton<ManagerGacha>.instance.chronoController.data.timeLeft = 5;
        }
        else
        {
            Singleton<ManagerGacha>.instance.chronoController.data.timeLeft -= 3600;
        }
    }

    public void lessHourRoulette()
    {
        // Same rule again, applied to the roulette chronometer.
        if (Singleton<ManagerRoulette>.instance.chronoController.data.timeLeft <= (3600 + 5))
        {
            Singleton<ManagerRoulette>.instance.chronoController.data.timeLeft = 5;
        }
        else
        {
            Singleton<ManagerRoulette>.instance.chronoController.data.timeLeft -= 3600;
        }
    }

    public void lessHourDaily()
    {
        // Unlike the other hour helpers this one has no floor, so a value below 3600 becomes
        // negative.
        Singleton<ManagerDailyReward>.instance.chronoController.data.timeLeft-= 3600;
    }

    public void lessSecDaily()
    {
        Singleton<ManagerDailyReward>.instance.chronoController.data.timeLeft = 5;
    }

    public void RestartBundle()
    {
        // The waiting interval and both IAP chronometers are all set to 2 together.
        Singleton<IAPChronometer>.instance.chronoControllerWaiting.TIME_BETWEEN_ITEMS = 2;
        Singleton<IAPChronometer>.instance.chronoController.data.timeLeft = 2;
        Singleton<IAPChronometer>.instance.chronoControllerWaiting.data.timeLeft = 2;

    }


	public void EarnALL()
	{
		// Grants 10000 of hard currency, of tickets and of each of the 14 blueprint currencies.
		Singleton<ManagerBilling>.instance.Give (CurrencyType.HARD_CURRENCY, 10000);
		Singleton<ManagerBilling>.instance.Give (CurrencyType.TICKET_CURRENCY, 10000);
		Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_1, 10000);
		Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_2, 10000);
		Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_3, 10000);
		Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_4, 10000);
		Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_5, 10000);
		Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_6, 10000);
		Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_7, 10000);
		Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_8, 10000);
		Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_9, 10000);
		Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_10, 10000);
		Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_11, 10000);
		Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_12, 10000);
		Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_13, 10000);
		Singleton<ManagerBilling>.instance.Give (CurrencyType.BLUE_PRINT_14, 10000);
	}

	public void AddTicket()
	{
		// Uses the Price overload of Give, unlike the other grants here.
		Singleton<ManagerBilling>.instance.Give (new Price(5, CurrencyType.TICKET_CURRENCY));
	}

	public void AddCheckAds()
	{
	}

	public void RemoveCheckAds()
	{
	}

	public void NextDay()
	{
        Singleton<ManagerTime>.instance.LauncNewDay();
    }

	public void NextRank()
	{
		CarInfo car = Singleton<ManagerCarLoader>.instance.selectedCarInfo;
	}

    public void UnlockAllCars()
    {
        int idCar = 0;
        // Unlocks every car in the manager's list, then loads the main menu scene.
        foreach (CarInfo carInfo in Singleton<ManagerCarInfo>.instance.cars)
        {
            idCar--;
            Debug.Log(">>>>>>>>>>>>>>> TESTING LOGIC UnlockAllCars");
            carInfo.Unlock();
        }

        Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.MAIN_MENU);
    }

	public void UnlockCar(int id)
	{
		CarInfo car = Singleton<ManagerCarInfo>.instance.GetCarInfoById (id);
		Debug.Log (">>>>>>>>>>>>>>> TESTING LOGIC UnlockCar");
		car.Unlock();
	}

	public UILabel trafficNumerLabel;
	public void AddTrafficCar()
	{
		// Raises the traffic car count and shows the new value in trafficNumerLabel.
		Singleton<ManagerPlayerSettigns>.instance.numeroCochesTrafico++;
		trafficNumerLabel.text = "" + Singleton<ManagerPlayerSettigns>.instance.numeroCochesTrafico;

	}

	public void RemoveTrafficCar(int id)
	{
		Singleton<ManagerPlayerSettigns>.instance.numeroCochesTrafico--;

		// The count never goes below 1: from 1 it drops to 0 and is set back to 1.
		if (Singleton<ManagerPlayerSettigns>.instance.numeroCochesTrafico <= 0) 
			Singleton<ManagerPlayerSettigns>.instance.numeroCochesTrafico = 1;
		
		trafficNumerLabel.text = "" + Singleton<ManagerPlayerSettigns>.instance.numeroCochesTrafico;
	}

	public void TestingCloud()
	{
		// canReadData is turned on before the cloud controller is asked for fake data.
		Singleton<ManagerPlayerPrefs>.instance.cloudController.canReadData = true;
		Singleton<ManagerPlayerPrefs>.instance.cloudController.FakeNewDatas();
	}

	public void TestingCloudUser()
	{
		Singleton<ManagerPlayerPrefs> .instance.cloudController.FakeUserAccount();
	}

	public void ClearCloud()
	{
		Singleton<CloudManager>.instance.WriteData("", new TimeSpan(0));
	}

    public void TestingAds()
    {
        // Flips the static debug ads flag and shows its new state in lbAds.
        ManagerAds.debugFlagToShowAds = !ManagerAds.debugFlagToShowAds;
        if (ManagerAds.debugFlagToShowAds)
        {
            lbAds.text = "Ads On";

        }
        else
        {
            lbAds.text = "Ads Off";
        }
    }

    [Header("Challenges")]
    public ChallengeInfo challengeInfo;
    public void LoadChallenge()
    {
        // Sets the debug and goToChallenge flags and the challenge to run, then puts the car's
        // last interaction point at the challenge blip with no rotation. All of this happens
        // before the game scene loads, so it is in place when the scene starts.
        Singleton<ManagerChallenge>.instance.debugChallenges = true;
        Singleton<ManagerScenes>.instance.goToChallenge = true;
        Singleton<ManagerScenes>.instance.challengeInfo = challengeInfo;
        Singleton<ManagerCarLoader>.instance.lastPointInteractionable.position = Singleton<ManagerPOIInfo>.instance.GetBlipChallenge(challengeInfo).position;
        Singleton<ManagerCarLoader>.instance.lastPointInteractionable.rotation= Quaternion.identity;
        Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.GAME);
    }

    public void ResetChallenges()
    {
        // Sets the challenge chronometer's timeLeft to 10 rather than changing the challenges
        // themselves.
        Singleton<ManagerChallengeChronometer>.instance.chronoController.data.timeLeft = 10;
    }
}
