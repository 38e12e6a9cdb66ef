/*
 * Holds a rank entry's name label, background and current-rank sprite, and calls UpdateGUI each
 * time the object is enabled.
 */
using UnityEngine;

public class GUIWdRankInfo : MonoBehaviour 
{
    [Header("GUI References")]
    public UILabel lbRankName;
    public UISprite spBackground;
    public UISprite spCurrentRank;

    void OnEnable ()
    {
        UpdateGUI();
    }

    private void UpdateGUI ()
    {
    }
}
