/*
 * Shows one radar checkpoint's name and the speed recorded there on two labels.
 */
using UnityEngine;

public class Gui_RadarPartialSpeedEntry : MonoBehaviour {

    public UILabel speedLabel;
    public UILabel checkpointLabel;

    public void UpdateSpeedLabel(float speed)
    {
        speedLabel.text = "" + speed;

    }

    public void UpdateSpeedLabel(string checkpointName, float speed)
    {
        checkpointLabel.text = checkpointName;
        UpdateSpeedLabel(speed);
    }

}
