/*
 * Toggles the driving camera between rear and interior views, stores the choice in player settings
 * and shows its localized name, refreshing the label when the language changes.
 */
using UnityEngine;

public class GUIWdPlayerSettingsCarCamera : MonoBehaviour
{
    public UILabel lbText;

    // Use this for initialization
    void OnEnable()
    {
        Localization.onLocalize += Refresh;
        Refresh();
    }

    void OnDisable()
    {
        Localization.onLocalize -= Refresh;
    }


    public void OnValueChange()
    {
        // Any stored value other than the two handled cases falls through to INNER_CAMERA.
        CarCamera carCamera = CarCamera.INNER_CAMERA;
        switch (Singleton<ManagerPlayerSettigns>.instance.carCamera)
        {
            case CarCamera.BACK_CAMERA:
                carCamera = CarCamera.INNER_CAMERA;
                break;
            case CarCamera.INNER_CAMERA:
                carCamera = CarCamera.BACK_CAMERA;
                break;
        }

        Singleton<ManagerPlayerSettigns>.instance.carCamera = carCamera;
        UpdateLabelColor(carCamera);

        // The camera is applied live only to a loaded car that is not a dummy; otherwise only the
        // setting changes.
        if(Singleton<ManagerCarLoader>.instance.selectedCarStatus != null && !Singleton<ManagerCarLoader>.instance.selectedCarStatus.dummy)
            Singleton<ManagerCarLoader>.instance.selectedCarStatus.SetCameraMode(carCamera);

    }

    /// <summary>
    /// Sets the label text to the localized name of the given camera; any other value leaves the
    /// label unchanged.
    /// </summary>
    private void UpdateLabelColor(CarCamera camera)
    {
        switch (camera)
        {
            case CarCamera.BACK_CAMERA:
                lbText.text = Localization.Get("settings_camera_rear");
                break;
            case CarCamera.INNER_CAMERA:
                lbText.text = Localization.Get("settings_camera_interior");
                break;
        }
    }

    private void Refresh()
    {
        UpdateLabelColor(Singleton<ManagerPlayerSettigns>.instance.carCamera);
    }
}
