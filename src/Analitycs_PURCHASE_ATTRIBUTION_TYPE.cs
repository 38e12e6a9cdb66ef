/// <summary>
/// Origen de una compra.
/// </summary>
public enum Analitycs_PURCHASE_ATTRIBUTION_TYPE {
    STORE,
    BUNDLE,
    RECOMMENDED_PURCHASE,
    TICKETS_CHALLENGE,
    TICKETS_POPUP
}
