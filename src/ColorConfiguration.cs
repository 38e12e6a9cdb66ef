/*
 * Defines a purchasable colour. Its id is taken from its GameObject's name, and its purchase
 * status is kept in PlayerPrefs. Start calls Load, which sets the id, lets the workshop DAO fill
 * the object in, and then puts back any saved status. Save writes only the status, under a key
 * built from the bundle identifier and the id.
 */
using UnityEngine;

[System.Serializable]
public class MaterialCustom
{
    // La variable "materialHigh" pretende separar la forma de serializar un material
    // para que los distintos componentes (PlayerPrefs, parte de Workshop, Api...) no recojan toda la info
    public Material materialHigh;
    public string name
    {
        // Returns the material's name, or an empty string if there is no material.
        get { return materialHigh != null ? materialHigh.name + string.Empty : string.Empty; }
    }
}

public class ColorInfo : MonoBehaviour
{
    public int index;
    public string id;
    public int price;
    public string type;
    public int type_index;
    public MaterialCustom material;
    public PurchaseStatus status;

    private string PlayerPrefsKey
    {
        get { return Application.bundleIdentifier + "_ColorInfo_" + id; }
    }

    void Start()
    {
        Load();
    }

    public void Save()
    {
        _ColorInfo data = new _ColorInfo();
        data.status = status;

        Singleton<ManagerPlayerPrefs>.instance.SetString(PlayerPrefsKey, JsonUtility.ToJson(data));
    }

    public void Load()
    {
        // The id is set here, so Save should run only after Load, because the key depends on it.
        id = this.gameObject.name;
        Singleton<EconomyManager>.instance.workshopDAO.Load(this);
        string playerPrefJsonStr = Singleton<ManagerPlayerPrefs>.instance.GetString(PlayerPrefsKey, string.Empty);
        // Only the status is restored; an empty string or "{}" means nothing was saved.
        if (playerPrefJsonStr != string.Empty && playerPrefJsonStr != "{}")
        {
            _ColorInfo data = new _ColorInfo();
            JsonUtility.FromJsonOverwrite(playerPrefJsonStr, data);
            status = data.status;
        }
    }
    /// <summary>
    /// Two colours are equal only when both ids are non-null and match. Unity's overloaded ==
    /// treats a destroyed component as null, which makes the result false.
    /// </summary>
    public bool Equals(ColorInfo other)
    {
        if (this == null || other == null || this.id == null || other.id == null)
            return false;
        return this.id == other.id;
    }
}

public class _ColorInfo
{
    public PurchaseStatus status;
}
