/// <summary>
/// Plano escondido en el mapa: de qué coche es y si aún se puede recoger.
/// </summary>
[System.Serializable]
public class BluePrintInfo
{
    public int id;
    public CurrencyType currencyType;
    public bool isActive;

    // Un plano del coche al abrir su carta
    public void GiveReward()
    {
        Singleton<ManagerBilling>.instance.Give(currencyType, 1);
    }
}
