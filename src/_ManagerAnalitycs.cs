using UnityEngine;

/// <summary>
/// Serializable so the counters can be stored and restored as one object.
/// </summary>
[System.Serializable]
public class _ManagerAnalitycs
{
    /// <summary>
    /// Dias que te has conectado seguidos.
    /// </summary>
    public int consecutiveDaysPlaying;

    /// <summary>
    /// Numero de veces que has abierto el juego.
    /// </summary>
    public int sessionNumber;

    /// <summary>
    /// Numero de veces que entras en el día.
    /// </summary>
    public int dailySessionNumber;

    /// <summary>
    /// Tiempo en que abierto el juego.
    /// </summary>
    public float sessionTime;

    /// <summary>
    /// Tiempo que has pasado jugando.
    /// </summary>
    public float gameplayTime;

    /// <summary>
    /// Número de veces que has jugado al juego.
    /// </summary>
    public int gameplayPlayed;

    /// <summary>
    /// Ultimo día en el que se ha jugado.
    /// </summary>
    public string lastDayPlayed;

    /// <summary>
    /// Sets every counter to zero; lastDayPlayed keeps its current value.
    /// </summary>
    public void LoadDefault()
    {
        consecutiveDaysPlaying = 0;
        sessionNumber = 0;
        dailySessionNumber = 0;
        sessionTime = 0;
        gameplayTime = 0;
        gameplayPlayed = 0;
	}
}    
