using System;

/// <summary>
/// Pool de misiones de la economía: objetivo, premio por coches del jugador, tiempos y slots de cada misión.
/// </summary>
[Serializable]
public class MissionDAO
{
    public MissionData[] missions;

    public MissionData[] GetMissionsDataByType(MissionType type)
    {
        return Array.FindAll(missions, m => m.mission == type);
    }
}
