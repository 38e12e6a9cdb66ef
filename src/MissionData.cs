using System;
using UnityEngine;

/// <summary>
/// Datos de economía de una misión: objetivo, valor auxiliar, premio por nivel del jugador, tiempos y slots en que puede salir.
/// </summary>
[Serializable]
public class MissionData
{
    public int id;
    public MissionType mission;
    public float targetValue;
    public float auxiliarValue;     // tipo de rompible o velocidad mínima, según la misión
    public Price[] rewards;         // uno por coche que tenga el jugador
    public float timeWait;
    public float timeGame;
    public Vector3 slotAssign;
}
