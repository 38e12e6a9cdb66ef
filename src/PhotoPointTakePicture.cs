using UnityEngine;

public class PhotoPointTakePicture : MonoBehaviour {
    GameObject currentCarInScene;
    GameObject carInstatiate;

    void OnEnable() {
        currentCarInScene = GameObject.FindGameObjectWithTag("Player").gameObject;
        currentCarInScene.SetActive(false);
        Destroy(currentCarInScene);
        if (Scene2GameLogic.instance.GetLastEntryPhotoPointUsed().photoInfo.isDailyMission && !Scene2GameLogic.instance.GetLastEntryPhotoPointUsed().photoInfo.visitToday){
			CarInfo[] unlockedCars = Singleton<ManagerCarInfo>.instance.GetCars(false);
			CarInfo randomCar;
			if (unlockedCars != null && unlockedCars.Length > 0){
				randomCar = unlockedCars[UnityEngine.Random.Range(0, unlockedCars.Length)];
				carInstatiate = Instantiate(randomCar.dummyCar, this.transform.position, this.transform.rotation);
			}else{
				unlockedCars = Singleton<ManagerCarInfo>.instance.cars.ToArray();
				randomCar = unlockedCars[UnityEngine.Random.Range(0, unlockedCars.Length)];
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
