using System;

/// <summary>
/// Estado guardado de una misión en su slot: estado, progreso y premio asignado.
/// </summary>
[Serializable]
public class MissionDataPrefs
{
    public MissionState state;
    public float currentValue;
    public Price rewardData;
}
