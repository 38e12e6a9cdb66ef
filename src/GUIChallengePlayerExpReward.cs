using UnityEngine;

/// <summary>
/// Clase que controla la interafz que muetra la experiencia del jugador y su nivle actual
/// </summary>
public class GUIChallengePlayerExpReward : MonoBehaviour
{
    public UILabel lbExpAmount;
    public UILabel lbCurrentLvl;
    public UILabel lbNextLvl;
    public UISprite spFillProgres;
    public UISprite spFillShadow;

    #region Unity
    void OnEnable()
    {
        // The progress bar and its shadow get the same fill each time the panel is enabled.
        spFillShadow.fillAmount = spFillProgres.fillAmount = GetFillAmount();
    }
    #endregion

    float GetFillAmount()
    {
        return 0;
    }
}
