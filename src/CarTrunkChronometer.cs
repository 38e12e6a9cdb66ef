using UnityEngine;

/// <summary>
/// Maletero del coche: guarda las insignias de las dianas hasta su tamaño; al cobrarlo se cierra el tiempo que marca su nivel.
/// </summary>
public class CarTrunkChronometer : MonoBehaviour, ITimeable
{
    public delegate void CarTrunkAvailableCallBack(CarInfo carInfo);
    public static event CarTrunkAvailableCallBack OnCarTrunkAvailable;
    public delegate void CarTrunkFullCallBack();
    public static event CarTrunkFullCallBack OnCarTrunkFull;

    public int amount;          // insignias guardadas
    public float timeLeft;      // segundos hasta que vuelve a abrirse
    private CarInfo carInfo;

    private string PLAYER_PREFS_KEY
    {
        get { return Application.bundleIdentifier + "_CarTrunkChronometer_" + carInfo.ID; }
    }

    public CarTrunk trunk
    {
        get { return GetTrunk(carInfo.carProgress.level); }
    }

    //Nota: Usado por CarInfo durante su configuración
    public void Load(CarInfo carInfo)
    {
        this.carInfo = carInfo;
        _CarTrunkChronometer data = new _CarTrunkChronometer();
        string jsonString = Singleton<ManagerPlayerPrefs>.instance.GetString(PLAYER_PREFS_KEY, string.Empty);
        if (jsonString != string.Empty && jsonString != "{}")
        {
            JsonUtility.FromJsonOverwrite(jsonString, data);
        }
        amount = data.amount;
        timeLeft = data.timeLeft;
    }

    public void Save()
    {
        _CarTrunkChronometer data = new _CarTrunkChronometer();
        data.amount = amount;
        data.timeLeft = timeLeft;
        Singleton<ManagerPlayerPrefs>.instance.SetString(PLAYER_PREFS_KEY, JsonUtility.ToJson(data));
    }

    /// <summary>
    /// Mete insignias en el maletero si está abierto, sin pasar de su tamaño.
    /// </summary>
    public void AddAmount(int badges)
    {
        if (timeLeft > 0 || IsFull())
            return;

        amount = Mathf.Clamp(amount + badges, 0, trunk.size);
        Save();

        if (IsFull() && OnCarTrunkFull != null)
            OnCarTrunkFull();
    }

    /// <summary>
    /// Entrega el premio, vacía el maletero y lo cierra hasta que pase el tiempo de su nivel.
    /// </summary>
    public void Claim(Price reward)
    {
        Singleton<ManagerBilling>.instance.Give(reward);
        amount = 0;
        timeLeft = trunk.timer;
        Save();
    }

    public bool IsFull()
    {
        return amount >= trunk.size;
    }

    public void AddTime(double timeAmount)
    {
        if (timeLeft <= 0)
            return;

        timeLeft = Mathf.Max(0, timeLeft - (float)timeAmount);
        Save();

        if (timeLeft == 0 && OnCarTrunkAvailable != null)
            OnCarTrunkAvailable(carInfo);
    }

    public CarTrunk GetNextLevelTrunk()
    {
        return carInfo.carProgress.isHighLevel() ? trunk : GetTrunk(carInfo.carProgress.level + 1);
    }

    #region FillGetters
    public float GetLevelFill()
    {
        return trunk.size;
    }

    public float GetNextLevelFill()
    {
        return GetNextLevelTrunk().size;
    }

    public float GetHighLevelFill()
    {
        return GetTrunk(carInfo.carProgress.GetHighLevel()).size;
    }
    #endregion

    private CarTrunk GetTrunk(int level)
    {
        return Singleton<EconomyManager>.instance.carDAO.GetTrunkByCarAnLevel(carInfo, level);
    }
}

[System.Serializable]
public class _CarTrunkChronometer
{
    public int amount;
    public float timeLeft;
}
