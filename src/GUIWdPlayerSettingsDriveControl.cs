/*
 * Keeps the drive-control setting in step with a group of toggles: each toggle is initialized on
 * enable, and a value change stores the active toggle's control and highlights only that toggle.
 */
using UnityEngine;

public class GUIWdPlayerSettingsDriveControl : MonoBehaviour
{
    public GUIWdToggleDriveControl[] toggleDriveControl;

    void OnEnable()
    {
        foreach (GUIWdToggleDriveControl item in toggleDriveControl)
        {
            item.Initialize();
        }
    }

    public void OnValueChange()
    {
        // Yields null when no toggle in the group is active or the active one is not a
        // GUIWdToggleDriveControl, and in that case nothing changes.
        GUIWdToggleDriveControl toogle = UIToggle.GetActiveToggle((int)GroupsToogleSettings.DRIVE_CONTROL_GROUP) as GUIWdToggleDriveControl;

        if (toogle != null)
        {
            Singleton<ManagerPlayerSettigns>.instance.driveControl = toogle.driveControl;
            Logger.Log("Drive Control: " + toogle.driveControl);
            UpdateLabelColor(toogle.driveControl);
        }
    }

    private void UpdateLabelColor(DriveControl driveControl)
    {
        foreach (GUIWdToggleDriveControl item in toggleDriveControl)
        {

            if(item.driveControl != driveControl)
            {
                item.Activate(false);
            }
            else
            {
                item.Activate(true);
            }
        }
    }
}
