/*
 * Runs the offer pop-up. On enable it subscribes to bundle and currency events, registers
 * ClosePopUpOffer with the back button, loads the current bundle and plays a notification sound.
 * Any change or reload that leaves no bundle closes the pop-up; otherwise Refresh redraws colors,
 * amounts, car sprites and the store price. Closing runs the optional callback given to Init and
 * destroys the object, and Buy closes first and then buys the bundle kept in the field.
 */
using UnityEngine;

/// <summary>
/// GUI PN offer.
/// desc: GUI del pop up de la bundle activa en el juego.
/// </summary>
public class GUIPnPopUpOffer : MonoBehaviour 
{
	public UILabel lbCrono;
	public UILabel lbBundlePrice;
	public UILabel lbBlueprintsAmount;
	public UILabel lbSoftAmount;
	public UILabel lbDiscount;
	public UILabel lbTitle;
	public UIWidget[] blackToWhiteElements;
	public UIWidget[] blackToBlueElements;
	public UIWidget wdStarterPack;
	public UIWidget wdRegularBundle;
	public UISprite spCar1;
	public UISprite spCar2;

	private Bundle bundle;

	/// <summary>
	/// Optional callback run on close; it is set through Init.
	/// </summary>
	public DoSomethingOnCloseAds doSomethingOnCloseAds;
	
	private void OnEnable()
	{
		ManagerBundle.OnBundleChange+=OnBundleChange;
		ManagerBundle.OnBundleReload+=OnBundleReload;
		BillingEvents.OnCurrencyBalanceChanged+=Refresh;
		
		BackButton.instance.AddAction(new BackButton.BackButtonAction(ClosePopUpOffer));
		
		bundle = ManagerBundle.instance.currentBundle;
		// Goes through the reload path, so a missing bundle closes the pop-up as soon as it opens.
		OnBundleReload();


		GUIAudioController.instance.PlayAudioClip(GUIAudioClip.notification);
	}
	private void OnDisable()
	{
		ManagerBundle.OnBundleChange-=OnBundleChange;
		ManagerBundle.OnBundleReload-=OnBundleReload;
		BillingEvents.OnCurrencyBalanceChanged-=Refresh;
	}
	
	private void OnDestroy()
	{
		// The back action is removed on destroy, not on disable, so it stays registered while the
		// object is only inactive.
		BackButton.instance.RemoveAction(new BackButton.BackButtonAction(ClosePopUpOffer));
	}
	
	
	private void OnBundleReload ()
	{
		bundle = ManagerBundle.instance.currentBundle;
		if(bundle == null)
		{
			ClosePopUpOffer();
		}else{
			Refresh();
		}
	}
	
	private void OnBundleChange (Bundle bundle)
	{
		this.bundle = bundle;
		if(bundle == null)
		{
			ClosePopUpOffer();
		}else{
			Refresh ();
		}
	}
	
	private void Update()
	{
		if(!ManagerTime.instance.isInternetAvailable)
		{
			lbCrono.text = "--:--:--";
		}
		else
		{
			lbCrono.text = Converter.SecondsToHhMmSs( IAPChronometer.instance.chronoController.data.timeLeft , false );
		}
		
	}
	
	public void Buy()
	{
		// The bundle stays in the field, so the purchase still runs after Destroy is requested;
		// Unity destroys the object at the end of the frame.
		ClosePopUpOffer();
		bundle.Buy();
	}
	
	public void ClosePopUpOffer()
	{
		
		if(doSomethingOnCloseAds != null)
		{
			doSomethingOnCloseAds();
		}
		
		Destroy(this.gameObject);
	}
	
	public void Init( DoSomethingOnCloseAds doSomethingOnCloseAds ) 
	{
		this.doSomethingOnCloseAds = doSomethingOnCloseAds;
	}
	
	
	private void Refresh( CurrencyType type )
	{
		Refresh();
	}
	
	private void Refresh()
	{
		// Starter packs use white and blue text with the starter title, and other bundles turn
		// both color lists black.
		if(ManagerBundle.instance.data.isStarterPack)
		{
			lbCrono.color = GUIUtils.instance.AzulLetrasBluprint;
			lbTitle.text = Localization.Get("offer_starter_colored");
			foreach(UIWidget wdgt in blackToWhiteElements)
			{
				wdgt.color = GUIUtils.instance.Blanco;				
			}
			foreach(UIWidget wdgt in blackToBlueElements)
			{
				wdgt.color = GUIUtils.instance.AzulLetrasBluprint;				
			}
		}
		else
		{
			lbCrono.color = GUIUtils.instance.hardCurrencyIconL;
			lbTitle.text = Localization.Get("offer_limited_colored");
			
			foreach(UIWidget wdgt in blackToWhiteElements)
			{
				wdgt.color = GUIUtils.instance.Negro;				
			}
			foreach(UIWidget wdgt in blackToBlueElements)
			{
				wdgt.color = GUIUtils.instance.Negro;				
			}
		}
		NGUITools.SetActive(wdStarterPack.gameObject, ManagerBundle.instance.data.isStarterPack);
		NGUITools.SetActive(wdRegularBundle.gameObject, !ManagerBundle.instance.data.isStarterPack);
		lbBlueprintsAmount.text = bundle.bluprintsAmount.ToString();
		// N0 with the shared culture adds group separators, so 25000 shows as 25,000 in an English
		// culture.
		lbSoftAmount.text = bundle.softAmount.ToString("N0", GUIUtils.instance.ci);
		spCar1.spriteName = spCar2.spriteName = GUIUtils.instance.GetBluePrintFromCurrencyType( bundle.bluprintsCurrency );
		lbDiscount.text = bundle.discount.ToString();
		// The price comes from the billing store item for the bundle's store ID, cast to
		// VirtualBundle. The label joins the amount and currency code, for example 4.99 USD.
		VirtualBundle billingBundle = (VirtualBundle)ManagerBilling.instance.GetVirtualItemById(bundle.idBillingStore);
		double cost = billingBundle.purchaseType.amount;
		lbBundlePrice.text = cost.ToString() + " " + billingBundle.purchaseType.currencyCode;
	}
}
