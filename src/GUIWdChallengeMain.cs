/*
 * One row of the challenge list. UpdateElementInfo fills in the name, icon and three prizes, and
 * the row selects itself when its index is 1. Selecting a row first unselects every row in the
 * parent panel. It then highlights this row and sends its car, challenge and prizes to the shared
 * detail panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIWdChallengeMain : MonoBehaviour 
{
	public GUIPnChallengeMain guiPnChallengeMain;
    public UILabel lbChallengeName;
    public UILabel icChallenge;
    public UISprite spBackground;
	int index;
    List<Prize> prizes;

    public GUIWdChallengePanelItem prize1;
    public GUIWdChallengePanelItem prize2;
    public GUIWdChallengePanelItem prize3;

    ChallengeInfo chInfo;
    int carId;
    public void UpdateElementInfo(int index, ChallengeInfo chInfo, int carId, GUIPnChallengeMain guiPnChallengeMain)
    {
		// A null challenge logs an error and leaves the row with whatever it showed before.
		if(chInfo == null) { Debug.LogError("Un challange Info de las 5 pruebas es nulo"); return;}

		this.index = index;
        this.chInfo = chInfo;
        this.carId = carId;

		lbChallengeName.text= Localization.Get(chInfo.challengeLocalizationKey);
		icChallenge.text = Singleton<GUIUtils> .instance.GetChallengeIconFromChallengeType(chInfo.challengeType);
		// The prize list must hold at least three entries for the three prize widgets.
		prizes = chInfo.slotsThimblerig.GetRoulettePrizeList ();

        prize1.UpdatePrizes(prizes[0]);
        prize2.UpdatePrizes(prizes[1]);
        prize3.UpdatePrizes(prizes[2]);

        if (index == 1)
        {
            ChallengeSelected(true);
        }
    }

	

    public void ChallengeSelected(bool first = false)
    {
        // This loop also unselects this row, which is then recoloured as selected below.
        foreach( GUIWdChallengeMain wd in guiPnChallengeMain.challengesArray)
        { wd.ChallengeUnselected();}
     
		icChallenge.color = lbChallengeName.color = Singleton<GUIUtils>.instance.MisionVerdeMuyBorde;
        
        spBackground.color = Singleton<GUIUtils>.instance.PhotoNotCollected;
        prize1.ItemSelected(true);
        prize2.ItemSelected(true);
        prize3.ItemSelected(true);
        guiPnChallengeMain.guiWdChallengePanelInfo.UpdateInfo(carId, chInfo, prizes);
    }

    public void ChallengeUnselected()
    {
		icChallenge.color = lbChallengeName.color = Singleton<GUIUtils>.instance.Blanco;

		// Unselected backgrounds alternate by index: odd rows get Negro and even rows GrisOscuro.
		// Index 0, the value before any fill, keeps its current colour.
		if (index == 0)
		{
		}
		else if(index%2 == 1)
		{
			spBackground.color = Singleton<GUIUtils>.instance.Negro;
		} 
		else
		{
			spBackground.color = Singleton<GUIUtils>.instance.GrisOscuro;
		}
		prize1.ItemSelected(false);
        prize2.ItemSelected(false);
        prize3.ItemSelected(false);
    }

}
