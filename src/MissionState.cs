/// <summary>
/// Estados de una misión.
/// </summary>
public enum MissionState {
    UNASSIGNED,
    WAITING,
    IN_PROGRESS,
    COMPLETED
}
