/// <summary>
/// Estados de un premio diario.
/// </summary>
public enum DailyRewardStates {
    NOT_REACHED,
    CURRENT,
    CLAIMED,
    CURRENT_NOT_ENABLE
}
