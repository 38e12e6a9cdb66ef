using UnityEngine;

/// <summary>
/// Recibe las acrobacias de DRATAVIOStuntDetect: RecordStun en cada paso mientras duran y RegisterStun al acabar, con su total.
/// </summary>
public abstract class StuntReader : MonoBehaviour
{
    public abstract void RecordStun(StunType type, float value);
    public abstract void RegisterStun(StunType type, float value);
}
