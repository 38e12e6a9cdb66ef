/// <summary>
/// Grupos de toggles de los ajustes.
/// </summary>
public enum GroupsToogleSettings {
    DRIVE_CONTROL_GROUP = 1
}
