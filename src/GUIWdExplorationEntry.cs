/*
 * Base for progress rows: subclasses pass a total and an amount, which drive a label, a fill bar
 * and a completion tint.
 */
using UnityEngine;

public abstract class GUIWdExplorationEntry : MonoBehaviour
{
    public UILabel lbProgress;
    public UISprite spProgressBar;
    public UISprite spBackground;
    protected float normalizedProgress;

    protected virtual void UpdateGUI(int total, int amount)
    {
        // A total of 0 gives 0 instead of dividing by zero; 3 of 4 gives 0.75.
        normalizedProgress = total != 0 ? 1f * amount / total : 0f;

        if(amount >= total && total != 0)
        {
            spBackground.color = Singleton<GUIUtils>.instance.RojoPrincipal;
        }

        lbProgress.text = amount + " / " + total;
        spProgressBar.fillAmount = normalizedProgress;
    }
}
