/// <summary>
/// Tipos de acrobacia que detecta DRATAVIOStuntDetect.
/// </summary>
public enum StunType {
    Drive,
    Drift,
    Air,
    Speeding,
    Scratch,
    Destroy,
    BarrelRoll,
    Burnout
}
