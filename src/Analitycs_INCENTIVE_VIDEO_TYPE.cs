/// <summary>
/// Origen de un vídeo recompensado.
/// </summary>
public enum Analitycs_INCENTIVE_VIDEO_TYPE {
    CURRENCY,
    REROLL,
    ROULETTE_X2,
    BADGES_X2,
    CREDIT_STORE_VIDEO_REWARD
}
