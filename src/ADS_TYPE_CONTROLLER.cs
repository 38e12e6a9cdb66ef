/// <summary>
/// Controladores de anuncios.
/// </summary>
public enum ADS_TYPE_CONTROLLER {
    HEYZAP,
    CUSTOM
}
