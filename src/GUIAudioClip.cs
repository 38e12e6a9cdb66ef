/// <summary>
/// Sonidos del interfaz; cada uno es el nombre de su clip.
/// </summary>
public enum GUIAudioClip {
    none,
    neutralClic,
    negativeClic,
    disabledClic,
    driveClic,
    paintClic,
    upgradeClic,
    buyAlter,
    rewindPositiv,
    notification,
    cardCover,
    cardEnter,
    cardMix,
    cardPick,
    gachaReward,
    challengeWin,
    challengeLose
}
