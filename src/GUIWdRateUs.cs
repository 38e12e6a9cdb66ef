/*
 * Two button handlers pass the player's choice to ManagerRateUs and then destroy this popup's
 * GameObject.
 */
using UnityEngine;

public class GUIWdRateUs : MonoBehaviour {
	
	public void RemindMeLater(){
		Singleton<ManagerRateUs>.instance.RemindMeLater();
		NGUITools.Destroy(this.gameObject);
	}

	public void Rate(){
		Singleton<ManagerRateUs>.instance.Rate();
		NGUITools.Destroy(this.gameObject);
	}

}
