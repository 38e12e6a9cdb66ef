/*
 * On enable, removes the car tagged Player and spawns a dummy car at this transform as its child.
 * If the last photo entry point is a daily mission not yet visited today, the dummy is a random
 * car from GetCars(false), or from all cars when that result is empty. Otherwise it is the
 * selected car's dummy. The spawned dummy's scratch colliders are switched off and its rigidbody,
 * if any, is made kinematic.
 */
using UnityEngine;

public class PhotoPointTakePicture : MonoBehaviour {
    GameObject currentCarInScene;
    GameObject carInstatiate;

    void OnEnable() {
        currentCarInScene = GameObject.FindGameObjectWithTag("Player").gameObject;
        // Destroy takes effect at the end of the frame, so deactivating first hides the car at
        // once.
        currentCarInScene.SetActive(false);
        Destroy(currentCarInScene);
        if (Scene2GameLogic.instance.GetLastEntryPhotoPointUsed().photoInfo.isDailyMission && !Scene2GameLogic.instance.GetLastEntryPhotoPointUsed().photoInfo.visitToday){
			CarInfo[] lockedCars = Singleton<ManagerCarInfo>.instance.GetCars(false);
			CarInfo randomCar;
			if (lockedCars != null && lockedCars.Length > 0){
				// Random.Range with ints excludes the maximum, so the index runs from 0 to
				// Length-1.
				randomCar = lockedCars[UnityEngine.Random.Range(0, lockedCars.Length)];
				carInstatiate = Instantiate(randomCar.dummyCar, this.transform.position, this.transform.rotation);
			}else{
				// The fallback picks from every car, so the cars list must not be empty.
				lockedCars = Singleton<ManagerCarInfo>.instance.cars.ToArray();
				randomCar = lockedCars[UnityEngine.Random.Range(0, lockedCars.Length)];
				carInstatiate = Instantiate(randomCar.dummyCar, this.transform.position, this.transform.rotation);
			}
		}else{
			carInstatiate = Instantiate(Singleton<ManagerCarLoader>.instance.selectedCarInfo.dummyCar, this.transform.position, this.transform.rotation);
		}
		ScratchColliderBehaviour[] scbs = carInstatiate.GetComponentsInChildren<ScratchColliderBehaviour>();
		foreach(ScratchColliderBehaviour scb in scbs) {
			scb.gameObject.SetActive(false);
		}
		if (carInstatiate.GetComponent<Rigidbody>() != null) {
			carInstatiate.GetComponent<Rigidbody>().isKinematic = true;
		}
		carInstatiate.transform.SetParent (this.transform);
	}
}
