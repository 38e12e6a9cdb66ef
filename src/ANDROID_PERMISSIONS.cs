/// <summary>
/// Permisos de Android que pide el juego.
/// </summary>
public enum ANDROID_PERMISSIONS {
    WRITE_EXTERNAL_STORAGE
}
