using System;
using System.Collections.Generic;

/// <summary>
/// Serializable snapshot of device and account data, currencies and named pref entries.
/// </summary>
[Serializable]
public class PlayerPrefStore
{
    // Este es el ID generico del dispositivo
    public String id = String.Empty;

    // Id del jugador proveniente de google play
    public String idGooglePlay = String.Empty;

    // Este campo se estara actualizando de forma continua cuando se haga un push high
    public long lastTimeSaved;

    // Nombre del dispositivo donde se lanzo la aplicacion por primera vez
    public String deviceName = String.Empty;

    // Tiempo consumdo globalmente por el jugador
    public float playerGlobalPlayTime;

    // Monedero
    public int softCurrency;
    public int hardCurrency;  
    
    // Player Pref, 
    public PlayerPrefStoreItem[] objects;
}

[Serializable]
public class PlayerPrefStoreItem
{ 
    // Campos extra
    public string name;
    public string value;

    public PlayerPrefStoreItem(string name, string value)
    {
        this.name = name;
        this.value = value;
    }

    public PlayerPrefStoreItem()
    {
        
    }

    /// <summary>
    /// Items are equal when their names match, whatever their values. A null name throws.
    /// </summary>
    public bool Equals(PlayerPrefStoreItem obj)
    {
        return this.name.Equals(obj.name);
    }

    /// <summary>
    /// Hash is derived from the name alone to agree with Equals: 1 * 31 + name hash.
    /// </summary>
    public override int GetHashCode()
    {
        int hash = 1;
        hash = hash * 31 + name.GetHashCode();
        return hash;
    }

    public override string ToString()
    {
        return "PlayerPrefStoreItem value: " + this.value;
    }
}

/// <summary>
/// Lets HashSet or Distinct treat items with the same name as duplicates.
/// </summary>
public class PlayerPrefStoreComparer : IEqualityComparer<PlayerPrefStoreItem>
{
    public bool Equals(PlayerPrefStoreItem x, PlayerPrefStoreItem y)
    {
        return x.Equals(y);
    }

    public int GetHashCode(PlayerPrefStoreItem obj)
    {
        return obj.GetHashCode();
    }
}
