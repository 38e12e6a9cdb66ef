/// <summary>
/// Monedas del juego; BLUE_PRINT_n son los planos del coche n.
/// </summary>
public enum CurrencyType {
    BLUE_PRINT_1 = 1,
    BLUE_PRINT_2,
    BLUE_PRINT_3,
    BLUE_PRINT_4,
    BLUE_PRINT_5,
    BLUE_PRINT_6,
    BLUE_PRINT_7,
    BLUE_PRINT_8,
    BLUE_PRINT_9,
    BLUE_PRINT_10,
    BLUE_PRINT_11,
    BLUE_PRINT_12,
    BLUE_PRINT_13,
    BLUE_PRINT_14,
    HARD_CURRENCY = 100,
    TICKET_CURRENCY,
    RESERVED,
    NOT_FOUND
}
