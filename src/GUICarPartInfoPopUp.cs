/*
 * Builds a car-part information popup from NGUI labels, sprites and widgets assigned in the
 * inspector. The visible area switches between a sell button and a group of state widgets: upgrade
 * or replace, rank needed, and maximum rank. Close hides the popup. The message constants are
 * Spanish text. INSTALATION_INFO holds two positional slots, {0} for a tier and {1} for a rank, so
 * it needs two arguments when it is formatted.
 */
using UnityEngine;

public class GUICarPartInfoPopUp : MonoBehaviour
{
    // UI Constants
    private const string INFO_UPGRADE_AVAILABLE = "Puedes mejorar esta pieza o sustituirla por una mejor";
    private const string INSUFICCIENT_RANK_CAR = "Para mejorar o sustituir esta pieza, necesitas mejorar el rango del coche completando retos";
    private const string MAX_RANK_CAR_AND_PIECE = "Rango máximo adquirido";
    private const string INSTALATION_INFO = "Instalable en coches de Tier {0} a partir de Rango {1}";

    // GUI References

    [Header("GUI References")]
    public UILabel lbSell;

    public UILabel lbCarPartName;
    public UILabel lbUpdatePrize;
    public UILabel lbReplacePrize;
    public UILabel lbNeedRank;

    [Header("PartBox")]
    public UISprite spCarPartIcon;

    public UISprite spCarPartShadow;
    public UILabel icDots;
    public UISprite spBackgroundFrame;

    [Header("Part Info")]
    public UILabel lbTierInfo;

    public UISprite spTierShadow;
    public UILabel icTier;
    public UILabel lbRankInfo;
    public UISprite spRankShadow;
    public UILabel icRankcIcon;
    public UILabel[] rankStars;



    // Widgets diferentes casos
    [Header("Widgets diferentes casos")]
    public UIWidget wdUpgradeOrReplace;

    public UIWidget wdNeedRank;

    public UIWidget wdMaxRank;

    // Buttons references
    [Header("Buttons references")]
    public UIWidget wdSellButton;

    /// <summary>
    /// Method to update the GUI in the popUp.
    /// </summary>
    /// <param name="sellButton"></param>
    public void UpdateGUI(bool sellButton)
    {
    }

    /// <summary>
    /// Method to update the info in the PopUp.
    /// </summary>
    /// <param name="sellButton"></param>

    private void UpdateInfoMessage(bool sellButton)
    {
        // The sell button and the three state widgets never show together. Passing true shows only
        // the sell button. Passing false hides it and activates all three state widgets at once.
        NGUITools.SetActive(this.wdSellButton.gameObject, sellButton);

        NGUITools.SetActive(this.wdUpgradeOrReplace.gameObject, !sellButton);
        NGUITools.SetActive(this.wdNeedRank.gameObject, !sellButton);
        NGUITools.SetActive(this.wdMaxRank.gameObject, !sellButton);
    }

    public void Close()
    {
        // Close only deactivates this GameObject, and every field keeps its value. Reopening the
        // popup shows whatever was last set unless something updates it first.
        this.gameObject.SetActive(false);
    }
}
