/*
 * Fades a car's light attribute between a lit value and a shadow value. The choice depends on
 * whether a ray cast from rayOrigin, opposite the world directional light's forward, hits anything
 * in layerMask within rayDistance. Each frame LaunchRay sets darkenCar or lightCar, and Update
 * then advances the matching fade. The fade lerps with interpolationParam and pushes the result to
 * the selected car's status. Its rate scales with the car's current speed relative to its top
 * speed, so a faster car changes shade faster.
 */
using UnityEngine;

public class CarLightRay : MonoBehaviour
{
    public enum CarLightState: int{
        light,
        shadow
    };
    public Transform rayOrigin;
    public float rayDistance;
    public float onShadowValue = 1.0f;
    public float onLightValue = 0.5f;
    public LayerMask layerMask;

    private Transform light;
    private CarStatus carstatus;

	private float speedInterpolation = 3.0f;
    private bool darkenCar;
    private bool lightCar;
    private float interpolationParam;
    private float lightValue = 1.0f;
    private bool underLampLight;
    private CarLightState LightState;

    public float speedInterpolationMin = 0.01f;
    public float speedInterpolationMax = 0.05f;

    private float MinSpeedMS = 0.277778f;
    private float MaxSpeedMS = 33.3333f;
    private bool hitTest;

    // Use this for initialization
    void Start()
    {
        // Both references are read once here; the status belongs to whichever car ManagerCarLoader
        // has selected when Start runs.
        this.light = Scene2GameLogic.instance.directionalLightWorld;
        this.carstatus = ManagerCarLoader.instance.selectedCarStatus;
    }


    void OnDestroy()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
        this.LaunchRay();
		if (darkenCar) {
			this.DarkenCar (Time.deltaTime);
		} 
		if (lightCar) {
			this.LightCar (Time.deltaTime);
		}
    }

    private void DarkenCar(float deltaTime)
    {
        float currentSpeed = carstatus.GetCurrentVelocity();
        float interpolationSpeed = speedInterpolationMax;

        // Speeds strictly between 0.5 and top speed scale the rate, e.g. half top speed with
        // speedInterpolationMax 0.05 advances the parameter by 0.025 per second; below 0.5 the
        // minimum is used, and otherwise the maximum.
        if (currentSpeed < carstatus.vehicleParentReference.topSpeed && currentSpeed > 0.5f)
        {
            interpolationSpeed = Mathf.Abs(currentSpeed / carstatus.vehicleParentReference.topSpeed) * speedInterpolationMax;
        }
        else if (currentSpeed < 0.5f)
        {
            interpolationSpeed = speedInterpolationMin;
        }

        this.lightValue = Mathf.Lerp(onLightValue, onShadowValue, interpolationParam);
        this.carstatus.SetLightAtributte(lightValue);

        interpolationParam += Time.deltaTime * interpolationSpeed;
        // Once the shadow value is reached, both flags clear and the parameter resets to 0, so the
        // next fade starts from its beginning.
        if (lightValue >= onShadowValue)
        {
            interpolationParam = 0;
            darkenCar = false;
            lightCar = false;
            LightState = CarLightState.light;
            if(underLampLight){
                underLampLight =false;
            }
        }
    }

    private void LightCar(float deltaTime)
    {
        float currentSpeed = carstatus.GetCurrentVelocity();
        float interpolationSpeed = speedInterpolationMax;

        if (currentSpeed < carstatus.vehicleParentReference.topSpeed && currentSpeed > 0.5f)
        {
            interpolationSpeed = currentSpeed / carstatus.vehicleParentReference.topSpeed * speedInterpolationMax;
        }
        else if (currentSpeed < 0.5f)
        {
            interpolationSpeed = speedInterpolationMin;
        }
        lightValue = Mathf.Lerp(onShadowValue, onLightValue, interpolationParam);
        this.carstatus.SetLightAtributte(lightValue);

        interpolationParam += deltaTime * interpolationSpeed;
        if (lightValue <= onLightValue)
        {
            interpolationParam = 0;
            darkenCar = false;
            lightCar = false;
            LightState = CarLightState.light;
            if (underLampLight)
            {
                underLampLight = false;
            }
        }
    }


    private void LaunchRay()
    {
        RaycastHit hit;
        Ray ray = new Ray(rayOrigin.position, -light.transform.forward);
        Debug.DrawRay(ray.origin, -light.transform.forward * this.rayDistance, Color.blue);

        // A hit means something blocks the light, so the car darkens unless it is already at the
        // shadow value; no hit lightens it unless it is already at the lit value.
        this.hitTest = Physics.Raycast(ray, out hit, rayDistance, this.layerMask.value);
        if (this.hitTest)
        {
            if (lightValue < onShadowValue)
            {
                darkenCar = true;
                lightCar = false;
            }
        }
        else
        {
            if (lightValue > onLightValue)
            {
                lightCar = true;                       
                darkenCar = false;
            }
        }
    }
}
