/// <summary>
/// Resultado de una misión.
/// </summary>
public enum Analitycs_MISSION_TYPE {
    FAILED
}
