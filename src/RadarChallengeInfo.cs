using UnityEngine;
using System.Collections.Generic;

// In the challenge info, add the ScoreRadarChallengeInfo and the configuration data that it needs, in this case Radar one
public class RadarChallengeInfo : ChallengeInfo {
    public ScoreRadarChallengeInfo scoreInfo;
    public RadarConfigurationChallengeInfo configurationInfo;

    // Constructor
    public RadarChallengeInfo()
    {
        challengeType = ChallengeType.Radar;
    }

    // Should upload and save the challenge information only in this method, depending how you have to access or save to the database.
    public override void LoadInfo()
    {
        string infoJson = Singleton<ManagerPlayerPrefs>.instance.GetString(playerPrefsKey, string.Empty);
        if (infoJson != string.Empty && infoJson != "{ }")
        {
            ScoreRadarChallengeInfo fileInfo = new ScoreRadarChallengeInfo();
            JsonUtility.FromJsonOverwrite(infoJson, fileInfo);
            scoreInfo = fileInfo;
            completed = scoreInfo.completed;
        }
        else
        {
            scoreInfo = new ScoreRadarChallengeInfo();
            completed = false;
        }
    }

    public override void SaveInfo()
    {
        completed = scoreInfo.completed;
        Singleton<ManagerPlayerPrefs>.instance.SetString(playerPrefsKey, JsonUtility.ToJson(scoreInfo));
    }

    //  Implement the methods to check the current challenge score, to calculate if it has been completed, etc.
    public bool CheckComplete(ScoreRadarChallengeInfo newScore)
    {
        // Inclusive threshold on average speed.
        if (newScore.averageSpeed >= configurationInfo.minimunAverageSpeed)
        {
            return true;
        }

        return false;
    }

    public bool CheckScore(ScoreRadarChallengeInfo newscore)
    {
        // Only a strictly higher average speed replaces the best.
        if (newscore.averageSpeed > scoreInfo.averageSpeed)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Keeps the run only if it is faster than the best and judges completion on this run. The
    /// score is saved only on completion, together with completedCount.
    /// </summary>
    public bool UpdateScore(ScoreRadarChallengeInfo newScore)
    {
        bool completedResult = false;
        bool checkScoreResult = false;

        checkScoreResult = CheckScore(newScore);

        if (checkScoreResult)
        {
            scoreInfo = newScore;
        }

        completedResult = CheckComplete(newScore);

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
        // Zero average speed means no recorded run and shows "--".
        float result = scoreInfo.averageSpeed;
        if (result != 0)
        {
            return Converter.MSToCurrentUnits(result,true);
        }
        else
        {
            return "--";
        }
    }
}

[System.Serializable]
public class RadarConfigurationChallengeInfo
{
    public float timeLimit;
    public float minimunAverageSpeed;

    public bool enclosure;
}

[System.Serializable]
public class ScoreRadarChallengeInfo
{
    public bool completed;
    public float time;

    public List<RadarCheckpointValue> checkpoints;

    public float averageSpeed;
}


[System.Serializable]
public class RadarCheckpointValue
{
    public string radarCheckpointname;
    public float partialtime;
    public float speedMark;
}
