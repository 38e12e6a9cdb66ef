using UnityEngine;

[System.Serializable]
public class ScoreSearchChallengeInfo
{
    public bool completed;
    public float points;
    public float positivePoints;
    public float negativePoints;
    public int positiveHits;
    public int negativeHits;
}

// In the challenge info, add the ScoreSearchChallengeInfo and the configuration data that it needs, in this case Search one
public class SearchChallengeInfo : ChallengeInfo
{
    public ScoreSearchChallengeInfo scoreInfo;
    public SearchConfigurationChallengeInfo configurationInfo;

    // constructor
    public SearchChallengeInfo()
    {
        challengeType = ChallengeType.Search;
    }

    // Should upload and save the challenge information only in this method, depending how you have to access or save to the database.
    public override void LoadInfo()
    {
        string infoJson = Singleton<ManagerPlayerPrefs>.instance.GetString(playerPrefsKey, string.Empty);
        if (infoJson != string.Empty && infoJson != "{ }")
        {
            ScoreSearchChallengeInfo fileInfo = new ScoreSearchChallengeInfo();
            JsonUtility.FromJsonOverwrite(infoJson, fileInfo);
            scoreInfo = fileInfo;
            completed = fileInfo.completed;
        }
        else
        {
            scoreInfo = new ScoreSearchChallengeInfo();
            completed = false;
        }
    }

    public override void SaveInfo()
    {
        completed = scoreInfo.completed;
        Singleton<ManagerPlayerPrefs>.instance.SetString(playerPrefsKey, JsonUtility.ToJson(scoreInfo));
    }

    // Implement the methods to check the current challenge score, to calculate if it has been completed, etc.
    public bool CheckComplete(ScoreSearchChallengeInfo newScore)
    {
        // Also marks newScore completed as a side effect, so the flag travels with that score
        // object whether or not it becomes the best.
        if (newScore.points >= configurationInfo.minimunPoints)
        {
            newScore.completed = true;
            return true;
        }

        return false;
    }

    public bool CheckScore(ScoreSearchChallengeInfo newscore)
    {
        // Only strictly more points replaces the best.
        if (newscore.points > scoreInfo.points)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Keeps the run only if it scores higher and judges completion on this run. The score is saved
    /// only on completion, together with completedCount.
    /// </summary>
    public bool UpdateScore(ScoreSearchChallengeInfo newScore)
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
        // Zero shows "--". Any other value, negative included, is formatted as whole points.
        float result = scoreInfo.points;
        if (result != 0)
        {
            return result.ToString("N0", Singleton<GUIUtils>.instance.ci);
        }
        else
        {
            return "--";
        }
    }
}

[System.Serializable]
public class SearchConfigurationChallengeInfo
{
    public float minimunPoints;
    public float timeLimit;
}
