using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ScoreSprintChallengeInfo
{
    public bool completed;
    public float time;

    public List<CheckpointValue> checkpoints;

    public float points;
}

[System.Serializable]
public class CheckpointValue {
    public string checkpointname;
    public float partialtime;
}


// In the challenge info, add the ScoreSprintChallengeInfo and the configuration data that it needs, in this case Sprint one
public class SprintChallengeInfo : ChallengeInfo
{
    public ScoreSprintChallengeInfo scoreInfo;
    public SprintConfigurationChallengeInfo configurationInfo;

    // Constructor
    public SprintChallengeInfo()
    {
        challengeType = ChallengeType.Sprint;
    }

    // Should upload and save the challenge information only in this method, depending how you have to access or save to the database.
    public override void LoadInfo()
    {
        string infoJson = Singleton<ManagerPlayerPrefs>.instance.GetString(playerPrefsKey, string.Empty);
        if (infoJson != string.Empty && infoJson != "{ }")
        {
            ScoreSprintChallengeInfo fileInfo = new ScoreSprintChallengeInfo();
            JsonUtility.FromJsonOverwrite(infoJson, fileInfo);
            scoreInfo = fileInfo;
            completed = fileInfo.completed;
        }
        else
        {
            scoreInfo = new ScoreSprintChallengeInfo();
            completed = false;
        }
    }

    public override void SaveInfo()
    {
        completed = scoreInfo.completed;
        Singleton<ManagerPlayerPrefs>.instance.SetString(playerPrefsKey, JsonUtility.ToJson(scoreInfo));
    }

    // Implement the methods to check the current challenge score, to calculate if it has been completed, etc.
    public bool CheckComplete(ScoreSprintChallengeInfo newScore)
    {
        // Any positive points count as complete; the configured time limit plays no part here.
        if (newScore.points > 0)
        {
            return true;
        }

        return false;
    }

    public bool CheckScore(ScoreSprintChallengeInfo newscore)
    {
        // The best run is chosen by points, while GetChallengeScore shows that run's time.
        if (newscore.points > scoreInfo.points)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Keeps the run only if it has more points and judges completion on this run. The score is
    /// saved only on completion.
    /// </summary>
    public bool UpdateScore(ScoreSprintChallengeInfo newScore)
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
        float result = scoreInfo.time;
        if (result != 0)
        {
            // Zero time means no recorded run and shows "--".
            return Converter.SecondsToRaceTime(result, true);
        }
        else
        {
            return "--";
        }
    }
}

[System.Serializable]
public class SprintConfigurationChallengeInfo
{
    public float timeLimit;

    public bool enclosure;
}
