/// <summary>
/// Escenas aditivas que se cargan sobre la escena principal.
/// </summary>
public enum AdvScene {
    NONE,
    MAP,
    PHOTO_TRIAL,
    CHALLENGE
}
