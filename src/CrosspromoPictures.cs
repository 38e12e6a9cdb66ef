/// <summary>
/// Juegos de la promoción cruzada.
/// </summary>
public enum CrosspromoPictures {
    drasaza,
    sinful,
    jallafen
}
