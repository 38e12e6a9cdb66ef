/// <summary>
/// Premios de la economía.
/// </summary>
public static class EconomyUtil {

    // Premio de monedas (sc)
    public static Prize GetSc(int quantity, int weight, int id)
    {
        return new PrizeCurrency(quantity, weight, id);
    }
}
