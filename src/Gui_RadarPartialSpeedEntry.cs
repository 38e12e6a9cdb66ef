using UnityEngine;

public class Gui_RadarPartialSpeedEntry : MonoBehaviour {

    public UILabel speedLabel;

    public void UpdateSpeedLabel(float speed)
    {
        speedLabel.text = "" + speed;

    }

}
