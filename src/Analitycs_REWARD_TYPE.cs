/// <summary>
/// Tipos de premio.
/// </summary>
public enum Analitycs_REWARD_TYPE {
    HARD_CURRENCY,
    TICKETS,
    BLUE_PRINTS,
    NOT_FOUND
}
