/// <summary>
/// Idiomas del juego.
/// </summary>
public enum Languages {
    EN,
    ES
}
