/*
 * Joins a CarInfo to its CarColorConfiguration. Load stores the car and reloads its colours, and
 * Save persists them. The Set* methods change only the colorInfo held in memory, so nothing is
 * written until Save is called. The serializable classes below hold the hood and rim parts, their
 * positions, and the saved part ids.
 */
using System;
using UnityEngine;

public class CarVisualConfiguration : MonoBehaviour
{
    public CarColorConfiguration colorConfiguration;

    [Header("References to Car Components")]
    CarInfo carInfo;

    /// <summary>
    /// Stores the car before the private Load, because LoadColors reads its ID.
    /// </summary>
    public void Load(CarInfo carInfo)
    {
        this.carInfo = carInfo;
        Load();
    }

    public void Save()
    {
        colorConfiguration.SaveColors();
    }

    void Load()
    {
        colorConfiguration.LoadColors(carInfo);
    }




    public void SetBodyColor(ColorInfo colorInfo)
    {
        colorConfiguration.colorInfo.bodyColor = colorInfo;
    }

    public void SetRimsColor(ColorInfo colorInfo)
    {
        colorConfiguration.colorInfo.rimColor = colorInfo;
    }
    public void SetWindowColor(ColorInfo colorInfo)
    {
        colorConfiguration.colorInfo.windowColor = colorInfo;
    }
}
[System.Serializable]
public class VisualPartsPositions
{
    public Transform hoodPosition;
    public Transform[] rimPositions;
}
[System.Serializable]
public class CarVisualParts
{
    public GameObject hood;
    public GameObject Rims;
}

[System.Serializable]
public class CarVisualsPlayerPrefs
{
    /// <summary>
    /// The hood and rim ids both start at 1.
    /// </summary>
    public int hoodID = 1;
    public int rimID = 1;
}
