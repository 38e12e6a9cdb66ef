using UnityEngine;

/// <summary>
/// Estado del coche en escena (el que se conduce o uno de exposición): su CarInfo, cámara, física, mejora, colores y sonidos.
/// </summary>
public class CarStatus : MonoBehaviour
{
    public int carID;
    public bool dummy;      // coche de exposición (garaje, taller)
    [HideInInspector]
    public CarInfo carInfo;

    [Header("Referencias del coche")]
    public Camera cameraReference;
    public Transform backCameraPosition;
    public Transform innerCameraPosition;
    public VehicleParent vehicleParentReference;
    public UpgradeManagerSimple upgradeManager;
    public Rigidbody carRigidbody;
    public CarColorApplyConfiguration colorApplyConfiguration;
    public AudioSource breakableObjectAudio;

    private const float RESPAWN_HEIGHT = 1f;
    private float topGearRatio;

    // Al cargar la escena: los coches de exposición del garaje se ocultan antes de su Start
    void Awake()
    {
        carInfo = Singleton<ManagerCarInfo>.instance.GetCarInfoById(carID);
    }

    void Start()
    {
        carInfo.currentCarStatus = this;

        if (!dummy)
        {
            topGearRatio = GetTopGearRatio();
            SetCameraMode(Singleton<ManagerPlayerSettigns>.instance.carCamera);
        }
        Load();
    }

    /// <summary>
    /// Pone en el coche la mejora y los colores de su CarInfo.
    /// </summary>
    public void Load()
    {
        if (!dummy && carInfo.carPerformanceConfiguration)
            upgradeManager.SetUpgradePercentage(carInfo.GetUpgradePercentage());

        if (carInfo.carVisualsConfiguration)
        {
            CarColorsInfo colors = carInfo.carVisualsConfiguration.colorConfiguration.colorInfo;
            colorApplyConfiguration.ChangeBodyTone(colors.bodyColor.material);
            colorApplyConfiguration.ChangeWindowsTone(colors.windowColor.material);
            colorApplyConfiguration.ChangeRimsTone(colors.rimColor.material);
        }
    }

    public void SaveVisualsColor()
    {
        carInfo.carVisualsConfiguration.Save();
    }

    // m/s
    public float GetCurrentVelocity()
    {
        return carRigidbody.velocity.magnitude;
    }

    /// <summary>
    /// Tras cambiar las marchas: la más larga acortada sube la velocidad punta en proporción.
    /// </summary>
    public void CalculateMaxSpeed()
    {
        float ratio = GetTopGearRatio();
        vehicleParentReference.topSpeed *= topGearRatio / ratio;
        topGearRatio = ratio;
    }

    private float GetTopGearRatio()
    {
        Gear[] gears = ((GasMotor)vehicleParentReference.engine).transmission.gears;
        return gears[gears.Length - 1].ratio;
    }

    public void SetLightAtributte(float value)
    {
        colorApplyConfiguration.ChangeBodyLightValue(value);
    }

    public void SetCameraMode(CarCamera carCamera)
    {
        Transform cameraTransform = cameraReference.transform;
        cameraTransform.SetParent(carCamera == CarCamera.INNER_CAMERA ? innerCameraPosition : backCameraPosition, false);
        cameraTransform.localPosition = Vector3.zero;
        cameraTransform.localRotation = Quaternion.identity;
    }

    public void PlayBreakableOjbectSound(AudioClip clip, float volume, float pitch)
    {
        breakableObjectAudio.clip = clip;
        breakableObjectAudio.volume = volume;
        breakableObjectAudio.pitch = pitch;
        breakableObjectAudio.Play();
    }

    /// <summary>
    /// Endereza el coche donde está, algo elevado y parado.
    /// </summary>
    public void ReSpawnCar()
    {
        transform.position += Vector3.up * RESPAWN_HEIGHT;
        transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
        carRigidbody.velocity = Vector3.zero;
        carRigidbody.angularVelocity = Vector3.zero;
    }
}
