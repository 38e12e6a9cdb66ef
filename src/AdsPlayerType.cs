/// <summary>
/// Segmentos de jugador para los anuncios; unknow_purchaser a no_purchaser_6 indexan adsPlayer.
/// </summary>
public enum AdsPlayerType {
    unknow_purchaser,
    no_purchaser_1,
    no_purchaser_2,
    no_purchaser_3,
    no_purchaser_4,
    no_purchaser_5,
    no_purchaser_6,
    purchaser
}
