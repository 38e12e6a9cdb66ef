/// <summary>
/// Controles de conducción.
/// </summary>
public enum DriveControl {
    ARROWS
}
