/*
 * Fills the challenge info widget for a clicked point and starts the ticket-paid trip there.
 * UpdateGUI looks up the challenge, its required car, its prizes and its best score. FastTravel
 * pays tickets through billing, switching the selected car when the challenge needs a different
 * unlocked car. The paid callback marks the challenge as entered, stores the challenge and
 * position for the scene manager, and hands over to the map controller's FastTravel with the game
 * scene selected.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIWdChallenge : MonoBehaviour
{
	public UILabel lbTitle;
	public UILabel lbScore;
	public UILabel lbScoreTitle;
	public UILabel icTrial;

	#region Tickets
	[Header("Tickets")]
	public UILabel lbTickets;
	public UILabel icTickets;
	#endregion

	#region Map Controller
	[Header("Map Controller")]
	public GUIPnMapController guiPnMapController;
	#endregion

	#region References Coche Necesario
	[Header("Referencias CocheNecesario")]
	private int carId;
	#endregion

	#region Referencias Premios
	[Header("Referencias Premios")]
	public GUIWdInfoReward[] guiWdInfoReward;
	#endregion

	private ChallengeInfo chInfo;

	private POIChallengeInfo poiInfo;

	/// <summary>
	/// Blocks repeat purchases. It is set before Buy and then replaced by Buy's return value, so it
	/// stays set only when Buy returns true.
	/// </summary>
	private bool flagOneTime = false;

	public void UpdateGUI( POIChallengeInfo ClickPoiInfo )
	{
		poiInfo = ClickPoiInfo;

		chInfo = ManagerChallenge.instance.FindChallengeInfoInstance (poiInfo.challengeType, poiInfo.challengeID);

		lbTitle.text = Localization.Get(chInfo.challengeLocalizationKey) + " " + Localization.Get(chInfo.challengeAuxName);
		icTrial.text = GUIUtils.instance.GetChallengeIconFromChallengeType (chInfo.challengeType);

		carId = ManagerChallengeChronometer.instance.managerData.availablesChallenges[chInfo.playerPrefsKey];

		List<Prize> prizes = chInfo.slotsThimblerig.GetRoulettePrizeList();

		// Fills the reward widgets in order with one prize each, so the prize list must have at
		// least as many entries as there are widgets.
		int counter = 0;
		foreach(GUIWdInfoReward wdInfoReward in guiWdInfoReward)
		{
			wdInfoReward.UpdateItem(prizes[counter]);
			counter++;
		}

		//Seteamos el precio
		if( ManagerBilling.instance.GetBalance(CurrencyType.TICKET_CURRENCY) <= 0)
		{
			lbTickets.color = icTickets.color = GUIUtils.instance.GrisDeseleccionado;
		}
		else
		{
			lbTickets.color = icTickets.color = GUIUtils.instance.Blanco;
		}

		lbScore.text = chInfo.GetChallengeScore();

		switch(ClickPoiInfo.challengeType)
		{
			// Radar and sprint show a best time, and every other type shows a best score.
			case ChallengeType.Radar:
			case ChallengeType.Sprint:
			lbScoreTitle.text = Localization.Get("events_best_time");
			break;
			default:
			lbScoreTitle.text = Localization.Get("events_score_best");
			break;
		}

	}

	public void FastTravel()
	{
		// For example, if car 5 is required while car 3 is current, car 5 must be unlocked. A
		// locked car opens the deny pop-up instead of starting a purchase.
		if( carId > 0 && carId != GarageCarsManager.currentCarId)
		{
			if ( ManagerCarInfo.instance.GetCarInfoById( carId, false ).IsUnlock() )
			{
				// Outside the game scene the selected car is switched before paying. In the game
				// scene it is switched only in GoChallengeWithAnotherCar, after the purchase
				// callback.
				if(ManagerScenes.instance.GetCurrentMainScene() != MainScene.GAME && !flagOneTime )
				{
					flagOneTime = true;
					ManagerCarLoader.instance.selectedCarInfo = ManagerCarInfo.instance.GetCarInfoById( carId , false );
			
					flagOneTime = ManagerBilling.instance.Buy(new DoPurchase(_FastTravel), new Price(EconomyManager.instance.challengeDAO.GetTicketsSpendByChallenge(), CurrencyType.TICKET_CURRENCY));
				}
				else if ( !flagOneTime )
				{
					flagOneTime = true;
					flagOneTime = ManagerBilling.instance.Buy(new DoPurchase( GoChallengeWithAnotherCar ), new Price(EconomyManager.instance.challengeDAO.GetTicketsSpendByChallenge(), CurrencyType.TICKET_CURRENCY));
				}

			}
			else 
			{
				ManagerPopUps.instance.LaunchCarDeny ( carId );
			}	

		}
		else if(!flagOneTime)
		{
			flagOneTime = true;
			flagOneTime = ManagerBilling.instance.Buy(new DoPurchase(_FastTravel), new Price(EconomyManager.instance.challengeDAO.GetTicketsSpendByChallenge(), CurrencyType.TICKET_CURRENCY));
		}
			
	}

	void GoChallengeWithAnotherCar()
	{
		ManagerCarLoader.instance.selectedCarInfo = ManagerCarInfo.instance.GetCarInfoById( carId , false );
		_FastTravel ();
	}

	void _FastTravel ()
	{
		// enterAChallenge stops the challenge from being entered twice.
		if( !ManagerChallenge.instance.enterAChallenge )
		{
			ManagerChallenge.instance.enterAChallenge = true;

			BackButton.instance.enabled = false;
			ManagerScenes.instance.goToChallenge = true;
			ManagerScenes.instance.challengeInfo = chInfo;
			
			// The challenge's position becomes the spawn point, with no rotation.
			ManagerCarLoader.instance.lastPointInteractionable.position = poiInfo.position;
			ManagerCarLoader.instance.lastPointInteractionable.rotation = Quaternion.identity;
			
			guiPnMapController.selectedMainScene = MainScene.GAME;
			guiPnMapController.FastTravel ();
		}
	}

	public void GoToLeaderboard()
	{
		ManagerChallenge.instance.GoToLeaderboard( chInfo.challengeID);
	}


}
