/*
 * Shows the button for the active bundle offer, with its countdown, car blueprint sprite and
 * discount. While enabled it listens for bundle changes, bundle reloads, currency balance changes
 * and localization changes. A change shows the bundle view and refreshes it, and a reload switches
 * to the offer view instead. ShowPopUp instantiates the offer pop-up under the camera of the first
 * UI root.
 */
using UnityEngine;

/// <summary>
/// GUI PN offer.
/// desc: GUI del botón que abre el pop up de la bundle activa en el juego
/// </summary>
public class GUIPnOffer : MonoBehaviour
{
	#region Onjects
	public UIWidget wdBundle;
	public UIWidget wdOffer;
	#endregion

	#region labels
	public UILabel lbCrono;
	#endregion

	#region SpriteCarRef
	public UISprite spCar;
	#endregion

	public UILabel lbDiscount;
	public UILabel lbTitle;

	#region PopUps
	[Header("PopUp Oferta")]
	public GameObject pnPopUpCurrentOffert;
	#endregion

	/// <summary>
	/// Uses the camera object of the first listed UI root as the pop-up's parent.
	/// </summary>
	private GameObject currentUIRoot
	{
		get{ return UIRoot.list[0].GetComponentInChildren<UICamera>().gameObject;}
	}

	private Bundle bundle;

	private void OnEnable()
	{
		Localization.onLocalize+=Refresh;
		ManagerBundle.OnBundleChange+=OnBundleChange;
		ManagerBundle.OnBundleReload+=OnBundleReload;
		BillingEvents.OnCurrencyBalanceChanged+=Refresh;

		// With no current bundle the button starts in the reload state; otherwise it refreshes
		// from the bundle.
		bundle = ManagerBundle.instance.currentBundle;
		if(bundle == null)
		{
			OnBundleReload();
		}else{
			OnBundleChange(bundle);
		}
	}
	private void OnDisable()
	{
		Localization.onLocalize-=Refresh;
		ManagerBundle.OnBundleChange-=OnBundleChange;
		ManagerBundle.OnBundleReload-=OnBundleReload;
		BillingEvents.OnCurrencyBalanceChanged-=Refresh;
	}

	private void Update()
	{
		// Without internet the countdown shows a placeholder instead of the chronometer's time
		// left.
		if(!ManagerTime.instance.isInternetAvailable)
		{
			lbCrono.text = "--:--:--";
		}
		else
		{
			lbCrono.text = Converter.SecondsToHhMmSs( IAPChronometer.instance.chronoController.data.timeLeft , false );
		}

	}

	void OnBundleChange (Bundle bundle)
	{
		this.bundle = bundle;
		if(wdBundle) NGUITools.SetActive(wdBundle.gameObject , true);
		if(wdOffer) NGUITools.SetActive(wdOffer.gameObject , false);
		Refresh ();
	}

	void OnBundleReload ()
	{
		if(wdBundle) NGUITools.SetActive(wdBundle.gameObject , false);
		if(wdOffer) NGUITools.SetActive(wdOffer.gameObject , true);
	}

	public void ShowPopUp()
	{
		NGUITools.AddChild(currentUIRoot, pnPopUpCurrentOffert);
	}


	/// <summary>
	/// Lets the currency event reach Refresh; the currency type is ignored.
	/// </summary>
	private void Refresh( CurrencyType currencyType )
	{
		Refresh();
	}

	private void Refresh()
	{
		if(ManagerBundle.instance.data.isStarterPack)
		{
			lbTitle.text = Localization.Get("offer_starter");
		}
		else
		{
			lbTitle.text = Localization.Get("offer_limited");
		}

		// The title is set even without a bundle, but the sprite and discount need one.
		if( bundle == null ) return;
		spCar.spriteName = GUIUtils.instance.GetBluePrintFromCurrencyType( bundle.bluprintsCurrency );
		lbDiscount.text = "" + bundle.discount;
	}
}
