using System;
using UnityEngine;

/// <summary>
/// Monedas: ajuste de las cantidades que se dan como premio.
/// </summary>
[Serializable]
public class HardCurrencyDAO {
    public float factor = 1;

    public int GetQuantity(int quantity)
    {
        return Mathf.RoundToInt(quantity * factor);
    }
}
