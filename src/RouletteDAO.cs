using System;

/// <summary>
/// Ruleta: sus premios y cada cuánto hay tirada gratis.
/// </summary>
[Serializable]
public class RouletteDAO {
    public Prize[] prizes;
    public float time_between_items;

    public Prize[] GetPrizes()
    {
        return prizes;
    }

    public float GetTimeBetweenItems()
    {
        return time_between_items;
    }
}
