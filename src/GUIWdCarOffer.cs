/*
 * Shows a discount offer's percentage and discounted price. Every frame it also updates a
 * countdown from the IAP chronometer, or shows dashes when ManagerTime reports no internet.
 */
using UnityEngine;

public class GUIWdCarOffer : MonoBehaviour
{
    public UILabel lbCrono;
    public UILabel lbDiscount;
    public UILabel lbDiscountPrize;

    public void UpdateGUI(CarDiscountOffer offer, Price discountPrize)
    {
        lbDiscount.text = offer.percentage + "";
        lbDiscountPrize.text = discountPrize.amount.ToString("N0", Singleton<GUIUtils>.instance.ci);
    }

    void Update()
    {
        if (!Singleton<ManagerTime>.instance.isInternetAvailable)
        {
            lbCrono.text = "--:--:--";
        }
        else
        {
            lbCrono.text = Converter.SecondsToHhMmSs(Singleton<IAPChronometer>.instance.chronoController.data.timeLeft, false);
        }
    }
}
