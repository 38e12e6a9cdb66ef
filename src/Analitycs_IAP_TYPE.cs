/// <summary>
/// Tipos de compra integrada.
/// </summary>
public enum Analitycs_IAP_TYPE {
    CURRENCY_PACK,
    BUNDLE,
    BUNDLE_STARTER,
    OFFERS
}
