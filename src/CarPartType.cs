/// <summary>
/// Piezas visuales que se cambian en el coche.
/// </summary>
public enum CarPartType {
    Hood,
    Rims
}
