/*
 * On each enable, looks up the shared CarInfo matching the serialized one, passes it to the car
 * button, and hides the object when that car is locked. SwitchCarSelector shows the selector only
 * when this car is the selected one.
 */
using UnityEngine;

public class GarageCar : MonoBehaviour 
{
	// Components
	[SerializeField]
	private CarInfo _carInfoPrefab;
	public CarInfo carInfo {get; set;}
	
	public CarButton carButton;

	public GarageCarPosition garagePosition {get; set;}
	
	public Rigidbody rb;
	
	// Aux
	public GameObject carSelector;

	//
	// MonoBehaviour implementation
	//
	void OnEnable()
	{
		// Matching uses Equals against the serialized CarInfo reference.
		carInfo = ManagerCarInfo.instance.cars.Find(x => x.Equals(_carInfoPrefab));
		carButton.carInfo = carInfo;
		if(!carInfo.IsUnlock())
		{
			gameObject.SetActive(false);
		}
		else
		{
			gameObject.SetActive(true);
		}		
	}
	
	//
	// GarageCar implementation
	//
	public void SwitchCarSelector()
	{
		carSelector.gameObject.SetActive(ManagerCarLoader.instance.selectedCarInfo.ID == carInfo.ID);
	}
}
