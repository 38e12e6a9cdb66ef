/*
 * Tints a prize frame and icon with the color for the prize's currency type. When selected, both
 * switch to MisionVerdeMuyBorde, and deselecting restores the cached currency color.
 */
using UnityEngine;

public class GUIWdChallengePanelItem : MonoBehaviour {

    public UISprite prizeFrame;
    public UILabel prizeIcon;

    /// <summary>
    /// UpdatePrizes caches this so ItemSelected(false) can restore the currency color. Before
    /// UpdatePrizes runs, it holds the default value.
    /// </summary>
    GUIUtils.IconAndColor lastIconAndColor;

    public void UpdatePrizes (Prize roulettePrice) {
        lastIconAndColor = Singleton<GUIUtils>.instance.GetCurrencyIconAndColor(roulettePrice.prizeType);
        prizeIcon.text = lastIconAndColor.icon;
        prizeFrame.color = lastIconAndColor.color;
        prizeIcon.color = lastIconAndColor.color;
    }

    public void ItemSelected (bool selected) {
        Color colorIcon;
        if(selected){
            colorIcon = Singleton<GUIUtils>.instance.MisionVerdeMuyBorde;
            prizeFrame.color = colorIcon;
            prizeIcon.color = colorIcon;
        }else{
            colorIcon = lastIconAndColor.color;
            prizeFrame.color = colorIcon;
            prizeIcon.color = colorIcon;
        }
    }
}
