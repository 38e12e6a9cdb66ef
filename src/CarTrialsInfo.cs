/*
 * Empty component, plus a serializable record holding four current trial values.
 */
using UnityEngine;

public class CarTrialsInfo : MonoBehaviour
{
}


[System.Serializable]
public class CarTrialsProgress
{
    public float CURRENT_TIME_DRIVE;
    public float CURRENT_TIME_DRIFT;
    public int CURRENT_WRENCHES;
    public int CURRENT_VISUAL_UPGRADES;
}
