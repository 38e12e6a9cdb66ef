/*
 * Detail panel for the selected challenge: shows its icon, name, score and rewards, and starts it
 * for a ticket cost. Play chooses the car, then charges tickets through ManagerBilling. The
 * purchase callback _FastTravel sets scene and loader state and loads the game scene at the
 * challenge's blip. The start buttons follow the ticket balance through the currency-change event.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIWdChallengePanelInfo : MonoBehaviour 
{
    int carId;
    ChallengeInfo chInfo;
    
    public UILabel icChallenge;
    public UILabel lbChallengeName;
    public UILabel lbScore;
    public UIWidget wdStartOn;
	public UIWidget wdStartOff;

    public GUIWdInfoReward[] guiWdInfoReward;

    public void UpdateInfo(int carId, ChallengeInfo chInfo, List<Prize> prizes)
    {
        this.carId = carId;
        this.chInfo = chInfo;

        icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(chInfo.challengeType);
		lbChallengeName.text = Localization.Get(chInfo.challengeAuxName);
        lbScore.text = chInfo.GetChallengeScore ();
        int i = 0;
        // Each reward widget takes the prize at the same index, so prizes needs at least as many
        // entries as there are widgets.
        foreach (GUIWdInfoReward itemReward in guiWdInfoReward)
        {
            itemReward.UpdateItem(prizes[i]);
            i++;
        }
    }

    public void Play()
    {
        // A carId above 0 names a required car. A different, unlocked required car is selected and
        // paid for, while a locked one opens the deny popup. The same car, when locked, also opens
        // the deny popup. Otherwise an unlocked selected car is paid for, and a locked one is
        // replaced by the last entry of GetCars(true).
        if (carId > 0 && carId != Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID)
        {
            if (Singleton<ManagerCarInfo>.instance.GetCarInfoById(carId).IsUnlock())
            {
                Singleton<ManagerCarLoader>.instance.selectedCarInfo = Singleton<ManagerCarInfo>.instance.GetCarInfoById(carId);
                Singleton<ManagerBilling>.instance.Buy(_FastTravel, new Price[] { new Price(Singleton<EconomyManager>.instance.challengeDAO.GetTicketsSpendByChallenge(), CurrencyType.TICKET_CURRENCY) });
			 	// The start button stays hidden until UpdateRetryStatus runs again on a ticket
			 	// balance change.
			 	NGUITools.SetActive(wdStartOn.gameObject, false);
            }
            else
            {
                Singleton<ManagerPopUps>.instance.LaunchCarDeny(carId);
            }
        }
        else if (carId > 0 && carId == Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID && !Singleton<ManagerCarInfo>.instance.GetCarInfoById(carId).IsUnlock())
        {
            Singleton<ManagerPopUps>.instance.LaunchCarDeny(carId);
        }
        else if (Singleton<ManagerCarLoader>.instance.selectedCarInfo.IsUnlock())
        {
            Singleton<ManagerBilling>.instance.Buy(_FastTravel, new Price[] { new Price(Singleton<EconomyManager>.instance.challengeDAO.GetTicketsSpendByChallenge(), CurrencyType.TICKET_CURRENCY) });
			NGUITools.SetActive(wdStartOn.gameObject, false);     
        }
        else
        {
            CarInfo[] carInfoArray = Singleton<ManagerCarInfo>.instance.GetCars(true);
            // GetCars(true) must return at least one car, or this index is out of range.
            Singleton<ManagerCarLoader>.instance.selectedCarInfo = carInfoArray[carInfoArray.Length-1];
            Singleton<ManagerBilling>.instance.Buy(_FastTravel, new Price[] { new Price(Singleton<EconomyManager>.instance.challengeDAO.GetTicketsSpendByChallenge(), CurrencyType.TICKET_CURRENCY) });
			NGUITools.SetActive(wdStartOn.gameObject, false);
        }
    }

    void _FastTravel()
    {
        // enterAChallenge is set before the scene load, so further callback runs do nothing while
        // it stays true.
        if (!Singleton<ManagerChallenge>.instance.enterAChallenge)
        {
            Singleton<BackButton>.instance.enabled = false;
            Singleton<ManagerChallenge>.instance.enterAChallenge = true;
            Singleton<ManagerScenes>.instance.goToChallenge = true;
            Singleton<ManagerScenes>.instance.challengeInfo = chInfo;
            // The spawn position comes from the challenge's blip, and rotation is reset to
            // identity.
            Singleton<ManagerCarLoader>.instance.lastPointInteractionable.position = Singleton<ManagerPOIInfo>.instance.GetBlipChallenge(chInfo).position;
            Singleton<ManagerCarLoader>.instance.lastPointInteractionable.rotation = Quaternion.identity;
            Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.GAME);
        }
    }

    void OnEnable()
    {
		BillingEvents.OnCurrencyBalanceChanged += UpdateRetryStatus;
		// Refreshes at once, as if the ticket balance had just changed.
		UpdateRetryStatus(CurrencyType.TICKET_CURRENCY);
    }
    void OnDisable()
    {
		BillingEvents.OnCurrencyBalanceChanged -= UpdateRetryStatus;
    }

	void UpdateRetryStatus(CurrencyType currency )
	{
		if (currency == CurrencyType.TICKET_CURRENCY) {
			// A balance of 0 shows the off widget and hides the start button, and 1 or more does
			// the reverse. Changes to other currencies are ignored.
			NGUITools.SetActive (wdStartOff.gameObject, Singleton<ManagerBilling>.instance.GetBalance (CurrencyType.TICKET_CURRENCY) < 1);
			NGUITools.SetActive (wdStartOn.gameObject, Singleton<ManagerBilling>.instance.GetBalance (CurrencyType.TICKET_CURRENCY) > 0);
		}
	}

    public void GoToLeaderboard()
    {
        Singleton<ManagerChallenge>.instance.GoToLeaderboard(chInfo.challengeID);
	}

}
