using UnityEngine;

public class GUIWdSearchPartialScore : MonoBehaviour {

    /// <summary>
    /// Background del mensaje que indica el acumulado de encontrados/extraviados
    /// </summary>
    public UISprite spBackground;
    /// <summary>
    /// Label that represents the score of this instance on the challenge
    /// </summary>
    public UILabel lbScore;

    #region
    /// <summary>
    /// Start logic
    /// </summary>
    /// <param name="score">Score.</param>
    public void Init(float score)
    {
        // Zero takes the red branch and shows "0" with no sign. Positive values get an explicit
        // "+" (3 shows as "+3"). Negative values already carry "-" from ToString.
        if (score > 0)
        {
            //Verde
            spBackground.gradientBottom = GUIUtils.instance.VerdeSearchReward;
            lbScore.text = "+" + score;
        }
        else
        {
            //Rojo
            spBackground.gradientBottom = GUIUtils.instance.RojoPrincipal;
            lbScore.text = score.ToString();
        }
    }

    /// <summary>
    /// The call inside passes an argument, so it resolves to the inherited Object.Destroy and
    /// removes this GameObject, not this method.
    /// </summary>
    public void Destroy()
    {
        Destroy(gameObject);
    }
    #endregion
}
