/// <summary>
/// Grupos del mezclador de audio.
/// </summary>
public enum AudioGroup {
    MASTER,
    MUSIC,
    FX,
    CAR_FX,
    GAMEPLAY_FX,
    GUI
}
