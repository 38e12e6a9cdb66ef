/// <summary>
/// Tipos de tirada de gacha.
/// </summary>
public enum Analitycs_GACHA_TYPE {
    FREE
}
