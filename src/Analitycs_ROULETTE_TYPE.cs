/// <summary>
/// Tipos de tirada de ruleta.
/// </summary>
public enum Analitycs_ROULETTE_TYPE {
    FREE,
    VIDEO
}
