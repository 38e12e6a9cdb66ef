/*
 * Holds inspector references for a car-trials entry row and for a car-trials panel; neither class
 * has behaviour of its own.
 */
using UnityEngine;

public class GUICarTrialsInfoEntry : MonoBehaviour
{
    [Header("GUI References")]
    public UILabel lbName;
    public UILabel lbProgress;
    public UISprite spProgressBar;
    public UISprite spBackground;
    public UISprite spBackgroundBar;
}

public class GUIPnCarTrialsInfo : MonoBehaviour
{
    [Header("GUI References")]
    public UIWidget wdTutorialInfo;
}
