/*
 * Tutorial popup for a full car trunk. While it is shown, the game is paused and back-button
 * actions are cleared, and the trunk fill is displayed as amount/size. Claiming marks the trunk
 * tutorial done, opens the trunk game popup and then destroys this popup.
 */
using UnityEngine;

public class GUIPnTutoTrunkFilled : MonoBehaviour {

	public UILabel lbAmount;
	private UIPanel trungGamePopUp;

	private void OnEnable()
	{
		Singleton<BackButton>.instance.Clear();
		Scene2GameLogic.instance.Pause();
	}

	void Start() {
		trungGamePopUp = FindObjectOfType<GUIWdCarTrunkGame>().trungGamePopUp;
		// For example, an amount of 5 in a trunk of size 10 shows as "5/10".
		lbAmount.text = 
			Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.amount + "/" + 
			Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.trunk.size;
		Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.notification);
	}

	public void TutoClaimTrunkButton() {
		Singleton<ManagerTutorial>.instance.carTrunk = true;
		NGUITools.SetActive(trungGamePopUp.gameObject, true);
		Destroy(gameObject);
	}
}
