using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Este singleton se encarga de mantener y administrar la informacion de los challenges
/// Su función principal es cargar e inicializar la lista de challenges
/// Implementa el patron de persistencia de los singletons
/// </summary>
public class ManagerChallenge : Singleton<ManagerChallenge>
{
    /// <summary>
    /// Este flag pasa a true cuando el jugador entra en un challenge (radar, sprint, ...)
    /// </summary>
    [HideInInspector]
    public bool enterAChallenge = false;

    /// <summary>
    /// Object que indica si queremos saltar primero por la pantalla de inicio de challenge
    /// </summary>
    public EntryPointGUILogic startChallengePanel;

    /// <summary>
    /// Load merges these four lists into challenges in this order: sprint, gymkhana, radar, search.
    /// </summary>
    public List<GymkhanaChallengeInfo> gymkhanaChallengeInfo;

    public List<RadarChallengeInfo> radarChallengeInfo;

    public List<SearchChallengeInfo> searchChallengeInfo;

    public List<SprintChallengeInfo> sprintChallengeInfo;

    /// <summary>
    /// Lista de challenges
    /// </summary>
    public List<ChallengeInfo> challenges;

    /// <summary>
    /// When true, Load also loads challengesDebug and appends it, and entry points show regardless
    /// of availability.
    /// </summary>
    public bool debugChallenges;
    public List<ChallengeInfo> challengesDebug;

    #region LeaderBoards

    //En este diccionario están los id para los leaderboards, donde el indice es el challengeId
    private static Dictionary<int, string> challengeLeaderboard = new Dictionary<int, string>(){
        #region Gymkhana
        {1, "YOUR_LEADERBOARD_ID_1"},
        {2, "YOUR_LEADERBOARD_ID_2"},
        {3, "YOUR_LEADERBOARD_ID_3"},
        #endregion
        #region Search
        {11, "YOUR_LEADERBOARD_ID_11"},
        {12, "YOUR_LEADERBOARD_ID_12"},
        {13, "YOUR_LEADERBOARD_ID_13"},
        {14, "YOUR_LEADERBOARD_ID_14"},
        {15, "YOUR_LEADERBOARD_ID_15"},
        {16, "YOUR_LEADERBOARD_ID_16"},
        {17, "YOUR_LEADERBOARD_ID_17"},
        {18, "YOUR_LEADERBOARD_ID_18"},
        {19, "YOUR_LEADERBOARD_ID_19"},
        {20, "YOUR_LEADERBOARD_ID_20"},
        #endregion
        #region Radar
        {21, "YOUR_LEADERBOARD_ID_21"},
        {22, "YOUR_LEADERBOARD_ID_22"},
        {23, "YOUR_LEADERBOARD_ID_23"},
        {24, "YOUR_LEADERBOARD_ID_24"},
        {25, "YOUR_LEADERBOARD_ID_25"},
        {26, "YOUR_LEADERBOARD_ID_26"},
        {27, "YOUR_LEADERBOARD_ID_27"},
        {28, "YOUR_LEADERBOARD_ID_28"},
        {29, "YOUR_LEADERBOARD_ID_29"},
        {30, "YOUR_LEADERBOARD_ID_30"},
        #endregion
        #region Sprint
        {31, "YOUR_LEADERBOARD_ID_31"},
        {32, "YOUR_LEADERBOARD_ID_32"},
        {33, "YOUR_LEADERBOARD_ID_33"},
        {34, "YOUR_LEADERBOARD_ID_34"},
        {35, "YOUR_LEADERBOARD_ID_35"},
        {36, "YOUR_LEADERBOARD_ID_36"},
        {37, "YOUR_LEADERBOARD_ID_37"},
        {38, "YOUR_LEADERBOARD_ID_38"},
        {39, "YOUR_LEADERBOARD_ID_39"},
        {40, "YOUR_LEADERBOARD_ID_40"},
        #endregion
    };

    //Identificador númerico de challenge a reportar
    private int challengeId;

    //Información del challenge a reportar
    private ChallengeInfo chInfo;

    //Score
    private long score;
    #endregion

    /// <summary>
    /// This flag is stored per bundle identifier. It records that past scores were already uploaded
    /// once.
    /// </summary>
    private string KEY_PLAYER_PREFS
    {
        get
        {
            return Application.bundleIdentifier + "_ManagerChallenge";
        }
    }

    #region Unity

    /// <summary>
    /// Load runs on every enable and on every AutoLoad signal, so it must tolerate repeated calls.
    /// </summary>
    void OnEnable()
    {
        ManagerTime.OnNewDay += OnNewDay;
        AutoLoad.OnAutoLoadSignal += Load;
        Load();
    }

    void OnDisable()
    {
        ManagerTime.OnNewDay -= OnNewDay;
        AutoLoad.OnAutoLoadSignal -= Load;
    }
    #endregion

    /// <summary>
    /// Método que busca una instancia de challengeinfo por su tipo y su id dentro de la lista de challenges
    /// </summary>
    /// <returns>The challenge info instance.</returns>
    /// <param name="ch_type">Ch_type.</param>
    /// <param name="challengeID">Challenge I.</param>
    public ChallengeInfo FindChallengeInfoInstance(ChallengeType ch_type, int challengeID)
    {
        // Returns null when no challenge matches both type and id.
        return challenges.Find(x => x.challengeType == ch_type && x.challengeID == challengeID);
    }

    /// <summary>
    /// Método que busca una instancia de challengeinfo disponible por su cluster dentro de la lista de challenges
    /// </summary>
    /// <returns>The challenge info instance.</returns>
    /// <param name="cluster">Cluster.</param>
    public ChallengeInfo FindChallengeInfoByCluster(int cluster)
    {
        // Copy the chronometer's current selection. The result is the first challenge, in list
        // order, that is both in this cluster and currently selected.
        List<string> ids = new List<string>();
        for (int i = 0, length = ManagerChallengeChronometer.instance.managerData.challengeIds.Length; i < length; i++)
        {
            ids.Add(ManagerChallengeChronometer.instance.managerData.challengeIds[i]);
        }
        return challenges.Find(x => x.cluster == cluster && ids.Contains(x.playerPrefsKey));
    }

    /// <summary>
    /// Método que busca una instancia de challengeinfo por su clave de PlayerPrefs dentro de la lista de challenges
    /// </summary>
    /// <returns>The challenge info instance.</returns>
    /// <param name="playerPrefsKey">Player prefs key.</param>
    public ChallengeInfo FindChallengeInfoInstance(string playerPrefsKey)
    {
        return challenges.Find(x => x.playerPrefsKey == playerPrefsKey);
    }

    /// <summary>
    /// Muestra la tabla de posiciones del challenge
    /// </summary>
    /// <param name="challengeId">Challenge identifier.</param>
    public void GoToLeaderboard(int challengeId)
    {
        // The leaderboard map is keyed by challengeID only, not by type, so ids must be unique
        // across challenge types. Ids with no entry only log an error. The id is kept in a field
        // because login may complete later; a newer request before the callback overwrites it.
        this.challengeId = challengeId;
        // When the local and Google accounts already match, skip login and run the callback
        // directly.
        if (ManagerPlayerPrefs.instance.cloudController.isLocalAndGoogleSameAccount)
        {
            LoginCallBack_GoToLeaderboard(true);
        }
        else
        {
            ManagerSocial.instance.Login(LoginCallBack_GoToLeaderboard, false);
        }
    }

    /// <summary>
    /// Llamada de regreso que se hace despues de realizar el login para poder
    /// acceder a mostrar la tabla de posiciones
    /// </summary>
    /// <param name="success">If set to <c>true</c> success.</param>
    void LoginCallBack_GoToLeaderboard(bool success)
    {
        if (success)
        {
            ManagerPlayerPrefs.instance.cloudController.disableCloudByConflictUser = false;
            if (challengeLeaderboard.ContainsKey(challengeId))
            {
                Logger.Log("GoToLeaderboard challengeId: " + challengeId + ", " + challengeLeaderboard[challengeId]);
                ManagerSocial.instance.ShowLeaderboardUI(challengeLeaderboard[challengeId]);
            }
            else
            {
                Logger.LogError("No se ha podido encontrar el leaderboard para el challenge con id: " + challengeId);
            }
        }
        else
        {
            Logger.LogError("Couldn't loggin ");
        }
    }

    /// <summary>
    /// Reporta el puntaje al servicio de google
    /// </summary>
    /// <param name="chInfo">Challenge info.</param>
    /// <param name="score">Score.</param>
    public void ReportScore(ChallengeInfo chInfo, long score)
    {
        // Kept in fields for the login callback. A second call before that callback replaces both
        // values.
        this.chInfo = chInfo;
        this.score = score;

        if (ManagerPlayerPrefs.instance.cloudController.isLocalAndGoogleSameAccount)
        {
            LoginCallBack_ReportScore(true);
        }
        else
        {
            ManagerSocial.instance.Login(LoginCallBack_ReportScore, false);

        }
    }

    /// <summary>
    /// Callback que se ejecuta despues de que se haya echo el login y se envió el score
    /// </summary>
    /// <param name="success">If set to <c>true</c> success.</param>
    void LoginCallBack_ReportScore(bool success)
    {
        if (success)
        {
            if (challengeLeaderboard.ContainsKey(chInfo.challengeID))
            {
                Logger.Log("ReportScore challengeId: " + chInfo.challengeID + ", score " + score + ", " + challengeLeaderboard[chInfo.challengeID]);
                ManagerSocial.instance.ReportScrore(score, challengeLeaderboard[chInfo.challengeID]);
            }
            else
            {
                Logger.LogError("No se ha podido reportar score para el leaderboard para el challenge con id: " + chInfo.challengeID);
            }
        }
        else
        {
            Logger.LogError("Couldn't loggin LoginCallBack_ReportScore");
        }
    }

    /// <summary>
    /// Método que carga por PlayerPrefs la lista de challenges y reinicia los challenges que están obsoletos
    /// </summary>
    public void Load()
    {
        // The merged list is built only once. Later loads reuse the same instances and only
        // re-read their saved state.
        if (challenges == null || challenges.Count == 0)
        {
            challenges = new List<ChallengeInfo>();
            foreach (var item in sprintChallengeInfo)
            {
                challenges.Add(item);
            }
            foreach (var item in gymkhanaChallengeInfo)
            {
                challenges.Add(item);
            }
            foreach (var item in radarChallengeInfo)
            {
                challenges.Add(item);
            }
            foreach (var item in searchChallengeInfo)
            {
                challenges.Add(item);
            }
        }

        for (int i = 0, length = challenges.Count; i < length; i++)
        {
            // Regular challenges load with false and debug ones with true.
            challenges[i].Load(false);
        }
        if (debugChallenges)
        {
            for (int i = 0, length = challengesDebug.Count; i < length; i++)
            {
                challengesDebug[i].Load(true);
                // The Contains check stops repeated loads from adding debug entries twice.
                if (!challenges.Contains(challengesDebug[i]))
                    challenges.Add(challengesDebug[i]);
            }
        }

		// Login is deferred until the COPPA screen has been shown. Otherwise InitLogin is called
		// after that popup.
		if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool(ManagerPlayerPrefs.COPPA_ALREADY_SHOWED, false))
		{
            //Si ya pasó por la pantalla de COPPA
			InitLogin ();
		}
    }

	/// <summary>
	/// Se usa después de mostrar el popup de COPPA
	/// </summary>
	public void InitLogin()
	{//Para traer los últimos resultados del jugador y reportarlo en leaderboards
		ManagerSocial.instance.Login (LoginCallBack_LoadLastScore, false);
	}

    void LoginCallBack_LoadLastScore(bool sucess)
    {
        if (sucess)
        {
            // The flag is set only after a successful login and after the loop, so this upload of
            // existing scores happens once per stored key.
            if (!ManagerPlayerPrefs.instance.GetBool(KEY_PLAYER_PREFS, false))
            {
                foreach (ChallengeInfo item in challenges)
                {
                    // These are exact type comparisons, so a subclass of these types matches none
                    // of the branches.
                    if (item.GetType() == typeof(SprintChallengeInfo))
                    {
                        SprintChallengeInfo spChInfo = (SprintChallengeInfo)item;
                        if (spChInfo.scoreInfo.time > 0)
                        {
                            ReportScore(spChInfo,
                                        spChInfo.scoreInfo.time.convertToTimeFormat()
                            );
                        }
                    }
                    else if (item.GetType() == typeof(GymkhanaChallengeInfo))
                    {
                        GymkhanaChallengeInfo gymkhanaInfo = (GymkhanaChallengeInfo)item;
                        if (gymkhanaInfo.scoreInfo.totalPoints > 0)
                        {
                            ReportScore(gymkhanaInfo,
                                        gymkhanaInfo.scoreInfo.totalPoints.convertToNumericFormat()
                            );
                        }
                    }
                    else if (item.GetType() == typeof(RadarChallengeInfo))
                    {
                        RadarChallengeInfo radarInfo = (RadarChallengeInfo)item;
                        if (radarInfo.scoreInfo.averageSpeed > 0)
                        {
                            // Radar speed is stored in m/s. It is converted to the current display
                            // units as a string and parsed back, so the reported value depends on
                            // the unit setting. The second check skips values that convert to zero
                            // or less.
                            float averageSpeed = float.Parse(Converter.MSToCurrentUnits(radarInfo.scoreInfo.averageSpeed));
                            if (averageSpeed > 0)
                            {
                                ReportScore(radarInfo,
                                            averageSpeed.convertToNumericFormat()
                                );
                            }
                        }
                    }
                    else if (item.GetType() == typeof(SearchChallengeInfo))
                    {
                        SearchChallengeInfo searchChInfo = (SearchChallengeInfo)item;
                        if (searchChInfo.scoreInfo.points > 0)
                        {
                            ReportScore(searchChInfo,
                                        searchChInfo.scoreInfo.points.convertToNumericFormat()
                            );
                        }
                    }
                }
                ManagerPlayerPrefs.instance.SetBool(KEY_PLAYER_PREFS, true);
            }
        }
        else
        {
            Logger.LogError("Couldn't loggin LoginCallBack_LoadLastScore");
        }
    }
    /// <summary>
    /// Every entry in challenges is reset, including debug challenges added by Load.
    /// </summary>
    void OnNewDay()
    {
        foreach (ChallengeInfo item in challenges)
        {
            item.Reset();
        }
    }
}
