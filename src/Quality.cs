/// <summary>
/// Calidad gráfica.
/// </summary>
public enum Quality {
    HIGH,
    LOW
}
