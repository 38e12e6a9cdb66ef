/// <summary>
/// Pantallas en las que se muestra el banner.
/// </summary>
public enum ScrenBannerPosition {
    LOADING,
    MAIN,
    TOP
}
