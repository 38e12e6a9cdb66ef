/// <summary>
/// Modos de la promoción cruzada.
/// </summary>
public enum CrosspromoState {
    off,
    normalMode,
    forceMode
}
