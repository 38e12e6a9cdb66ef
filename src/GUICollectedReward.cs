/*
 * Fills a reward widget in one of two modes. Collectable mode shows the coin reward for a
 * collectable's type. Toolkit mode shows fixed upgrade sprites and a red placeholder count. Each
 * init method turns its own root object on and the other one off, and DisableAll hides both.
 */
using UnityEngine;

public class GUICollectedReward : MonoBehaviour {
	#region Public properties
	[Header("Collected Icon")]
	public UISprite spIcon;
	public UISprite spIconShadow;

	[Header("Collected count")]
	public UILabel lblCountReward;

	[Header("Collected rewards")]
	public UILabel lblCurrencyAmount;
	public UILabel lblExperienceAmount;

	[Header("Objects to disable on toolkits")]
	public GameObject wdCollectable;
	public GameObject wdToolkit;

	[Header("Toolkit Icon")]
	public UISprite spToolkitIcon;
	public UISprite spToolkitIconShadow;

	[Header("Toolkit count")]
	public UILabel lblToolkitCountReward;
	#endregion
	#region Public methods
	public void InitKitUpgrade(){
		spToolkitIcon.spriteName = "Toolbox_03";
		spToolkitIconShadow.spriteName = "SPToolBoxShadow";
		spToolkitIconShadow.color = Singleton<GUIUtils>.instance.RojoPrincipal;
		// The count is a fixed placeholder string, not a computed value.
		lblToolkitCountReward.text = "--";
		lblToolkitCountReward.color = Singleton<GUIUtils>.instance.RojoPrincipal;
		wdCollectable.SetActive(false);
		wdToolkit.SetActive(true);
	}

	public void InitCollectable(BulleyeInfo colletable){
		spIconShadow.spriteName = "SPTierShadow";
		// The reward is found by casting the collectable's type enum to an index into the
		// manager's rewards list, so the enum order must match that list. Appending string.Empty
		// turns the number into text.
		lblCurrencyAmount.text = Singleton<ManagerBulleye>.instance.rewards[(int)colletable.type].reward + string.Empty;
		wdCollectable.SetActive(true);
		wdToolkit.SetActive(false);
	}
	public void DisableAll(){
		wdCollectable.SetActive(false);
		wdToolkit.SetActive(false);
	}
	#endregion
}
