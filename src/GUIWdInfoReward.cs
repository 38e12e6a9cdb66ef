/*
 * Fills one reward card from a prize: the amount label, the card sprite and colour for each prize
 * type, and the blueprint car or gold icon.
 */
using UnityEngine;

public class GUIWdInfoReward : MonoBehaviour
{
    public UISprite spCard;
    public UISprite spCar;
	public UISprite spGold;
    public UILabel lbAmount;

    public void UpdateItem(Prize roulettePrice)
    {
        // "N0" formats with no decimals and grouping from GUIUtils' culture; for example, 1500
        // becomes "x1,500" where that culture groups with commas.
        lbAmount.text = "x"+roulettePrice.amount.ToString("N0", Singleton<GUIUtils>.instance.ci);

        switch (roulettePrice.prizeType)
        {
            case RoulettePrizeType.BLUE_PRINT:
                spCard.spriteName = "SpCardBluePrint";
                lbAmount.color = Singleton<GUIUtils>.instance.AzulT1;
                spCar.spriteName = Singleton<GUIUtils>.instance.GetBluePrintFromCurrencyType(roulettePrice.currencyType);
                break;
            case RoulettePrizeType.HARD_CURRENCY:
                spCard.spriteName = "SpDailyCardBase";
				lbAmount.color = Singleton<GUIUtils>.instance.hardCurrencyIconL;
                break;
            case RoulettePrizeType.TICKETS_X:
                spCard.spriteName = "SpTicketsCardBase";
				lbAmount.color = Singleton<GUIUtils>.instance.PhotoNotCollected;
                break;
            // A refill replaces the numeric amount with localized text.
            case RoulettePrizeType.TICKETS_REFILL:
                spCard.spriteName = "SpTicketsCardBase";
                lbAmount.color = Singleton<GUIUtils>.instance.PhotoNotCollected;
                lbAmount.text = Localization.Get("tickets_refill");
                break;
        }
		// The car sprite shows only for blueprints and gold only for hard currency. Types not in
		// the switch keep the card sprite and colour from the previous call.
		NGUITools.SetActive(spCar.gameObject, roulettePrice.prizeType == RoulettePrizeType.BLUE_PRINT );
		NGUITools.SetActive(spGold.gameObject,roulettePrice.prizeType == RoulettePrizeType.HARD_CURRENCY );
    }
}
