/// <summary>
/// Escenas principales del juego que carga SceneLoader.
/// </summary>
public enum MainScene {
    NONE,
    RESET,
    PRE_START,
    START,
    MAIN_MENU,
    GAME,
    CAR_STORE,
    WORKSHOP
}
