/*
 * Singleton that remembers the selected car, the spawn point and the current POI, and spawns the
 * selected car through the CarLoader on the same object. Start restores the selected car from the
 * ID stored in player prefs, defaulting to 1, and starts at the first garage POI. Without a prior
 * SetSpawnPoint call, the car spawns at the origin with no rotation.
 */
using UnityEngine;

[RequireComponent(typeof(CarLoader))]
public class ManagerCarLoader : Singleton<ManagerCarLoader>
{
    public delegate void CarInstantiatedCallback(Transform car);
    public static event CarInstantiatedCallback OnCarInstantiated;

    public CarInfo selectedCarInfo;
    public Transform selectedCarTransform;
    public CarStatus selectedCarStatus
    {
        get
        {
            return selectedCarInfo == null ? null : selectedCarInfo.currentCarStatus;
        }
    }
    public PointInteractionable lastPointInteractionable;
    public POIInfo currentPOIInfo;
    private CarLoader carLoader;

    void Start()
    {
        this.carLoader = GetComponent<CarLoader>();
        this.lastPointInteractionable = new PointInteractionable();
        currentPOIInfo = ManagerScenes.instance.poisMap.poisGarageInfo[0];
        selectedCarInfo = ManagerCarInfo.instance.GetCarInfoById(ManagerPlayerPrefs.instance.GetInt(GUIControllerGarage.KEY_SELECTED_CAR, 1), false);
    }

    public void InstantiateCar()
    {
        Transform car = carLoader.InstantiateCar(selectedCarInfo, lastPointInteractionable);
        this.selectedCarTransform = car;
        // The POI is cleared after spawning, so a later spawn needs a new SetSpawnPoint call to
        // set one.
        currentPOIInfo = null;
    }

    public void LaunchOnCarInstantiated(Transform car)
    {
        if (OnCarInstantiated != null)
        {
            OnCarInstantiated(car);
        }
    }

    public void SetSpawnPoint(Vector3 spawnPointPosition, POIInfo poiInfo, Quaternion rotation)
    {
        this.lastPointInteractionable.position = spawnPointPosition;
        this.lastPointInteractionable.rotation = rotation;
        this.currentPOIInfo = poiInfo;
    }

    public void SetSpawnPoint(Vector3 spawnPointPosition, Quaternion rotation)
    {
        SetSpawnPoint(spawnPointPosition, null, rotation);
    }
}
