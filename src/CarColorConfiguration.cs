/*
 * Saves and restores a car's chosen body, window and rim colours in PlayerPrefs, as JSON holding
 * colour ids, one entry per car ID. LoadColors resolves the stored ids to ColorInfo objects
 * through ManagerWorkshop and falls back to defaultColors for any slot that is empty. SaveColors
 * turns the current colorInfo back into ids, using the default's id for any slot that is null.
 */
using UnityEngine;

[System.Serializable]
public class _CarColorConfiguration
{
    public string bodyColor;
    public string windowColor;
    public string rimColor;
}
public class CarColorConfiguration : MonoBehaviour
{
    public int carID;
    public _CarColorConfiguration data;

    public CarColorsInfo defaultColors;
    public CarColorsInfo colorInfo;

    /// <summary>
    /// Key for a car, for example carID 7 gives "ColorsCar_7".
    /// </summary>
    private string PlayerPrefsKey
    {
        get { return "ColorsCar_" + carID; }
    }
    public void LoadColors(CarInfo ci)
    {
        // carID is set first because PlayerPrefsKey is built from it.
        carID = ci.ID;
        _CarColorConfiguration data = new _CarColorConfiguration();

        // Starts from a copy of the defaults, so when nothing is stored, colorInfo ends up holding
        // exactly the default colours.
        CarColorsInfo _colorInfo = new CarColorsInfo(defaultColors.bodyColor, defaultColors.windowColor, defaultColors.rimColor);

        string playerPrefJsonStr = Singleton<ManagerPlayerPrefs>.instance.GetString(PlayerPrefsKey, string.Empty);
        // An empty string and "{}" both count as no saved data.
        if (playerPrefJsonStr != string.Empty && playerPrefJsonStr != "{}")
        {
            // The JSON is parsed into a local instance; the serialized data field is written only
            // by SaveColors.
            JsonUtility.FromJsonOverwrite(playerPrefJsonStr, data);
            if (data.bodyColor != null && data.bodyColor.Length > 0)
            {
                _colorInfo.bodyColor = Singleton<ManagerWorkshop>.instance.GetMaterialById(data.bodyColor, CarPart.Body);
            }
            else
            {
                _colorInfo.bodyColor = defaultColors.bodyColor;
            }
            if (data.windowColor != null && data.windowColor.Length > 0)
            {
                _colorInfo.windowColor = Singleton<ManagerWorkshop>.instance.GetMaterialById(data.windowColor, CarPart.WindScreen);
            }
            else
            {
                _colorInfo.windowColor = defaultColors.windowColor;
            }
            if (data.rimColor != null && data.rimColor.Length > 0)
                _colorInfo.rimColor = Singleton<ManagerWorkshop>.instance.GetMaterialById(data.rimColor, CarPart.WheelCover);
            else
            {
                _colorInfo.rimColor = defaultColors.rimColor;
            }
        }

        colorInfo = _colorInfo;
    }
    public void SaveColors()
    {
        // The save is dropped with an error if colorInfo is null, or if any slot and its default
        // are both null, because the id lines below would have nothing to read.
        if (colorInfo == null)
        {
            Debug.LogError("[CarColorConfiguration] COLORINFO ES NULO");
            return;
        }
        if (colorInfo.bodyColor == null && defaultColors.bodyColor == null)
        {
            Debug.LogError("[CarColorConfiguration] COLORINFO bodyColor ES NULO");
            return;
        }
        if (colorInfo.windowColor == null && defaultColors.windowColor == null)
        {
            Debug.LogError("[CarColorConfiguration] COLORINFO windowColor ES NULO");
            return;
        }
        if (colorInfo.rimColor == null && defaultColors.rimColor == null)
        {
            Debug.LogError("[CarColorConfiguration] COLORINFO rimColor ES NULO");
            return;
        }

        data.bodyColor = colorInfo.bodyColor != null ? colorInfo.bodyColor.id : defaultColors.bodyColor.id;
        data.windowColor = colorInfo.windowColor != null ? colorInfo.windowColor.id : defaultColors.windowColor.id;
        data.rimColor = colorInfo.rimColor != null ? colorInfo.rimColor.id : defaultColors.rimColor.id;

        Singleton<ManagerPlayerPrefs>.instance.SetString(PlayerPrefsKey, JsonUtility.ToJson(this.data));
    }
}
[System.Serializable]
public class CarColorsInfo
{
    public ColorInfo bodyColor;
    public ColorInfo windowColor;
    public ColorInfo rimColor;

    public CarColorsInfo(ColorInfo bodyColor, ColorInfo windowColor, ColorInfo rimColor)
    {
        this.bodyColor = bodyColor;
        this.windowColor = windowColor;
        this.rimColor = rimColor;
    }
}
