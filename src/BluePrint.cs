/// <summary>
/// Plano de un coche: la moneda BLUE_PRINT_n del coche n.
/// </summary>
[System.Serializable]
public class BluePrint
{
    public CurrencyType currencyType;
}
