/// <summary>
/// Tipos de diana; indexan los premios de ManagerBulleye.
/// </summary>
public enum BulleyesRewardType {
    BRONZE,
    SILVER,
    GOLD
}
