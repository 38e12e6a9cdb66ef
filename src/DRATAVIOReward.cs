/// <summary>
/// Recompensa que se da al jugador.
/// </summary>
[System.Serializable]
public abstract class DRATAVIOReward
{
    public abstract void GiveReward();
}
