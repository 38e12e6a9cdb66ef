/*
 * Singleton that gives access to the Photos and GasStations components on the same GameObject,
 * along with a photo reward and a challenge flag.
 */
using UnityEngine;

public class ManagerPlayerProgress : Singleton<ManagerPlayerProgress>
{
    #region Parametros
    [HideInInspector]
    public bool ReduceRewardForChallenge;
    [Header("Reward Photo")]
    public PhotoReward reward;
    #endregion

    #region "Getter & Setters"

    public Photos photos
    {
        get;
        set;
    }

    public GasStations gasStations
    {
        get;
        set;
    }

    #endregion

    #region "Funciones Unity"
    /// <summary>
    /// References are fetched on enable, so they stay null until this object is first enabled.
    /// </summary>
    private void OnEnable()
    {
        photos = GetComponent<Photos>();
        gasStations = GetComponent<GasStations>();
    }
    #endregion
}
