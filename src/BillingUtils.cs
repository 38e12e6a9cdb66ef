/// <summary>
/// Utilidades de la tienda.
/// </summary>
public static class BillingUtils {

    // Los precios de la tabla de la economía están en euros
    public static string GetCurrencyCode()
    {
        return "EUR";
    }
}
