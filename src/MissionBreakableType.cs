/// <summary>
/// Tipos de objeto rompible que cuentan las misiones.
/// </summary>
public enum MissionBreakableType {
    NONE,
    ADSIGN,
    BUS_STOP,
    FENCE,
    NEWS,
    STREETLAMP
}
