using UnityEngine;

/// <summary>
/// Maps a car's upgrade level to a performance percentage from 0 to 100, and that percentage to an
/// IR between minIR and maxIR.
/// </summary>
public class CarPerformanceConfiguration : MonoBehaviour
{
    public bool debug;

    [Header("CarComponentsReferences")]
    public CarInfo carInfo;
    public CarUpgradeLevel performanceUpgrade;
    /// <summary>
    /// Valid only once carInfo is set.
    /// </summary>
    private string playerPrefsKey { get { return Application.bundleIdentifier + "_PerformanceConfiguration_" + this.carInfo.ID; } }


    public int currentIR { get; set; }
    public int minIR;
    public int maxIR;
    public int initialLevel = 1;
    public int maximulLevel = 10;

    void OnEnable()
    {
        CarProgressController.OnCarProgressLevelUp += OnCarProgressIncrease;
    }


    void OnDisable()
    {
        CarProgressController.OnCarProgressLevelUp -= OnCarProgressIncrease;
    }



    #region Save/Load
    public void Save()
    {
        Singleton<ManagerPlayerPrefs>.instance.SetString(playerPrefsKey, JsonUtility.ToJson(this.performanceUpgrade));
    }

    /// <summary>
    /// Derived from carProgress.level, not from the saved JSON. For example, with initialLevel 1,
    /// maximulLevel 10 and level 4: 3 × 100/9 = 33.3%. With minIR 40 and maxIR 60 that gives 46.7,
    /// rounded to 47.
    /// </summary>
    private void Load()
    {
        if (this.carInfo != null)
        {
            performanceUpgrade.carUpgradeLevel = carInfo.carProgress.level;
            performanceUpgrade.performancePercentage = GetPerfomancePercentage(performanceUpgrade.carUpgradeLevel - initialLevel);
            performanceUpgrade.IRindex = CalculateIR(performanceUpgrade.performancePercentage);
        }
        else
        {
            LoadDefault();
        }
    }
    #endregion
    private void LoadDefault()
    {
        performanceUpgrade.carUpgradeLevel = initialLevel;
        performanceUpgrade.IRindex = minIR;
        performanceUpgrade.performancePercentage = 0;
    }

    //Nota: Usado por CarInfo durante su configuración
    public void Load(CarInfo ci)
    {
        this.carInfo = ci;
        Load();
    }



    /// <summary>
    /// Acts only for the selected car and adds the percentage for the given levels to the current
    /// one. Other cars pick up their level on their next Load. The live upgrade manager is skipped
    /// for dummy cars.
    /// </summary>
    public void ApplyCarLevelUpgrade(int levelsToUpgrade = 1)
    {
        if (this.carInfo.ID == ManagerCarLoader.instance.selectedCarInfo.ID)
        {
            this.performanceUpgrade.performancePercentage += GetPerfomancePercentage(levelsToUpgrade);
            this.performanceUpgrade.IRindex = CalculateIR(this.performanceUpgrade.performancePercentage);
            //Aplicar el % de mejora que proporciona ese nivel
            if (carInfo.currentCarStatus != null && !carInfo.currentCarStatus.dummy)
            {
                carInfo.currentCarStatus.upgradeManager.SetUpgradePercentage(performanceUpgrade.performancePercentage);
            }
        }
    }

    /// <summary>
    /// Linear: level 0 gives 0 and maximulLevel - initialLevel gives 100. maximulLevel must differ
    /// from initialLevel.
    /// </summary>
    public float GetPerfomancePercentage(int level)
    {
        float pPercentageFractionPerLevel = (100f / (maximulLevel - initialLevel));
        return (pPercentageFractionPerLevel * level);
    }

    /// <summary>
    /// Nota: ESTE IR VA A SER USADO PARA OBTENER EL IR DURANTE LA PRUEBA O EN GAMA GARAGE.
    /// Devuelve el IR que coresponde al nivel actual. El nivel lo obtengo de  this.carInfo.carProgress.level y en caso de ser nivel máximo, devuelvo IR_HIGH
    /// </summary>
    public int GetCurrentIR()
    {
        if (this.carInfo.carProgress.isHighLevel())
        {
            return GetHighIR();
        }
        return performanceUpgrade.IRindex;
    }


    /// <summary>
    /// Nota: ESTE IR VA A SER USADO PARA OBTENER EL NEXT_IR DURANTE LA PRUEBA O EN GAMA GARAGE.
    /// Generamos un performance estimado siguiende al actual y obtenemos el IR que coresponde en caso de no ser nivel máximo. Sino devolvemos IR_HIGH
    /// El nivel lo obtengo de  this.carInfo.carProgress.level y en caso de ser nivel máximo, devuelvo IR_HIGH
    /// </summary>
    public int GetNextIR()
    {
        if (this.carInfo.carProgress.isHighLevel())
        {
            return GetHighIR();
        }

        // One level ahead of the current percentage. At the high level the top IR is returned
        // instead.
        float nexttPerformancePercentage = performanceUpgrade.performancePercentage + GetPerfomancePercentage(1);
        return CalculateIR(nexttPerformancePercentage);
    }

    /// <summary>
    /// Nota: ESTE IR VA A SER USADO PARA OBTENER EL IR_HIGH DURANTE LA PRUEBA O EN GAMA GARAGE.
    /// </summary>
    public int GetHighIR()
    {
        return CalculateIR(GetPerfomancePercentage(maximulLevel - initialLevel));
    }

    #region IRFillGetters
    public float GetIRFill()
    {
        return CalculateFillPercentage(GetIRPercentage(this.carInfo.carProgress.level));
    }

    public float GetNextIRFill()
    {
        if (carInfo.carProgress.isHighLevel())
        {
            return GetHighIRFill();
        }
        return CalculateFillPercentage(GetIRPercentage(this.carInfo.carProgress.level + 1));
    }

    public float GetHighIRFill()
    {
        return CalculateFillPercentage(GetIRPercentage(this.carInfo.carProgress.GetHighLevel()));
    }

    #endregion
    #region IRCalcularions

    /// <summary>
    /// Obtenemos que porcentaje suponen las mejoras representadas por el porcentaje de nivel actual de mejora en carprogress (equivale a que level es este porcentaje de los niveles máx en carProgress.
    /// </summary>
    private float GetIRPercentage(int level)
    {
        // Level as a percentage of the high level; for example, level 3 of 8 gives 37.5.
        float levelFraction = (100f / carInfo.carProgress.GetHighLevel());
        return levelFraction * level;
    }


    /// <summary>
    /// //Nota: Con IR me refiero a porcentaje inicial -> porcentaje final, p.e: De 38->52 significa que el coche se mueve con un IR que supone que va a moverse con el rendimiento que le da la mejora de un 38% al 52% los cuales corresponden con reconducción etc.,
    /// </summary>
    private int CalculateFillPercentage(float PercentageValue)
    {
        // Maps back to 0..high level and rounds, so 37.5% of 8 gives 3. A fill therefore equals
        // the level, clamped to that range.
        return Mathf.RoundToInt(Mathf.Lerp(0, this.carInfo.carProgress.GetHighLevel(), PercentageValue / 100));
    }

    public int CalculateIR(float UpgradePercentageValue)
    {
        // Mathf.Lerp clamps, so values under 0 or over 100 give minIR or maxIR.
        return Mathf.RoundToInt(Mathf.Lerp(minIR, maxIR, UpgradePercentageValue / 100));
    }

    public void ForcePerformance(float value)
    {
        // Sets the percentage directly, regardless of level.
        this.performanceUpgrade.IRindex = CalculateIR(value);
        this.performanceUpgrade.performancePercentage = value;
    }
    #endregion

    #region Upgrade
    void OnCarProgressIncrease(CarInfo carInfo)
    {
        // The level-up event is static and reaches every car, so only the matching ID reacts.
        if (this.carInfo.ID == carInfo.ID)
        {
            ApplyCarLevelUpgrade(1);
        }
    }
    #endregion
}

[System.Serializable]
public class CarUpgradeLevel
{
    public int IRindex;
    public int carUpgradeLevel;
    /// <summary>
    /// The range limits only the inspector; code can write unclamped values.
    /// </summary>
    [Range(0, 100)]
    public float performancePercentage;
}
