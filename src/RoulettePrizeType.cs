/// <summary>
/// Tipos de premio de la ruleta.
/// </summary>
public enum RoulettePrizeType {
    BLUE_PRINT,
    POWER_UP,
    TICKETS_X,
    TICKETS_REFILL,
    HARD_CURRENCY,
    UNLOCK_CAR
}
