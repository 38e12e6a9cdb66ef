using UnityEngine;

/// <summary>
/// Puntuación de la gymkhana: suma los puntos de cada acrobacia por su multiplicador de combo y los muestra en la GUI del reto.
/// </summary>
public class StuntReaderGymkhana : StuntReader
{
    private GUI_ChallengeController guiChallengeController;
    private ScoreGymkhanaChallengeInfo score = new ScoreGymkhanaChallengeInfo();
    private float multiplier;
    private float coolDown;     // tiempo que le queda al combo
    private float comboTime;    // tiempo desde la última subida del multiplicador

    private DRATAVIOStuntDetect stuntDetect;
    private StuntReader previousReader;

    public void Initialize(GymkanaChallengeConfiguration configuration, GUI_ChallengeController guiChallengeController, GymkhanaChallenge challenge)
    {
        this.guiChallengeController = guiChallengeController;
    }

    // El coche pasa sus acrobacias a este lector mientras dura el reto
    public void StartChallenge()
    {
        stuntDetect = Singleton<ManagerCarLoader>.instance.selectedCarTransform.GetComponentInChildren<DRATAVIOStuntDetect>();
        previousReader = stuntDetect.stuntReader;
        stuntDetect.SetStuntReader(this);
        stuntDetect.detecSkills(true);
    }

    public void StopChallenge()
    {
        if (stuntDetect != null && stuntDetect.stuntReader == this)
        {
            stuntDetect.SetStuntReader(previousReader);
        }
    }

    // Puntos a cero y los props del reto otra vez en pie; con multiplicador 0 (coche bloqueado) las acrobacias no puntúan
    public void ResetAllPoints(float initialMultiplier)
    {
        foreach (GameObject root in gameObject.scene.GetRootGameObjects())
            foreach (BreakableProp prop in root.GetComponentsInChildren<BreakableProp>()) prop.Restart();
        score = new ScoreGymkhanaChallengeInfo();
        multiplier = initialMultiplier;
        coolDown = 0;
        comboTime = 0;
        guiChallengeController.UpdatePoints(0, multiplier);
    }

    public ScoreGymkhanaChallengeInfo GetPoints()
    {
        score.multiplier = multiplier;
        return JsonUtility.FromJson<ScoreGymkhanaChallengeInfo>(JsonUtility.ToJson(score));
    }

    public override void RecordStun(StunType type, float value)
    {
        switch (type)
        {
            case StunType.Drift:
                score.driftScore += AddPoints(GymkanaChallengeConfiguration.DriftPointsFactor);
                break;
            case StunType.Air:
                score.jumpScore += AddPoints(GymkanaChallengeConfiguration.AirPointsFactor);
                break;
        }
    }

    public override void RegisterStun(StunType type, float value)
    {
        switch (type)
        {
            case StunType.Destroy:
                score.destroyScore += AddPoints(GymkanaChallengeConfiguration.DestroyPointsFactor * value);
                break;
            case StunType.Scratch:
                score.scratchScore += AddPoints(GymkanaChallengeConfiguration.ScratchPointsFactor);
                break;
            case StunType.BarrelRoll:
                score.barrelRollScore += AddPoints(GymkanaChallengeConfiguration.BarrelRollPointsFactor * value);
                break;
        }
    }

    // Cada bonus reinicia el tiempo de combo y devuelve los puntos ya multiplicados
    private float AddPoints(float points)
    {
        if (multiplier <= 0)
            return 0;

        coolDown = GymkanaChallengeConfiguration.CoolDownTime;
        score.partialPoints += points;
        score.totalPoints += points * multiplier;
        guiChallengeController.UpdatePoints(score.totalPoints, multiplier);
        return points * multiplier;
    }

    // Mientras dura el combo el multiplicador sube cada intervalo; al acabar vuelve al inicial
    void Update()
    {
        if (coolDown <= 0)
            return;

        coolDown -= Time.deltaTime;
        comboTime += Time.deltaTime;
        if (comboTime >= GymkanaChallengeConfiguration.multiplierChangeIntervalInSeconds)
        {
            comboTime = 0;
            multiplier = Mathf.Clamp(multiplier + GymkanaChallengeConfiguration.multiplierIncrementPerInterval, 0, GymkanaChallengeConfiguration.maxmultiplier);
        }
        if (coolDown <= 0)
        {
            comboTime = 0;
            multiplier = GymkanaChallengeConfiguration.multiplier;
        }
        guiChallengeController.UpdatePoints(score.totalPoints, multiplier);
    }
}
