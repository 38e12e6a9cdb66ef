/*
 * Key-value store interface shaped like Unity's PlayerPrefs, with two implementations.
 * PlayerPrefsObscure passes every call to ObscuredPrefs, which keeps values in encrypted form,
 * while PlayerPrefsSimple writes directly to PlayerPrefs. EncryptedKey gives a key in the form the
 * backing store uses, so callers can keep one list of stored keys whichever implementation is
 * used.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public abstract class PlayerPrefsController
{
    public abstract void SetFloat(string key, float value);
    public abstract void SetInt(string key, int value);
    public abstract void SetString(string key, string value);
    public abstract void SetBool(string key, bool value);

    public abstract float GetFloat(string key, float defaultValue);
    public abstract int GetInt(string key, int defaultValue);
    public abstract int GetInt(string key);
    public abstract string GetString(string key, string defaultValue);
    public abstract string GetString(string key);
    /// <summary>
    /// The bool argument is the default returned when the key is absent.
    /// </summary>
    public abstract bool GetBool(string key, bool value);

    public abstract bool HasKey(string key);
    public abstract string EncryptedKey(string key);
}

/// <summary>
/// Every member passes straight through to the matching ObscuredPrefs call, with nothing cached
/// here.
/// </summary>
public class PlayerPrefsObscure : PlayerPrefsController
{
    public override void SetFloat(string key, float value)
    {
        ObscuredPrefs.SetFloat(key, value);
    }

    public override void SetInt(string key, int value)
    {
        ObscuredPrefs.SetInt(key, value);        
    }

    public override void SetString(string key, string value)
    {
        ObscuredPrefs.SetString(key, value);
    }

    public override void SetBool(string key, bool value)
    {
        ObscuredPrefs.SetBool(key, value);
    }

    public override float GetFloat(string key, float defaultValue)
    {
        return ObscuredPrefs.GetFloat(key, defaultValue);
    }

    public override int GetInt(string key, int defaultValue)
    {
        return ObscuredPrefs.GetInt(key, defaultValue);
    }

    public override int GetInt(string key)
    {
        return ObscuredPrefs.GetInt(key);
    }

    public override string GetString(string key, string defaultValue)
    {
        return ObscuredPrefs.GetString(key, defaultValue);
    }

    public override string GetString(string key)
    {
        return ObscuredPrefs.GetString(key);
    }

    public override bool GetBool(string key, bool value)
    {
        return ObscuredPrefs.GetBool(key, value);
    }

    public override bool HasKey(string key)
    {
        return ObscuredPrefs.HasKey(key);
    }

    public override string EncryptedKey(string key)
    {
        // Returns ObscuredPrefs' encrypted form of the key instead of the plain name.
        return ObscuredPrefs.EncryptKey(key);
    }
}

public class PlayerPrefsSimple : PlayerPrefsController
{
    public override void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public override void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public override void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public override void SetBool(string key, bool value)
    {
        // PlayerPrefs has no bool type, so true and false are stored as the ints 1 and 0.
        SetInt(key, value ? 1 : 0);
    }

    public override float GetFloat(string key, float defaultValue)
    {
        return PlayerPrefs.GetFloat(key, defaultValue);
    }

    public override int GetInt(string key, int defaultValue)
    {
        return  PlayerPrefs.GetInt(key, defaultValue);
    }

    public override int GetInt(string key)
    {
        // PlayerPrefs returns 0 when the key is missing.
        return PlayerPrefs.GetInt(key);
    }

    public override string GetString(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public override string GetString(string key)
    {
        return PlayerPrefs.GetString(key);
    }

    public override bool GetBool(string key, bool value)
    {
        // Reads the int written by SetBool, where only 1 counts as true. For a missing key, the
        // default is turned into 1 or 0 first, so it round-trips.
        return PlayerPrefs.GetInt(key, value ? 1 : 0) == 1 ? true : false;
    }

    public override bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public override string EncryptedKey(string key)
    {
        // Keys are stored unchanged here, so the stored key equals the given key.
        return key;
    }
}
