using System;

/// <summary>
/// Fotos: cada cuánto salen nuevas.
/// </summary>
[Serializable]
public class PhotoDAO {
    public float time_between_items;

    public float GetTimeBetweentItems()
    {
        return time_between_items;
    }
}
