using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Only timeForTheChallenge and minimunPoints belong to each instance. The const values are static
/// and never serialized, so they change only in code.
/// </summary>
[System.Serializable]
public class GymkanaChallengeConfiguration
{
    [Header("Challenge Objectives")]
    public float timeForTheChallenge;
    public float minimunPoints;
    [Header("Points Factor")]
    [HideInInspector] public const float DriftPointsFactor = 5f;    // 5 puntos por frame de gran derrape
    [HideInInspector] public const float AirPointsFactor = 250f;    // 250 puntos por frame en el aire
    [HideInInspector] public const float DestroyPointsFactor = 80f;    // 80 puntos por elemento del escenario destruido
    [HideInInspector] public const float ScratchPointsFactor = 50f; // 50 puntos por elemento del escenario rayado
    [HideInInspector] public const float BarrelRollPointsFactor = 500f; // 500 puntos por barrellroll
    [Header("Cool Down Timer")]
    [HideInInspector] public const float CoolDownTime = 4f;        // Cada vez que se consigue un bonus, se reinicia el cronometro en esta cantidad

    [Header("Points Combo Multiplier")]
    [HideInInspector] public const float multiplier = 1f;           // Multiplicador inicial
    /// <summary>
    /// At one increment of 1 per 3-second interval, going from 1 to the cap of 10 takes 9
    /// intervals, which is 27 seconds.
    /// </summary>
    [HideInInspector] public const float maxmultiplier = 10f;       // Máximo multiplicador posible
    [HideInInspector] public const float multiplierChangeIntervalInSeconds = 3; // Intervalo para aumentar el multiplicador
    [HideInInspector] public const float multiplierIncrementPerInterval = 1f;   // Cantidad en que se incrementa el multiplicador
}

[System.Serializable]
public class SlotsThimblerigChallenge
{
    [Header("Prizes First Time")]
    public Prize prize1;
    public Prize prize2;
    public Prize prize3;

    public void Load(Prize prize1, Prize prize2, Prize prize3)
    {
        this.prize1 = prize1;
        this.prize2 = prize2;
        this.prize3 = prize3;
    }

    /// <summary>
    /// Builds a new list on every call, always in the order prize1, prize2, prize3.
    /// </summary>
    public List<Prize> GetRoulettePrizeList() { return new List<Prize>() { prize1, prize2, prize3 }; }
}

/// <summary>
/// Base for persisted challenge data. Values live in player prefs under playerPrefsKey and its
/// _COUNTS and _SLOTS keys; subclasses store their score under the bare key.
/// </summary>
public abstract class ChallengeInfo : MonoBehaviour
{
    // Requisito de coche con el que se desbloquea el reto
    public enum typeCharge { none, ownerCarChallenge, anyCarChallenge }

    public string playerPrefsKey;

    public int challengeID;
    public ChallengeType challengeType;

    public string challengeLocalizationKey;
    public string challengeInfoLocalizationKey;

    public string challengeAuxName;

    public bool completed;
    public int completedCount;
    public bool leaderboards;
    public string challengeScene;

    public int cluster;    // <- Value that indicates which cluster group the player is in

    public SlotsThimblerigChallenge slotsThimblerig = new SlotsThimblerigChallenge();

    /******** ABSTRACT ********/
    // Implementar la carga de propiedades y la carga y guardado de scores
    public abstract void LoadInfo();
    public abstract void SaveInfo();

    /******** VIRTUAL ********/
    // Você será capaz de substituir o Score de obter em cada desafio
    public virtual string GetChallengeScore()
    {
        return "0";
    }
    /******** METHODS ********/
    // Cargar datos
    public void Load(bool isDebug = false)
    {
        // Debug loads skip the economy lookup.
        if (isDebug) // En el caso del debug lo establecemos a "1"
        {
            cluster = 1;
        }
        else
        {
            cluster = Singleton<EconomyManager>.instance.challengeDAO.GetClusterByChallenge(challengeID);
        }

        // clave para entrar en la base de datos de PlayerPREFS, en caso que deseemos ver los datos se debe modifificar el prefix que aparece en INSPECTOR debe de ser las mismas iniciales de perflfix
        playerPrefsKey = System.Enum.GetName(typeof(ChallengeType), challengeType) + "_" + challengeID;


        // playerPrefsKey must be built first. Type Gymkhana with ID 12 gives "Gymkhana_12", so the
        // counts sit under "Gymkhana_12_COUNTS". A stored value that does not parse as an int
        // counts as 0.
        if ( !int.TryParse(Singleton<ManagerPlayerPrefs>.instance.GetString(playerPrefsKey + "_COUNTS", "0"), out completedCount) )
        {
            completedCount = 0;
        }

        string slotsJson = Singleton<ManagerPlayerPrefs>.instance.GetString(playerPrefsKey + "_SLOTS", string.Empty);
        // An empty string or "{ }" means no prizes have been saved yet.
        if (slotsJson != string.Empty && slotsJson != "{ }")
        {
            JsonUtility.FromJsonOverwrite(slotsJson, slotsThimblerig);
        }
        else
        {
            // LoadInfo must come before AssignSlotsThimblerig, because its Save calls SaveInfo and
            // writes scoreInfo. Without it, the stored score would be overwritten, or scoreInfo
            // could still be unset.
            LoadInfo();
            AssignSlotsThimblerig();
        }

        // This runs on both paths, so the fresh-prize path loads the score twice.
        LoadInfo();
    }

    public void Save()
    {
        Singleton<ManagerPlayerPrefs>.instance.SetString(playerPrefsKey + "_COUNTS", completedCount + string.Empty);
        Singleton<ManagerPlayerPrefs>.instance.SetString(playerPrefsKey + "_SLOTS", JsonUtility.ToJson(slotsThimblerig));
        SaveInfo();
    }

    public void AssignSlotsThimblerig()
    {
        slotsThimblerig = new SlotsThimblerigChallenge();
        // GetPrizes must return at least three prizes, or the indexing below throws.
        List<Prize> prizes = ThimblerigUtil.GetPrizes(challengeID, true);
        slotsThimblerig.Load(prizes[0], prizes[1], prizes[2]);
        Save();
        // Reloads the instance registered under this key, which may be this object, so it picks up
        // the prizes just saved.
        Singleton<ManagerChallenge>.instance.FindChallengeInfoInstance(playerPrefsKey).Load();
    }

    public void ReloadSlotsOnWin()
    {
        List<Prize> prizes = ThimblerigUtil.GetPrizes(challengeID, false);  // Avoid already used prizes once for each challenge. 
        slotsThimblerig.Load(prizes[0], prizes[1], prizes[2]);
        Save();
        Singleton<ManagerChallenge>.instance.FindChallengeInfoInstance(playerPrefsKey).Load();
    }

    public void ClearSlotsThimblerig()
    {
        // Persists the emptied slots at once.
        slotsThimblerig = new SlotsThimblerigChallenge();
        Save();
    }

    // Reset info
    public void Reset()
    {
        // Only clears memory; nothing is saved here.
        completedCount = 0;
        completed = false;
    }

    // Compare if two infos are the same
    public bool Equals(ChallengeInfo info)
    {
        // Compares challengeID only, so infos of different challenge types with the same ID count
        // as equal. info must not be null.
        if (this.challengeID == info.challengeID) return true;
        return false;
    }
}

/****** HELPER CLASSES ******/

[System.Serializable]
public class GymkhanaConfigurationChallengeInfo
{
    public float minimunPoints;
    public float timeLimit;
}
// In the challenge info, add the ScoreGymkhanaChallengeInfo and the configuration data that it needs, in this case Gymkhana one
public class GymkhanaChallengeInfo : ChallengeInfo
{
    public ScoreGymkhanaChallengeInfo scoreInfo;
    public GymkhanaConfigurationChallengeInfo configurationInfo;

    // Constructor
    public GymkhanaChallengeInfo()
    {
        challengeType = ChallengeType.Gymkhana;
    }

    // Debería cargar y guardar la información del desafío sólo en este método, en función de cómo tiene que acceder o guardar a la base de datos.
    public override void LoadInfo()
    {
        string infoJson = Singleton<ManagerPlayerPrefs>.instance.GetString(playerPrefsKey, string.Empty);
        // An empty string or "{ }" means no saved score, so a fresh score with completed false is
        // used.
        if (infoJson != string.Empty && infoJson != "{ }")
        {
            ScoreGymkhanaChallengeInfo fileInfo = new ScoreGymkhanaChallengeInfo();
            JsonUtility.FromJsonOverwrite(infoJson, fileInfo);
            scoreInfo = fileInfo;
            completed = scoreInfo.completed;
        }
        else
        {
            scoreInfo = new ScoreGymkhanaChallengeInfo();
            completed = false;
        }
    }

    public override void SaveInfo()
    {
        completed = scoreInfo.completed;
        Singleton<ManagerPlayerPrefs>.instance.SetString(playerPrefsKey, JsonUtility.ToJson(scoreInfo));
    }

    // Implementar los métodos para comprobar la puntuación actual del desafío, calcular si se ha completado, etc.
    public bool CheckScore(ScoreGymkhanaChallengeInfo newscore)
    {
        // Strictly greater: a tie keeps the stored best.
        if (newscore.totalPoints > scoreInfo.totalPoints)
        {
            return true;
        }
        return false;
    }

    public bool CheckComplete(ScoreGymkhanaChallengeInfo newscore)
    {
        // Inclusive: with minimunPoints 1000, exactly 1000 points completes.
        if (newscore.totalPoints >= configurationInfo.minimunPoints)
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// Keeps the new score only if it beats the best, but judges completion on the new score. On
    /// completion it marks the stored score completed, counts the completion and saves. Otherwise
    /// nothing is saved, so a better failed run stays in memory only. Returns whether this run
    /// completed.
    /// </summary>
    public bool UpdateScore(ScoreGymkhanaChallengeInfo newscore)
    {
        bool completedResult = false;
        bool checkScoreResult = false;

        checkScoreResult = CheckScore(newscore);

        if (checkScoreResult)
        {
            scoreInfo = newscore;
        }

        completedResult = CheckComplete(newscore);

        if (completedResult)
        {
            scoreInfo.completed = completed = completedResult;
            completedCount++;
            Save();
            return true;
        }

        return false;
    }
    //Utilizado para mostrar datos en los desafios
    public override string GetChallengeScore()
    {
        // Zero means no score and shows "--". Other values are rounded to whole points with group
        // separators, so 12345.6 becomes "12,346" in a culture that groups with commas.
        float result = scoreInfo.totalPoints;
        if(result != 0)
        {
            return result.ToString("N0", Singleton<GUIUtils>.instance.ci);
        }

        return "--";
    }


}
[System.Serializable]
public class ScoreGymkhanaChallengeInfo
{
    public float totalPoints;
    public float partialPoints;    // Points obtained without applying the completion challenge factor.
    public float multiplier;
    public float driftScore;
    public float speedScore;
    public float jumpScore;
    public float scratchScore;
    public float destroyScore;
    public float barrelRollScore;

    public bool completed;
}
