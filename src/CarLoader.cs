using UnityEngine;

public class CarLoader : MonoBehaviour
{

    /// <summary>
    /// Metodo que instancia el coche seleccionado
    /// </summary>
    /// <param name="selectedCarInfo">Información actualizada del coche seleccionado</param>
    /// <param name="spawnPoint">Donde se ha de colocar el coche en la escena</param>
    public Transform InstantiateCar(CarInfo selectedCarInfo, PointInteractionable spawnPoint)
    {
        // Spawns the selected car's driveable prefab at the spawn point and returns its transform.
        // The instantiated event is raised before the scene's finished-loading event.
        GameObject car = selectedCarInfo.driveableCar;
        GameObject instance = GameObject.Instantiate(car, spawnPoint.position, spawnPoint.rotation);
        Transform carTransform = instance.transform;
        ManagerCarLoader.instance.LaunchOnCarInstantiated(carTransform);
        ManagerScenes.instance.LaunchOnCarFinishedLoading();
        return carTransform;
    }
}
