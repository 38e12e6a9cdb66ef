/*
 * One color swatch in the workshop grid: it shows the color plus its price, applied, selected and
 * default markers, and reports clicks through a static event that GUIControllerWorkshop subscribes
 * to. Inicialice or InicialiceDefault must run before Refresh, since Refresh reads colorInfo.
 */
using UnityEngine;

public class GUIWdWorkshopColor : MonoBehaviour
{
    public UISprite spColor;
    public UIWidget wdSelectedColor;

    public UIWidget wdPrice;
    public UILabel lblPrice;

    public UIWidget wdCurrent;  //Esta usando el color
    public UIWidget wdDefault;      //Es este color el de defecto

    public ColorInfo colorInfo;
    /// <summary>
    /// Kept so Refresh can reapply the default badge.
    /// </summary>
    private bool isDefault = false;

    private GUIAudioButton audioButton;

    void Awake()
    {
        audioButton = GetComponent<GUIAudioButton>();
    }

    public static event WorkShopBackgroundPicked OnWorkShopBackgroundPicked;

    public void Clicked()
    {
        if (OnWorkShopBackgroundPicked != null)
            OnWorkShopBackgroundPicked(this);
    }

    public void Inicialice(ColorInfo colorInfo)
    {
        this.colorInfo = colorInfo;
        PaintBackgroundSprite();
        wdDefault.gameObject.SetActive(false);
        isDefault = false;
    }

    public void InicialiceDefault(ColorInfo colorInfo)
    {
        Inicialice(colorInfo);
        wdDefault.gameObject.SetActive(true);
        isDefault = true;
    }

    public void UnSelect()
    {
        wdSelectedColor.gameObject.SetActive(false);
    }

    public void Select()
    {
        wdSelectedColor.gameObject.SetActive(true);
    }

    /// <summary>
    /// Redraws the markers. The car's applied color shows the current marker, unpaid colors show
    /// the price, and others show neither. The swatch equal to selectedColor gets the selection
    /// marker and adopts that instance as its colorInfo. A default swatch hides the price and
    /// reapplies its default badge.
    /// </summary>
    public void Refresh(ColorInfo selectedColor, ColorInfo lastColor)
    {
        wdCurrent.gameObject.SetActive(false);
        wdPrice.gameObject.SetActive(false);
        wdSelectedColor.gameObject.SetActive(false);

        if (colorInfo.Equals(lastColor))  //Esta aplicado en el coche
        {
            wdCurrent.gameObject.SetActive(true);
            wdPrice.gameObject.SetActive(false);
            audioButton.guiAudioClip = GUIAudioClip.neutralClic;
        }
        else if (colorInfo.status == PurchaseStatus.NotPurchase)
        {
            wdPrice.gameObject.SetActive(true);
            lblPrice.text = colorInfo.price.ToString("N0", Singleton<GUIUtils>.instance.ci);
            audioButton.guiAudioClip = GUIAudioClip.neutralClic;
        }
        else
        {
            wdPrice.gameObject.SetActive(false);
            audioButton.guiAudioClip = GUIAudioClip.neutralClic;
        }

        if (selectedColor != null && colorInfo.Equals(selectedColor))
        {
            wdSelectedColor.gameObject.SetActive(true);
            colorInfo = selectedColor;
        }
        else
        {
            wdSelectedColor.gameObject.SetActive(false);
        }

        if (isDefault)
        {
            wdPrice.gameObject.SetActive(false);
            InicialiceDefault(colorInfo);
        }
    }

    private void PaintBackgroundSprite()
    {
        // Glass materials use one shared sprite tinted with the high material's color at full
        // opacity; other materials use a sprite named after the material.
        string path = colorInfo.material.name;

        if (path.Contains("Glass"))
        {
            spColor.spriteName = "M_GlassColor_00";

            Color newColor = colorInfo.material.materialHigh.color;
            newColor.a = 1f;

            spColor.color = newColor;
        }
        else
        {
            spColor.spriteName = path;
        }
    }
}
