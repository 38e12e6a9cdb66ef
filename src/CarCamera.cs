/// <summary>
/// Cámaras del coche.
/// </summary>
public enum CarCamera {
    BACK_CAMERA,
    INNER_CAMERA
}
