/// <summary>
/// Partes del coche que se pintan en el taller.
/// </summary>
public enum CarPart {
    Body,
    WindScreen,
    WheelCover
}
