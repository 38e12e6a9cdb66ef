/*
 * Switches a toggle between enabled and disabled palettes from GUIUtils. Enabled gives the border
 * and every label VerdeAguaOscuro, with the background in the enabled top and bottom colors.
 * Disabled gives the border the enabled top color, the labels GrisRebobinar and the background the
 * disabled colors.
 */
using UnityEngine;

public class GUIWdToogleState : MonoBehaviour {

    public UISprite spBorder;
    public UISprite spBackground;
    public UISprite spBackgroundDark;
    public UILabel[] lbText;

    public void Activate (bool activate) {
        if (activate) {
            spBorder.color = Singleton<GUIUtils>.instance.VerdeAguaOscuro;
            for(int i = 0, im = lbText.Length; i<im; ++i){
                lbText[i].color = Singleton<GUIUtils>.instance.VerdeAguaOscuro;
            }
            
            spBackground.color = Singleton<GUIUtils>.instance.settingEnabledDarkSpTop;
            spBackgroundDark.color = Singleton<GUIUtils>.instance.settingEnabledDarkSpBottom;
        } else {
            spBorder.color = Singleton<GUIUtils>.instance.settingEnabledDarkSpTop;
            for (int i = 0, im = lbText.Length; i < im; ++i) {
                lbText[i].color =  Singleton<GUIUtils>.instance.GrisRebobinar;
            }
            spBackground.color = Singleton<GUIUtils>.instance.settingDisabledDarkSpTop;
            spBackgroundDark.color = Singleton<GUIUtils>.instance.settingDisabledDarkSpBottom;
        }
    }
}
