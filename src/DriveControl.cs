/// <summary>
/// Controles de conducción: flechas, volante o inclinación del móvil (acelerómetro).
/// </summary>
public enum DriveControl {
    ARROWS,
    STEERING_WHEEL,
    TILT
}
