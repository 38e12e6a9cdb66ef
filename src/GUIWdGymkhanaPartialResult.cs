using UnityEngine;

/// <summary>
/// Línea del panel de fin de gymkhana con los puntos de una habilidad (velocidad, derrape, salto...).
/// </summary>
public class GUIWdGymkhanaPartialResult : MonoBehaviour
{
    public UILabel lbValue;

    public void SetSkillValue(float value)
    {
        lbValue.text = value.ToString("N0", Singleton<GUIUtils>.instance.ci);
    }
}
