/*
 * Drives the car paint workshop screen: it spawns a display copy of the selected car and lets the
 * player pick a part (body, windscreen or rims). For that part the player browses tone groups and
 * the color swatches in each, previews a color on the car, and then buys and/or applies it.
 * Picking a part creates a part-specific ControllerWorkshop, and every later color query and
 * change goes through it, so most methods need a part to have been opened first. Swatches report
 * clicks through a static event that ClickedColor handles. The back button decides whether leaving
 * a part view is allowed or first asks to keep or discard an unapplied preview, and free view
 * swaps to an orbit camera and later rebuilds the part view without resetting the selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Raised after a color has been painted and applied to the car.
/// </summary>
public delegate void CarCustomizationEventCallBack();
/// <summary>
/// Raised after a hard-currency color purchase completes.
/// </summary>
public delegate void CarCustomizationPayEventCallBack();

public class GUIControllerWorkshop : MonoBehaviour
{
    public GameObject spawnPoint;

    [Header("Paneles GUI")]
    public UIPanel pnWorkshopCarPartSelection;
    public UIPanel pnWorkshopCarpainting;
    public UIPanel pnFreeView;
    public UIPanel pnLostLastChanges;

    [Header("pnWorkshopCarpainting")]
    public UIGrid wdTonePickerGrid;
    public UIGrid wdColorPickerGrid;
    public UIPanel pnColorPicker;

    [Header("pnPayButton")]
    public UIWidget wdPayButton;
    public UILabel lbPayButton;

    [Header("pnApplyButton")]
    public UIWidget wdApplyButton;
    public UILabel lblApplyButton;

    [Header("pnLostLastChanges")]
    public UILabel lbElementName;
    public UILabel lbElementPrice;
    public UILabel lbAlreadyBought;

    [Header("pnCarPartButton")]
    public CarPartSelector carPartBodyButton;
    public CarPartSelector carPartWindScreenButton;
    public CarPartSelector carPartWheelCoverButton;

    [Header("pnFreView")]
    public UIWidget wdFreeViewButton;
    public Camera cameraFreeView;

    [Header("camera3D")]
    public Camera mainCamera;
    public Transform cameraMainPosition;
    public Transform cameraWheelPosition;
    public Transform cameraBodyPosition;
    public Transform cameraWindowPosition;
    /// <summary>
    /// Part whose view is open; EnterFreeView reads it to choose the camera target.
    /// </summary>
    private CarPartSelector currentCarPart;

    public CarInfo carInfo;
    public CarStatus carStatus;

    [Header("Prefab GRID")]

    public GameObject prefabTone;
    public GameObject prefabBackground;

    public UILabel lblCarPartSelected;
    public UILabel icCarpartSelected;

    ///////////////////////////////////////////////////
    // Variables de control
    ///////////////////////////////////////////////////
    public ColorInfo colorInfoSelected;
    /// <summary>
    /// Set by LoadColorBackgrounds to the tone whose swatches are listed, and reset to the tone
    /// holding the car's applied color when a part is opened.
    /// </summary>
    private ColorToneInfo colorToneInfoSelected;    //Color padre de escala de colores

    /// <summary>
    /// Swatch that currently shows the selection marker, kept so the next click can clear it.
    /// </summary>
    private GUIWdWorkshopColor gUIWdWorkshopColor;
    private GUIPnFreeView guiPnFreeView;

    /// <summary>
    /// Part last clicked; reopened when leaving free view and used for the keep-or-discard prompt
    /// text.
    /// </summary>
    private CarPartSelector currentSelector;
    public CarColorsInfo carColorsInfo;
    /// <summary>
    /// Created in UpdateUICarPartSelected; stays null until a part is opened, which
    /// CheckCanChangeView and OnDisable test.
    /// </summary>
    private ControllerWorkshop controllerWorkshop;

    ///////////////////////////////////////////////////
    // Singleton
    ///////////////////////////////////////////////////	

    private bool isLoaded = false;
    /// <summary>
    /// Cached on first access by the instance getter.
    /// </summary>
    private static GUIControllerWorkshop _instance = null;
    public static event CarCustomizationEventCallBack OnCarCustomizationApply;
    public static event CarCustomizationPayEventCallBack OnCarCustomizationPay;

    /// <summary>
    /// Finds the scene's instance the first time it is asked for and caches it.
    /// </summary>
    public static GUIControllerWorkshop instance
    {
        get
        {
            if (_instance == null)
                _instance = GameObject.FindObjectOfType<GUIControllerWorkshop>();
            return _instance;
        }
    }

    /// <summary>
    /// Part shown most recently, kept so Localize can re-translate its title when the language
    /// changes.
    /// </summary>
    CarPartSelector lastCarPartSelector;

    /// <summary>
    /// Subscribes to swatch clicks and language changes, optionally preloads an ad, spawns the car
    /// only on the first enable and registers OpenMap as the back action.
    /// </summary>
    void OnEnable()
    {
        GUIWdWorkshopColor.OnWorkShopBackgroundPicked += ClickedColor;
        Localization.onLocalize += Localize;

        if (Singleton<RemoteConfiguration>.instance.adplacementWorkshopEnter)
        {
            Singleton<ManagerAdsChronometer>.instance.LoadAdsPreviewForActions(null);
        }

        if (!isLoaded)
        {
            InicializaWorkShopCar();
        }

        Singleton<BackButton>.instance.AddAction(OpenMap);  
    }

    /// <summary>
    /// Reverts any previewed but unapplied color and saves the car's visuals before the screen goes
    /// away. It then drops the subscriptions, hides the lost-changes panel, stops coroutines and
    /// removes the back action.
    /// </summary>
    void OnDisable()
    {
        GUIWdWorkshopColor.OnWorkShopBackgroundPicked -= ClickedColor;
        Localization.onLocalize -= Localize;

        if (controllerWorkshop != null)
        {
            controllerWorkshop.NotApplyChanges(carStatus, carColorsInfo);
            if (carStatus != null)
                carStatus.SaveVisualsColor();
        }

        if (pnLostLastChanges != null)
            pnLostLastChanges.gameObject.SetActive(false);

        StopAllCoroutines();

        if(Singleton<BackButton>.instance)
        Singleton<BackButton>.instance.RemoveAction(OpenMap);        
        
    }

    void Localize()
    {
        if (lastCarPartSelector != null)
        {
            lblCarPartSelected.text = Localization.Get(CarPartToLocalizableKey(lastCarPartSelector.carPart));            
        }
    }

    /// <summary>
    /// Spawns the selected car's dummy under the spawn point and wires the three part buttons to
    /// it. It also snapshots the car's body, window and rim colors into carColorsInfo, which
    /// currentCarColor and NotApplyChanges read as the applied colors.
    /// </summary>
    public void InicializaWorkShopCar()
    {
        // Set first so a later OnEnable does not spawn a second copy.
        isLoaded = true;
        carInfo = Singleton<ManagerCarLoader>.instance.selectedCarInfo;

        carDummy = GameObject.Instantiate(carInfo.dummyCar, spawnPoint.transform.position, spawnPoint.transform.rotation);
        carDummy.transform.SetParent(spawnPoint.transform);

        carStatus = carDummy.GetComponentInChildren<CarStatus>();
        carDummyInfo = carDummy.GetComponent<CarDummyInfo>();
        carPartBodyButton.Initialize(carDummyInfo);
        carPartWheelCoverButton.Initialize(carDummyInfo);
        carPartWindScreenButton.Initialize(carDummyInfo);

        pnWorkshopCarpainting.gameObject.SetActive(false);

        guiPnFreeView = pnFreeView.GetComponent<GUIPnFreeView>();
        carColorsInfo = new CarColorsInfo(Singleton<ManagerCarLoader>.instance.selectedCarInfo.carVisualsConfiguration.colorConfiguration.colorInfo.bodyColor,
                                           Singleton<ManagerCarLoader>.instance.selectedCarInfo.carVisualsConfiguration.colorConfiguration.colorInfo.windowColor,
                                          Singleton<ManagerCarLoader>.instance.selectedCarInfo.carVisualsConfiguration.colorConfiguration.colorInfo.rimColor);

        // controllerWorkshop is still null here, so CheckCanChangeView passes and the overview
        // with only the part buttons opens.
        LoadPreviewCarMode();
    }

    /// <summary>
    /// Turns off the part buttons, pay button, panels and free view camera, leaving each caller to
    /// enable what its mode needs.
    /// </summary>
    private void HideAll()
    {
        carPartBodyButton.Disable();
        carPartWheelCoverButton.Disable();
        carPartWindScreenButton.Disable();

        wdPayButton.gameObject.SetActive(false);

        NGUITools.SetActive(pnWorkshopCarPartSelection.gameObject, false);
        pnWorkshopCarpainting.gameObject.SetActive(false);
        pnFreeView.gameObject.SetActive(false);
        wdFreeViewButton.gameObject.SetActive(false);
        cameraFreeView.gameObject.SetActive(false);
    }

    private void EnableButton()
    {
        carPartBodyButton.Enable();
        carPartWheelCoverButton.Enable();
        carPartWindScreenButton.Enable();

        NGUITools.SetActive(pnWorkshopCarPartSelection.gameObject, true);
    }

    /// <summary>
    /// Shows the clicked tone's swatches, highlights its button and scrolls the color grid. If this
    /// is the tone the chosen color came from, the chosen swatch is centred: the default swatch is
    /// added first, so a swatch with index 3 is child 4. Any other tone centres the third child.
    /// </summary>
    void ClickedTone(ColorToneInfo workShopTone)
    {
        LoadColorBackgrounds(workShopTone);
        RefreshToneUI(workShopTone);

        if (workShopTone == selectedColorTone)
        {
            CenterScrollOnSelectedPaint(wdColorPickerGrid.GetChildList()[selectedIndex+1].transform);
        }
        else
        {
            CenterScrollOnSelectedPaint(wdColorPickerGrid.GetChildList()[2].transform);
        }
        
        // Remembered so ClickedColor can record which tone the picked color belongs to.
        lastColorTone = workShopTone;
    }

    /// <summary>
    /// Handles a swatch click: moves the selection marker, previews the color on the car and swaps
    /// between the apply and pay buttons.
    /// </summary>
    void ClickedColor(GUIWdWorkshopColor workShopColor)
    {
        if (gUIWdWorkshopColor != null)
            gUIWdWorkshopColor.UnSelect();

        gUIWdWorkshopColor = workShopColor;
        gUIWdWorkshopColor.Select();
        colorInfoSelected = workShopColor.colorInfo;

        // Only indexes 1 through 17 recentre the scroll.
        if (colorInfoSelected.index >= 1 && colorInfoSelected.index <= 17)
        {
            CenterScrollOnSelectedPaint(workShopColor.transform);
        }

        // Recorded so reopening this tone centres the same swatch.
        selectedColorTone = lastColorTone;
        selectedIndex = colorInfoSelected.index;

        controllerWorkshop.UpdateColor(carStatus, colorInfoSelected);

        // Owned colors and the part's default color can be applied straight away; any other color
        // shows the pay button first.
        if(colorInfoSelected.status == PurchaseStatus.Purchase || controllerWorkshop.ColorDefault(carInfo) == colorInfoSelected)
        {
            wdPayButton.gameObject.SetActive(false);
            wdApplyButton.gameObject.SetActive(true);
            controllerWorkshop.UpdateApplyButton(carColorsInfo, colorInfoSelected, wdApplyButton);
        } else
        {
            wdApplyButton.gameObject.SetActive(false);
            wdPayButton.gameObject.SetActive(true);
        }

        // The price label is filled even when the pay button stays hidden.
        lbPayButton.text = colorInfoSelected.price.ToString("N0", Singleton<GUIUtils>.instance.ci);

        RefreshColorGridUI();
    }

    #region Part Cat

    /// <summary>
    /// Registers LoadPreviewCarMode as the back action so back returns to the part overview.
    /// </summary>
    public void CarPartClicked(CarPartSelector carPart)
    {
        Singleton<BackButton>.instance.AddAction(LoadPreviewCarMode);
        currentSelector = carPart;
        UpdateUICarPartSelected(carPart);
    }

    /// <summary>
    /// Builds the painting view for a part. The part controller has to be created before the tone
    /// list and the current color are read. With fromFreeView true, the tone and color already
    /// selected are kept. Otherwise the tone holding the car's applied color is chosen, falling
    /// back to the first tone.
    /// </summary>
    private void UpdateUICarPartSelected(CarPartSelector carPartSelector, bool fromFreeView = false)
    {
        HideAll();
        pnWorkshopCarpainting.gameObject.SetActive(true);
        // Handle kept so LoadPreviewCarMode can stop the delayed free view button.
        freeViewButtonCoroutine = StartCoroutine(workarroundFreeView());

        PlayTransition(carPartSelector.cameraPosition);

        switch (carPartSelector.carPart)
        {
            case CarPart.Body:  controllerWorkshop = new ControllerWorkshopBody(); break;
            case CarPart.WindScreen:        controllerWorkshop = new ControllerWorkshopWindow(); break;
            case CarPart.WheelCover:      controllerWorkshop = new ControllerWorkshopRims(); break;
        }

        currentCarPart = carPartSelector;
        lastCarPartSelector = carPartSelector;
        lblCarPartSelected.text = Localization.Get(CarPartToLocalizableKey(carPartSelector.carPart));
        icCarpartSelected.text = CarPartSelectedToIconChar(carPartSelector.carPart);

        WorkShopValues tonoValuesGUI = controllerWorkshop.CurrentRangeColor();

        // Old tone buttons are only hidden here, not destroyed, before the new set is added.
        foreach(Transform obj in wdTonePickerGrid.GetChildList()) {
            obj.gameObject.SetActive(false);
        }

        foreach (ColorToneInfo tone in tonoValuesGUI.tone)
        {
            GameObject obj = NGUITools.AddChild(wdTonePickerGrid.gameObject, prefabTone);
            obj.name = "Bt" + tone.nameTone;
            GUIWdWorkshopTone wdWorkShopTone = obj.GetComponent<GUIWdWorkshopTone>();

            wdWorkShopTone.Inicialice(tone);
            
            // Per-iteration copy so each button's click delegate sends its own tone.
            ColorToneInfo workArroundClicked = tone;
            UIButton button = obj.GetComponent<UIButton>();
            EventDelegate.Set(button.onClick, delegate { ClickedTone(workArroundClicked); });
        }

        wdTonePickerGrid.repositionNow = true;
        wdTonePickerGrid.Reposition();

        if (!fromFreeView) {
            colorToneInfoSelected = null;
            // Picks the first tone whose swatches contain the car's applied color for this part.
            foreach (ColorToneInfo tonoValuesGUITone in tonoValuesGUI.tone)
            {
                ColorInfo color = Array.Find(tonoValuesGUITone.background, x => x.Equals(currentCarColor()));

                if (color != null)
                {       //Selecciono el indano de dicha escala
                    colorToneInfoSelected = tonoValuesGUITone;
                    break;
                }
            }

            if (colorToneInfoSelected == null)
                colorToneInfoSelected = tonoValuesGUI.tone[0];

            // Starts with the applied color selected, so CheckCanChangeView allows leaving until
            // another swatch is picked.
            colorInfoSelected = currentCarColor();
        }

        ClickedTone(colorToneInfoSelected);
    }

    /// <summary>
    /// Localisation key for the part title; an unlisted part gives an empty key.
    /// </summary>
    private string CarPartToLocalizableKey(CarPart part)
    {
        switch (part)
        {
            case CarPart.Body: return "workshop_body_paint";
            case CarPart.WheelCover: return "workshop_rims_paint";
            case CarPart.WindScreen: return "workshop_window_tint";
        }

        return string.Empty;
    }

    /// <summary>
    /// Glyph shown in the icon label for the part; an unlisted part gives an empty string.
    /// </summary>
    private string CarPartSelectedToIconChar(CarPart part)
    {
        switch (part)
        {
            case CarPart.Body: return "b";
            case CarPart.WheelCover: return "a";
            case CarPart.WindScreen: return "c";
        }

        return string.Empty;
    }

    /// <summary>
    /// Shows the keep-or-discard panel for an unapplied color, with its price when still unpaid or
    /// the already-bought label when owned. It also registers LoadPreviewCarMode as the back action
    /// again.
    /// </summary>
    private void UpdateUICarPartSelectedNotSave(string text)
    {
        pnLostLastChanges.gameObject.SetActive(true);
        lbElementName.text = text;

        if (colorInfoSelected.status == PurchaseStatus.NotPurchase)
        {
            lbElementPrice.text = colorInfoSelected.price.ToString("N0", Singleton<GUIUtils>.instance.ci);
        }

        NGUITools.SetActive(lbElementPrice.gameObject, colorInfoSelected.status == PurchaseStatus.NotPurchase);
        NGUITools.SetActive(lbAlreadyBought.gameObject, colorInfoSelected.status == PurchaseStatus.Purchase);

        Singleton<BackButton>.instance.AddAction(LoadPreviewCarMode);
    }

    private void UpdateUILevelNotReached(int nivel)
    {
        wdPayButton.gameObject.SetActive(false);
        wdApplyButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Keep option of the lost-changes panel. Unpaid colors go through a hard-currency purchase
    /// whose success callback paints and applies; owned ones are painted and applied at once.
    /// </summary>
    public void ApplyChanges()
    {
        if (colorInfoSelected.status == PurchaseStatus.NotPurchase)
        {
            Singleton<ManagerBilling>.instance.Buy(PaintCarAndApplyOnPay, new Price(colorInfoSelected.price, CurrencyType.HARD_CURRENCY));
        }
        else
        {
            PaintCarAndApply();
        }
    }

    /// <summary>
    /// Discard option: restores the applied color on the car, resets the selection to it, which
    /// lets CheckCanChangeView pass, and runs the back action.
    /// </summary>
    public void NotApplyChanges()
    {
        controllerWorkshop.NotApplyChanges(carStatus, carColorsInfo);
        colorInfoSelected = currentCarColor();
        carStatus.SaveVisualsColor();
        Singleton<BackButton>.instance.ExecuteBackButtonAction();
    }

    /// <summary>
    /// Buys the selected color without applying it; PaintOnPay runs on success.
    /// </summary>
    public void PayColor()
    {
        Singleton<ManagerBilling>.instance.Buy(PaintOnPay, new Price(colorInfoSelected.price, CurrencyType.HARD_CURRENCY));
    }

    /// <summary>
    /// Commits the selected color through the part controller, saves the visuals, hides the apply
    /// button and redraws the swatch markers.
    /// </summary>
    public void ApplyColor()
    {
        controllerWorkshop.ApplyChanges(carStatus, carColorsInfo, colorInfoSelected);
        carStatus.SaveVisualsColor();
        wdApplyButton.gameObject.SetActive(false);
        RefreshColorGridUI();
    }

    /// <summary>
    /// Marks the selected color as owned and saves it; the analytics purchase event is sent only
    /// when the color was not already owned.
    /// </summary>
    private void PaintCar()
    {
        if (colorInfoSelected.status != PurchaseStatus.Purchase)
        {
            Singleton<ManagerAnalitycs>.instance.VanityPurchase(
            Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID,
            Singleton<ManagerCarLoader>.instance.selectedCarInfo.carProgress.level,
            colorInfoSelected.type_index,
            colorInfoSelected.type,
            colorInfoSelected.price,
            colorInfoSelected.id);
        }

        colorInfoSelected.status = PurchaseStatus.Purchase;
        colorInfoSelected.Save();

        wdPayButton.gameObject.SetActive(false);
        RefreshColorGridUI();
    }

    /// <summary>
    /// After a pay-only purchase the apply button appears so the player can still choose to apply.
    /// </summary>
    private void PaintOnPay()
    {
        PaintCar();
        wdApplyButton.gameObject.SetActive(true);
        if (OnCarCustomizationPay != null)
            OnCarCustomizationPay();

        Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.buyAlter);
    }

    private void PaintCarAndApplyOnPay()
    {
        PaintCarAndApply();

        if (OnCarCustomizationPay != null)
            OnCarCustomizationPay();
    }

    /// <summary>
    /// Paints, applies, raises OnCarCustomizationApply and then runs the current back action.
    /// </summary>
    public void PaintCarAndApply()
    {
        PaintCar();
        ApplyColor();

        if (OnCarCustomizationApply != null)
            OnCarCustomizationApply();

        Singleton<BackButton>.instance.ExecuteBackButtonAction();
    }
    #endregion
    #region Utils

    /// <summary>
    /// Rebuilds the color grid for a tone: the part's default color comes first, then every other
    /// color of the tone. Those are numbered 0, 1, 2 in tone order, skipping the default, so
    /// backgrounds A, default, B give A=0, B=1 and children default, A, B.
    /// </summary>
    private void LoadColorBackgrounds(ColorToneInfo tonoValuesGUI)
    {
        colorToneInfoSelected = tonoValuesGUI;

        // On the first tone load after free view, restores the pay or apply button that HideAll
        // hid, using the same rule as ClickedColor, then clears the flag.
        if (freeview)
        {
            wdPayButton.gameObject.SetActive(freeview && colorInfoSelected.status == PurchaseStatus.NotPurchase && controllerWorkshop.ColorDefault(carInfo) != colorInfoSelected);
            wdApplyButton.gameObject.SetActive(freeview && (colorInfoSelected.status == PurchaseStatus.Purchase || controllerWorkshop.ColorDefault(carInfo) == colorInfoSelected));
            freeview = false;
        }

        // DestroyImmediate empties the grid at once so old swatches are not counted in the new
        // layout or child indexes.
        foreach (Transform obj in wdColorPickerGrid.GetChildList())
        {
            obj.gameObject.SetActive(false);
            GameObject.DestroyImmediate(obj.gameObject);
        }

        // A null tone leaves the grid empty.
        if(colorToneInfoSelected != null)
        {
            ColorInfo defaultColorInfo = controllerWorkshop.ColorDefault(carInfo);

            //Default
            GameObject obj = NGUITools.AddChild(wdColorPickerGrid.gameObject, prefabBackground);
            obj.name = "Bt" + defaultColorInfo.id;
            GUIWdWorkshopColor wdWorkShopBackground = obj.GetComponent<GUIWdWorkshopColor>();
            wdWorkShopBackground.InicialiceDefault(defaultColorInfo);

            int i = 0;
            //No default
            foreach (ColorInfo background in colorToneInfoSelected.background)
            {
                if (background.Equals(defaultColorInfo))
                    continue;
                 
                ColorInfo workArroundBackground = background;
                GameObject o = NGUITools.AddChild(wdColorPickerGrid.gameObject, prefabBackground);
                o.name = "Bt" + background.id;
                GUIWdWorkshopColor w = o.GetComponent<GUIWdWorkshopColor>();
                w.Inicialice(workArroundBackground);

                background.index = i;
                i++;
            }
            RefreshColorGridUI();
        }

        wdColorPickerGrid.repositionNow = true;
        wdColorPickerGrid.Reposition();
    }

    /// <summary>
    /// Colors every tone button, highlighting the one matching tone.
    /// </summary>
    private void RefreshToneUI(ColorToneInfo tone)
    {

        foreach (Transform obj in wdTonePickerGrid.GetChildList())
        {
            GUIWdWorkshopTone wdWorkShopTone = obj.gameObject.GetComponent<GUIWdWorkshopTone>();
            wdWorkShopTone.Refresh(tone);
        }
    }

    /// <summary>
    /// Lets every swatch redraw its applied, price and selected markers against the current
    /// selection and the car's applied color.
    /// </summary>
    private void RefreshColorGridUI()
    {
        foreach (Transform obj in wdColorPickerGrid.GetChildList())
        {
            GUIWdWorkshopColor wdWorkShopBackground = obj.gameObject.GetComponent<GUIWdWorkshopColor>();
            wdWorkShopBackground.Refresh(colorInfoSelected, currentCarColor());
        }
    }

    /// <summary>
    /// Applied color of the open part, read from carColorsInfo by the part controller; requires
    /// controllerWorkshop to be set.
    /// </summary>
    private ColorInfo currentCarColor()
    {
        return controllerWorkshop.CurrentCarColor(carColorsInfo);
    }

    public void GoTo2Game()
    {
       Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.GAME, true);
    }

    /// <summary>
    /// The mapOpen flag makes a repeated call load the map only once.
    /// </summary>
    public void OpenMap()
    {
        if (Singleton<ManagerScenes>.instance.mapOpen)
            return;

        Singleton<ManagerScenes>.instance.mapOpen = true;
        Singleton<ManagerScenes>.instance.LoadMap();
        StopCoroutine(workarroundFreeView());
    }

    public void OpenGarage()
    {
        Singleton<ManagerScenes>.instance.GoToGarage(Singleton<ManagerCarLoader>.instance.selectedCarInfo);
    }

    /// <summary>
    /// Back action for part views: returns to the part overview when nothing unapplied is
    /// previewed; otherwise it opens the keep-or-discard panel instead.
    /// </summary>
    public void LoadPreviewCarMode()
    {
        if (CheckCanChangeView())
        {
            if (freeViewButtonCoroutine != null)
                StopCoroutine(freeViewButtonCoroutine);
            HideAll();
            EnableButton();
            PlayTransition(cameraMainPosition);
        }
        else
        {
            this.UpdateUICarPartSelectedNotSave(Singleton<GUIUtils>.instance.GetCarPaintPartKeyFromCarPart(currentSelector.carPart));
        }
    }

    public void PlayTransition(Transform to)
    {
        mainCamera.GetComponent<CameraTransition>().Move(to);
    }

    /// <summary>
    /// Allows leaving when no part has been opened, nothing is selected, or the selection equals
    /// the applied color; any other selection blocks it.
    /// </summary>
    private bool CheckCanChangeView()
    {
        if (controllerWorkshop != null)
        {
            //Cuando no tengo color seleccionado
            if (colorInfoSelected == null || currentCarColor().Equals(colorInfoSelected))
            {
                return true;
            }
            else if ((colorInfoSelected != null && !currentCarColor().Equals(colorInfoSelected)) ||
                    (colorInfoSelected != null && !currentCarColor().Equals(colorInfoSelected) && controllerWorkshop.ColorDefault(carInfo).Equals(colorInfoSelected)))
            {
                return false;
            }
            //No puede cambiar de vista
            return false;
        }

        return true;
    }

    #endregion
    #region FreeView
    bool freeview = false;

    /// <summary>
    /// Switches to the orbit camera around the car, starting from the camera position of the open
    /// part, and registers ExitFreeView as the back action. The flag makes the next tone load
    /// restore the pay and apply buttons.
    /// </summary>
    public void EnterFreeView()
    {
        freeview = true;
        Singleton<BackButton>.instance.AddAction(ExitFreeView);
        HideAll();
        pnFreeView.gameObject.SetActive(true);
        cameraFreeView.gameObject.SetActive(true);

        switch (currentCarPart.carPart)
        {
            case CarPart.Body: guiPnFreeView.InitializeAndMove(spawnPoint.transform, mainCamera.transform, cameraBodyPosition); break;
            case CarPart.WindScreen: guiPnFreeView.InitializeAndMove(spawnPoint.transform, mainCamera.transform, cameraWindowPosition); break;
            case CarPart.WheelCover: guiPnFreeView.InitializeAndMove(spawnPoint.transform, mainCamera.transform, cameraWheelPosition); break;
        }
    }

    /// <summary>
    /// Rebuilds the part view with fromFreeView set, so the current tone and color selection
    /// survive.
    /// </summary>
    private void ExitFreeView()
    {
        guiPnFreeView.FinalizeCamera();
        HideAll();

        UpdateUICarPartSelected(currentSelector, true);
    }

    Coroutine freeViewButtonCoroutine;

    /// <summary>
    /// Shows the free view button 0.8 seconds after a part view opens.
    /// </summary>
    IEnumerator workarroundFreeView()
    {
        yield return new WaitForSeconds(0.8f);
        wdFreeViewButton.gameObject.SetActive(true);
    }

    #endregion
    #region ScrollView
    /// <summary>
    /// Centres a swatch in the clipped color picker by springing the panel to the negated local
    /// position of the swatch, so the swatch lands on the panel origin. Axes the scroll view cannot
    /// move keep the panel's current coordinate, and nothing happens when the panel is missing or
    /// unclipped.
    /// </summary>
    public void CenterScrollOnSelectedPaint(Transform scrollElementTransform)
    {
        Transform elementTransform = scrollElementTransform;

        if (pnColorPicker != null && pnColorPicker.clipping != UIDrawCall.Clipping.None)
        {
            var scrollView = pnColorPicker.GetComponent<UIScrollView>();
            var localPosition = -pnColorPicker.cachedTransform.InverseTransformPoint(elementTransform.position);

            if (!scrollView.canMoveHorizontally) localPosition.x = pnColorPicker.cachedTransform.localPosition.x;
            if (!scrollView.canMoveVertically) localPosition.y = pnColorPicker.cachedTransform.localPosition.y;

            SpringPanel.Begin(pnColorPicker.cachedGameObject, localPosition, 5f);
        }
    }
    #endregion

    /// <summary>
    /// Tone whose swatches are currently listed.
    /// </summary>
    ColorToneInfo lastColorTone;
    /// <summary>
    /// Index of the last picked swatch within selectedColorTone.
    /// </summary>
    int selectedIndex;
    /// <summary>
    /// Tone that was showing when the last color was picked.
    /// </summary>
    ColorToneInfo selectedColorTone;

    /// <summary>
    /// Display copy of the car spawned under spawnPoint.
    /// </summary>
    public GameObject carDummy;
    public CarDummyInfo carDummyInfo;
}
