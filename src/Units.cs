/// <summary>
/// Unidades de velocidad y distancia.
/// </summary>
public enum Units {
    KMH,
    MPH
}
