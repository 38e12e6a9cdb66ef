using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// Models the current state of the challenge chronometer
/// ChallengeId a guardar en PlayerPrefs
/// </summary>
[Serializable]
public class _ManagerChallengeChronometer
{
    /// <summary>
    /// Only the arrays survive JsonUtility, which does not serialize Dictionary. challengeIds and
    /// carIds are parallel: index i pairs a challenge key with its car id, and -1 means no car is
    /// required.
    /// </summary>
    public Dictionary<string, int> _availablesChallenges = new Dictionary<string, int>();
    public string[] challengeIds = new string[0];
    public int[] carIds = new int[0];

    public Dictionary<string, int> availablesChallenges
    {
        get
        {
            // The dictionary is rebuilt lazily from the arrays when it is empty. Null ids
            // (unfilled slots) are skipped. Dictionary.Add throws on a duplicate key, so ids must
            // be unique.
            if (_availablesChallenges == null || _availablesChallenges.Count == 0)
            {
                _availablesChallenges = new Dictionary<string, int>();
                for (int i = 0, length = challengeIds.Length; i < length; i++)
                {
                    if (challengeIds[i] != null)
                    {
                        _availablesChallenges.Add(challengeIds[i], carIds[i]);
                    }
                }
            }
            return _availablesChallenges;
        }
    }

    /// <summary>
    /// The new arrays hold null and 0 until AddChallenge fills each slot.
    /// </summary>
    public void Clear(int sizeChallenge)
    {
        _availablesChallenges.Clear();
        challengeIds = new string[sizeChallenge];
        carIds = new int[sizeChallenge];

    }
}

/// <summary>
/// Manager challenge chronometer.
/// Ésta clase se utiliza para tener control sobre los challenges que es posible acceder dentro del juego.
/// Define también cada cuanto se desbloquean los challenges.
/// La idea es que el juego nos desbloquee parcialmente el contenido que hay en una zona, para que el jugador tenga que irse a estar
/// en otra zona mientras se le desbloquea ese contenido.
/// 
/// La estructura de desbloqueo de challenges es de la siguiente manera
/// State 1: Ninguno de todos los challenges de la zona está desbloqueado
/// State 2: Algunos de los challenges de la zona estan desbloqueados
/// State 3: Todos los challenges de la zona están desbloqueados
/// </summary>
public class ManagerChallengeChronometer : Singleton<ManagerChallengeChronometer>, ITimeable
{
    /// <summary>
    /// Delegate que sirve para informar que se han desbloqueadao el contenido de una zona
    /// </summary>
    public static ChallengesAvailableReloadCallBack OnChallengesAvailableReload;

    public _ManagerChallengeChronometer managerData = new _ManagerChallengeChronometer();

    /// <summary>
    /// El tiempo es entre cada desbloqueo
    /// </summary>
    public float TIME_BETWEEN_CHARGE;

    /// <summary>
    /// La idea es haber definido en CHALLENGES_BETWEEN_CHARGE cuantos challenges se muestran por desbloqueo
    /// y tambien en CHALLENGES_ZONES_DEFINED cada cuantos desbloqueos los challenges serán distintos de los anteriores
    /// Esto significa que el jugador no verá los mismo challenges hasta que no se completen estos
    /// </summary>
    int CHALLENGES_BETWEEN_CHARGE;
    int CHALLENGES_ZONES_DEFINED;

    /// <summary>
    /// These defaults are replaced by the economy configuration in Load.
    /// </summary>
    int CHALLENGE_NUMBER_NONE = 2;
    int CHALLENGE_NUMBER_NOT_OWNER_CAR = 2;
    int CHALLENGE_NUMBER_OWNER_CAR = 1;

    /// <summary>
    /// Object que se encarga del funcionamiento del manager
    /// </summary>
    public ChronometerItemsController chronoController;

    string KEY_PLAYER_PREFS
    {
        get
        {
            return Application.bundleIdentifier + "_ManagerChallengeChronometer";
        }
    }

    #region Unity
    void OnEnable()
    {
        AutoLoad.OnAutoLoadSignal += Load;
        ManagerPlayerPrefs.OnStopSave += OnStopSave;
    }

    void OnDisable()
    {
        AutoLoad.OnAutoLoadSignal -= Load;
        ManagerPlayerPrefs.OnStopSave -= OnStopSave;
    }

    void Start()
    {
        Load();
    }
    #endregion

    /// <summary>
    /// Suma a el tiempo a el controlador de pasos de tiempo
    /// Cada paso de tiempo representa un cambio de los challenges visibles
    /// </summary>
    /// <param name="timeAmount">Time amount.</param>
    public void AddTime(double timeAmount)
    {
        // Challenges are reselected only when the controller reports that a full step has elapsed.
        if (chronoController.AddTime(timeAmount))
        {
            ReloadChallenge();
            chronoController.Reload();
        }
    }

    /// <summary>
    /// Reload challenges to unlock
    /// </summary>
    void ReloadChallenge()
    {
        // One slot is created per challenge to unlock. CHALLENGES_BETWEEN_CHARGE is none + owner +
        // not owner, for example 2 + 1 + 2 = 5.
        managerData.Clear(CHALLENGES_BETWEEN_CHARGE);
        List<int> clusterSelected = new List<int>();

        CarInfo[] carUserOwner = Singleton<ManagerCarInfo>.instance.GetCars(true);
        if (carUserOwner == null || carUserOwner.Length == 0)
        {
            // A player with no cars falls back to the first car, so owner-car slots always have a
            // car to require.
            carUserOwner = new CarInfo[] { Singleton<ManagerCarInfo>.instance.GetCarInfoById(ManagerCarInfo.firstCar, false) };
        }
        CarInfo[] carCollection = Singleton<ManagerCarInfo>.instance.GetCars(false);

        // Challenges with cluster 0 or less never take part in the rotation.
        ChallengeInfo[] challenges = Array.FindAll(Singleton<ManagerChallenge>.instance.challenges.ToArray(), x => x.cluster > 0);
        List<ChallengeInfo> challengesSelectedAux = new List<ChallengeInfo>();
        for (int i = 0, length = CHALLENGES_BETWEEN_CHARGE; i < length; i++)
        {
            // Prefer challenges from clusters not picked yet. When none remain, any challenge not
            // already picked is used.
            ChallengeInfo[] challAux = Array.FindAll(challenges, x => !clusterSelected.Contains(x.cluster) && !challengesSelectedAux.Contains(x));
            if (challAux.Length > 0)
            {
                ChallengeInfo chSelected = challAux[AxesRandom.Range(0, challAux.Length)];
                challengesSelectedAux.Add(chSelected);
                clusterSelected.Add(chSelected.cluster);
            }
            else
            {
                ChallengeInfo[] chAuxAux = Array.FindAll(challenges, x => !challengesSelectedAux.Contains(x));
                if (chAuxAux != null)
                {
                    ChallengeInfo chSelected = chAuxAux[AxesRandom.Range(0, chAuxAux.Length)];
                    challengesSelectedAux.Add(chSelected);
                    clusterSelected.Add(chSelected.cluster);
                }
                else
                {
                    Logger.LogError("No se puede configurar bien los challenges a salir porque no hay challenge suficiente");
                }
            }

            // After the pick at index CHALLENGES_ZONES_DEFINED, the cluster exclusion restarts, so
            // later picks may repeat a cluster.
            if (i == CHALLENGES_ZONES_DEFINED)
            {
                clusterSelected.Clear();
            }
        }
        // count is the next free slot in the parallel arrays. Slots are filled in this order:
        // no-car, owner car, other car. The three loops add up to the array size.
        int count = 0;

        //Challenge en los cuales no se necesita auto para desbloquear
        for (int i = 0, length = CHALLENGE_NUMBER_NONE; i < length; i++)
        {
            int index = AxesRandom.Range(0, challengesSelectedAux.Count);
            // -1 marks a challenge that needs no car.
            count = AddChallenge(challengesSelectedAux[index], -1, count);
            // Removing each picked challenge keeps any challenge from filling two slots.
            challengesSelectedAux.RemoveAt(index);
        }

        //Challenge en los cuales se necesita el auto que tiene en su propiedad el jugador para desbloquear
        for (int i = 0, length = CHALLENGE_NUMBER_OWNER_CAR; i < length; i++)
        {
            int index = AxesRandom.Range(0, challengesSelectedAux.Count);
            count = AddChallenge(challengesSelectedAux[index], carUserOwner[AxesRandom.Range(0, carUserOwner.Length)].ID, count);
            challengesSelectedAux.RemoveAt(index);
        }

        // Weights are built from the same array they index later: all cars if any exist, otherwise
        // the owned cars.
        float[] weights = new float[] { };
        if (carCollection != null && carCollection.Length > 0)
        {
            weights = Singleton<EconomyManager>.instance.challengeDAO.GetCarWeight(carCollection);
        }
        else
        {
            weights = Singleton<EconomyManager>.instance.challengeDAO.GetCarWeight(carUserOwner);
        }

        //Challenge en los cuales se necesita cualquier otro auto distinto al que tiene el jugador para desbloquear
        for (int i = 0, length = CHALLENGE_NUMBER_NOT_OWNER_CAR; i < length; i++)
        {
            int index = AxesRandom.Range(0, challengesSelectedAux.Count);
            if (carCollection != null && carCollection.Length > 0)
            {
                count = AddChallenge(challengesSelectedAux[index], carCollection[AxesRandom.RandomByFrecuency(weights)].ID, count);
                challengesSelectedAux.RemoveAt(index);
            }
            else
            {
                count = AddChallenge(challengesSelectedAux[index], carUserOwner[AxesRandom.RandomByFrecuency(weights)].ID, count);
                challengesSelectedAux.RemoveAt(index);
            }
        }

        // Save first, then notify entry points so they read the new selection.
        Save();
        if (OnChallengesAvailableReload != null)
        {
            OnChallengesAvailableReload();
        }
    }

    /// <summary>
    /// Delegate que se ejecuta cuando se para el guardar el manager de challenge
    /// </summary>
    void OnStopSave(bool mustStopToSave)
    {
        chronoController.StopSave(mustStopToSave);
    }

    /// <summary>
    /// Save this contorller.
    /// </summary>
    void Save()
    {
        ManagerPlayerPrefs.instance.SetString(KEY_PLAYER_PREFS, JsonUtility.ToJson(managerData));
    }

    /// <summary>
    /// Load this contorller.
    /// </summary>
    void Load()
    {
        // Configuration is re-read on every Load, and the slot count is derived from it again
        // below.
        TIME_BETWEEN_CHARGE = Singleton<EconomyManager>.instance.challengeDAO.GetTimeBetweenChargeChallenges();
        CHALLENGE_NUMBER_NONE = Singleton<EconomyManager>.instance.challengeDAO.GetNumberOfChallengesByType(ChallengeInfo.typeCharge.none);
        CHALLENGE_NUMBER_OWNER_CAR = Singleton<EconomyManager>.instance.challengeDAO.GetNumberOfChallengesByType(ChallengeInfo.typeCharge.ownerCarChallenge);
        CHALLENGE_NUMBER_NOT_OWNER_CAR = Singleton<EconomyManager>.instance.challengeDAO.GetNumberOfChallengesByType(ChallengeInfo.typeCharge.anyCarChallenge);
        CHALLENGES_ZONES_DEFINED = Singleton<EconomyManager>.instance.challengeDAO.GetClustersLength();

        CHALLENGES_BETWEEN_CHARGE = CHALLENGE_NUMBER_NONE + CHALLENGE_NUMBER_NOT_OWNER_CAR + CHALLENGE_NUMBER_OWNER_CAR;

        string config = ManagerPlayerPrefs.instance.GetString(KEY_PLAYER_PREFS, string.Empty);
        // The chrono controller is recreated on each Load under the key suffix "_chrono".
        chronoController = new ChronometerItemsController(KEY_PLAYER_PREFS + "_chrono", TIME_BETWEEN_CHARGE, 0);
        chronoController.Load(false);
        chronoController.checkTimeFrozen = true;

        // An empty string or "{ }" counts as no saved state and triggers a fresh selection, which
        // also saves and notifies.
        if (config != string.Empty && config != "{ }")
        {
            try
            {
                _ManagerChallengeChronometer managerChallengeChronometer = new _ManagerChallengeChronometer();
                // Deserialize into a temporary object, so a parse exception leaves managerData as
                // it was.
                JsonUtility.FromJsonOverwrite(config, managerChallengeChronometer);
                managerData.challengeIds = managerChallengeChronometer.challengeIds;
                managerData.carIds = managerChallengeChronometer.carIds;
                // Clearing the dictionary makes the getter rebuild it from the loaded arrays.
                managerData._availablesChallenges.Clear();

                if (managerData.challengeIds == null || managerData.challengeIds.Length == 0)
                {
                    LoadDefault();
                }
            }
            catch (ArgumentException e)
            {
                // Only ArgumentException is handled here. The selection is then regenerated.
                Logger.LogWarning("ManagerChallengeChronometer", "Elemento mal parseado en Load: " + e.Message);

                LoadDefault();
            }
        }
        else
        {
            LoadDefault();
        }
    }

    void LoadDefault()
    {
        ReloadChallenge();
    }

    /// <summary>
    /// Adds the challenge to the challenge to unlock
    /// </summary>
    /// <returns>The challenge.</returns>
    /// <param name="challenge">Challenge.</param>
    /// <param name="carId">Car identifier.</param>
    /// <param name="count">Count.</param>
    int AddChallenge(ChallengeInfo challenge, int carId, int count)
    {
        // A challenge is reset and given new slots each time it enters the selection.
        challenge.Reset();
        challenge.AssignSlotsThimblerig();
        managerData.challengeIds[count] = challenge.playerPrefsKey;
        managerData.carIds[count] = carId;

        count++;
        return count;
    }

    /// <summary>
    /// Serves to indicate which is the requirement of the car for the given challenge
    /// </summary>
    /// <returns>The car requirement.</returns>
    /// <param name="challengID">Challeng I.</param>
    public int GetCarRequirement(string challengID)
    {
        // -1 is returned both for a challenge that is not available and for one that needs no car.
        if (managerData.availablesChallenges.ContainsKey(challengID))
        {
            return managerData.availablesChallenges[challengID];
        }
        return -1;
    }

    public delegate void ChallengesAvailableReloadCallBack();
}
