/// <summary>
/// Resultado de un desafío.
/// </summary>
public enum Analitycs_CHALLENGE_EXIT_STATUS {
    SUCESS,
    FAIL,
    QUIT,
    RETRY
}
