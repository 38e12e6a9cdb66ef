/// <summary>
/// Qué hace un trigger de puertas.
/// </summary>
public enum doorTriggerType {
    open,
    close
}
