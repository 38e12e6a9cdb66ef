using UnityEngine;

/// <summary>
/// Opción del grupo de control de conducción en los ajustes.
/// </summary>
public class GUIWdToggleDriveControl : UIToggle {
    public DriveControl driveControl;

    GUIWdToogleState toogleState;

    void Awake()
    {
        toogleState = GetComponent<GUIWdToogleState>();
    }

    public void Initialize()
    {
        bool selected = Singleton<ManagerPlayerSettigns>.instance.driveControl == driveControl;
        value = selected;
        Activate(selected);
    }

    public void Activate(bool activate)
    {
        toogleState.Activate(activate);
    }
}
