/// <summary>
/// Packs de la tienda de créditos, como los nombra la tabla de productos de ManagerBilling.
/// </summary>
public enum CreditStore {
    NONE,
    UNKOWN,
    MINI_PACK,
    SMALL_PACK,
    MEDIUM_PACK,
    BIG_PACK,
    MEGA_PACK,
    DEFINITIVE_PACK,
    PACK_1,
    PACK_2,
    PACK_3,
    PACK_STARTER,
    TICKET
}
