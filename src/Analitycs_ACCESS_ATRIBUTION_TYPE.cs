/// <summary>
/// Origen del acceso a la tienda.
/// </summary>
public enum Analitycs_ACCESS_ATRIBUTION_TYPE {
    TOP_BAR,
    OFFER_SHOW,
    PANEL_INSUFICIENT_HC
}
