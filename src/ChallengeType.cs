/// <summary>
/// Tipos de desafío.
/// </summary>
public enum ChallengeType {
    Search,
    Sprint,
    Radar,
    Gymkhana,
    Pursuit
}
