using UnityEngine;

/// <summary>
/// Colores de una pestaña del panel de progreso: resaltada mientras está pulsada.
/// </summary>
public class GUIwdProgressButtonColors : MonoBehaviour {
    public UISprite spBackground;
    public UILabel lbText;

    public void ColorBottonPressed()
    {
        spBackground.color = Singleton<GUIUtils>.instance.RojoPrincipal;
        lbText.color = Singleton<GUIUtils>.instance.Blanco;
    }

    public void ColorBottonUnpressed()
    {
        spBackground.color = Singleton<GUIUtils>.instance.Negro;
        lbText.color = Singleton<GUIUtils>.instance.GrisDeseleccionado;
    }
}
