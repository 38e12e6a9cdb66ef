/*
 * Shows a discount badge while a car discount offer is available and, on tap, brings an offered
 * car into the garage view. The badge follows offer change and reload events, and availability is
 * checked again on enable and on each car unlock. CenterOfferElement reads the two offer slots.
 * When only one choice counts, it shows that car and hides the badge; otherwise it alternates
 * between slot 0 and slot 1 on each tap.
 */
using UnityEngine;

public class GUIWdAvailableCarOffer : MonoBehaviour {

    public UIWidget wdDiscount;
    public bool discountAvailable;
    
	int indexAux = 0;
	bool car0IsLocked,car1IsLocked,areTheSame,onlyOneCar;

	void OnEnable(){
		ManagerCarDiscountOffer.OnCarDiscountOfferChange += OnCarDiscountOfferChange;
		ManagerCarDiscountOffer.OnCarDiscountOfferReload += OnCarDiscountOfferReload;
        
        CarInfo.OnCarInfoUnlocked += OnCarInfoUnlocked;

		if (Singleton<ManagerCarDiscountOffer> .instance.isOfferAvailable()) {
			OnCarDiscountOfferChange();
		} else {
			OnCarDiscountOfferReload();
		}
		// Resets the alternation so the first tap after enabling shows slot 0.
		indexAux = 0;
    }

	void OnDisable(){
		ManagerCarDiscountOffer.OnCarDiscountOfferChange -= OnCarDiscountOfferChange;
		ManagerCarDiscountOffer.OnCarDiscountOfferReload -= OnCarDiscountOfferReload;
        CarInfo.OnCarInfoUnlocked -= OnCarInfoUnlocked;
    }

    void OnCarInfoUnlocked()
    {
        if(Singleton<ManagerCarDiscountOffer>.instance.isOfferAvailable())
        {
            OnCarDiscountOfferChange();
        }
        else
        {
            OnCarDiscountOfferReload();
        }
    }
	
	void OnCarDiscountOfferChange(){
        NGUITools.SetActive(wdDiscount.gameObject, true);
        discountAvailable = true;
    }

	void OnCarDiscountOfferReload(){
		NGUITools.SetActive(wdDiscount.gameObject, false);
        discountAvailable = false;
    }
	
	public void CenterOfferElement(){
		CheckDiscountedCars ();
		if (onlyOneCar) {
			// In the one-car case, slot 0 is shown when its car is locked and slot 1 otherwise.
			// For example, slot 0 locked and slot 1 unlocked shows slot 0.
			if (car0IsLocked) {
				GUIControllerMainMenu.instance.garageCarsManager.ShowCarWithID (Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected [0].carID);
			} else {
				GUIControllerMainMenu.instance.garageCarsManager.ShowCarWithID (Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected [1].carID);
			}
			NGUITools.SetActive (wdDiscount.gameObject, false);
		} else {
			GUIControllerMainMenu.instance.garageCarsManager.ShowCarWithID(Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected[indexAux].carID);
			indexAux++;
			// indexAux cycles 0, 1, 0, 1, one step per tap.
			if(indexAux > 1) indexAux = 0;
		}
		
	}

	void CheckDiscountedCars(){
		// A flag is updated only when its slot is non-null; a null slot keeps the value left from
		// the previous call.
		if (Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected [0] != null) {
			car0IsLocked = !Singleton<ManagerCarInfo>.instance.GetCarInfoById (Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected [0].carID).IsUnlock();
		}
		if (Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected [1] != null) {
			car1IsLocked = !Singleton<ManagerCarInfo>.instance.GetCarInfoById (Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected [1].carID).IsUnlock();
		}
		if (Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected [0] != null && Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected [1] != null) {
			areTheSame = (Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected [1].carID == Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected [0].carID);
		}

		// && binds tighter than ||, so this is true when both slots hold the same car id or when
		// exactly one is locked. For example, two different locked cars give false, so taps
		// alternate.
		onlyOneCar = (areTheSame || car0IsLocked && !car1IsLocked || !car0IsLocked && car1IsLocked);

	}
}    
