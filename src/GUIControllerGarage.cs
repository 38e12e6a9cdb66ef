/*
 * Controls the garage screen and is reached through a static instance that is found lazily.
 * SetCurrentCarShown is the entry point for showing a car. It toggles the locked, unlocked and
 * upgradeable widget groups and shares the car with ManagerCarLoader. It then centres the car
 * scroll list on that car and saves the ID of an unlocked car to player prefs. GetSelectedCarInfo
 * reads that saved ID back when no car has been shown yet. The other methods move between the car
 * view, free-camera view, game, map and workshop, and the garage camera switches between detail
 * and general views as this component is enabled and disabled.
 */
using UnityEngine;

public class GUIControllerGarage : MonoBehaviour
{
    public GUIControllerMainMenu controllerMainMenu;
	public GarageCameraBehaviour garageCameraBehaviour;
	public GarageCarsManager garageCarsManager;
    public GUIPnFreeView pnFreeView;
    public GameObject pnCarView;

    // GUI References
    [Header("Current Car Details")]
	public GUIWdCarTrunkMain guiWdCarTrunkMain;
    public GUIWdCarProgress guiWdCarProgress;

    public GUIWdCarProgressUpgradesPerfomance guiWdCarProgressUpgradesPerfomance;
	public GUIWdCarProgressUpgradesTrunk guiWdCarProgressUpgradesTrunk;

    public GUIWdCarsGrid guiWdCarsGrid;

    // Buttons References
    [Header("Buttons References")]
    public UIWidget buyButton;
    public UIWidget driveButton;

    // UI Elements de coche en tienda

    [Header("Elementos coche bloqueado")]
    public UIWidget wdLockedCarParent;
    public GUIWdCarLockedRequirement[] wdCarLockedRequirement;
    public UIGrid gridCarLockedRequirement;

    [Header("Elementos coche desbloqueado")]
    public UIWidget wdUnlockedCarParent;

    [Header("Elementos coche con mejora")]
    public UIWidget wdUpgradeableCarParent;
    public UIWidget wdUpgradeableCarRequirementsParent;
    public GUIWdCarLockedRequirement[] wdUpgradeableRequirement;
    public UIGrid gridUpgradeableRequirement;
    public GUIWdCarUpgradeController guiWdCarUpgradeController;
    public GUIWdCarLockedRequirementHoverUpgradesButton guiWdCarLockedRequirementHoverUpgradesButton;

    [Header("Panel con alpha a animar cuando se compra un coche")]
    public UIPanel pnGeneralView;

    [Header("Wd Maletero para que el panel de tutorial pueda tomar sus botones")]
    public UIWidget wdCarTrunk;

    /// <summary>
    /// Player prefs key for the last unlocked car shown. SetCurrentCarShown writes it, and
    /// GetSelectedCarInfo reads it with a default of 1.
    /// </summary>
    public const string KEY_SELECTED_CAR = "KEY_SELECTED_CAR";

    /// <summary>
    /// Stays null until SetCurrentCarShown runs. While it is null, GetSelectedCarInfo falls back to
    /// the saved ID.
    /// </summary>
    private CarInfo selectedCarInfo;

    #region Singleton

    private static GUIControllerGarage _instance;
    public static GUIControllerGarage instance
    {
        get
        {
            // FindObjectOfType runs on first access and the result is cached. If no instance is
            // found, the getter returns null and searches again on the next access.
            if (_instance == null)
            {
                _instance = FindObjectOfType<GUIControllerGarage>();
            }
            return _instance;
        }
    }

    #endregion

    void OnDisable()
    {
		// OnEnable uses this same field without a check, so it must be assigned before this
		// component is enabled.
		if (this.garageCameraBehaviour != null) {
			this.garageCameraBehaviour.CameraToGeneralView ();
		}
    }

    void OnEnable()
    {
        Singleton<ManagerTime>.instance.CheckInternetPopup();

        this.garageCameraBehaviour.CameraToDetailView();
    }

    public void NextCar()
    {
        this.garageCarsManager.ShowNextCar();
    }

    public void PreviousCar()
    {
        this.garageCarsManager.ShowPreviousCar();
    }

    /// <summary>
    /// Toda la GUI que muestra el coche hay que mostrarla desde este metodo
    /// </summary>
    /// <param name="ci"></param>
	public void SetCurrentCarShown(CarInfo ci)
	{
        this.selectedCarInfo = ci;
        bool unlocked = this.selectedCarInfo.IsUnlock();
        
        NGUITools.SetActive(wdLockedCarParent.gameObject, !unlocked);
        NGUITools.SetActive(wdUnlockedCarParent.gameObject, unlocked);
        NGUITools.SetActive(wdUpgradeableCarParent.gameObject, unlocked);

        // The requirements group shows only for an unlocked car that is not at high level. Locked
        // cars and high-level cars hide it.
        NGUITools.SetActive(wdUpgradeableCarRequirementsParent.gameObject,  (unlocked &&!this.selectedCarInfo.carProgress.isHighLevel()));

        // Other widgets read the selection from ManagerCarLoader. For example, the blueprint
        // requirement reloads from it when offers change.
        Singleton<ManagerCarLoader>.instance.selectedCarInfo = this.selectedCarInfo;

        // Skipped when the grid has no elements yet. GetIndexFromCarInfo returns 0 when the ID
        // isn't listed, so an unlisted car centres on the first element.
        if (guiWdCarsGrid.scrollElements.Count > 0)
            CenterScrollOnSelectedCar(guiWdCarsGrid.scrollElements[GetIndexFromCarInfo(this.selectedCarInfo)]);

        // Only unlocked cars are saved, so browsing a locked car never replaces the remembered
        // default.
        if (ci.IsUnlock ())
        {
            Singleton<ManagerPlayerPrefs>.instance.SetInt(KEY_SELECTED_CAR, ci.ID);
        }
    }

    public void HideGUIAlpha()
    {
        // Alpha 0 hides the whole panel, and the back button is disabled at the same time so it
        // can't navigate. ShowGUIAlpha restores both.
        this.pnGeneralView.alpha = 0;
        Singleton<BackButton>.instance.enabled = false;
    }

    public void ShowGUIAlpha()
    {
        this.pnGeneralView.alpha = 1;
        Singleton<BackButton>.instance.enabled = true;
    }

    public void GoToFreeView()
	{
        NGUITools.SetActive(this.pnFreeView.gameObject, true);
        // The free camera looks at the current car's dummy transform and starts from the garage
        // camera's detail view point.
        this.pnFreeView.Initialize(this.garageCarsManager.GetCurrentCarDummyInfo().gameObject.transform, this.garageCameraBehaviour.detailViewPoint);
        
        NGUITools.SetActive(this.pnCarView.gameObject, false);

		// BackFromFreeView becomes the back-button action, so pressing back undoes this switch.
		Singleton<BackButton> .instance .AddAction (BackFromFreeView);
	}

	public void BackFromFreeView()
	{
        // The camera is restored before the panels swap back. FinalizeCamera also raises
        // OnFreeViewDisable.
        this.pnFreeView.FinalizeCamera();
        NGUITools.SetActive(this.pnFreeView.gameObject, false);
        NGUITools.SetActive(this.pnCarView.gameObject, true);
	}

	public void GoToGame()
	{
        this.pnCarView.gameObject.SetActive(false);
		// The shown car is selected before the main menu controller takes over to start the game.
		this.garageCarsManager.SelectThisCar();
        this.controllerMainMenu.GoToGame();
	}

    public void OpenMap () {
        // mapOpen is set before LoadMap, so a second call while it is true returns early. Nothing
        // in this class clears it.
        if (Singleton<ManagerScenes>.instance.mapOpen)
            return;

        Singleton<ManagerScenes>.instance.mapOpen = true;
        
        Singleton<ManagerScenes>.instance.LoadMap();
    }

	public void GoToWorkshop () {

        // The workshop spawn position, rotation and POI info are stored on ManagerCarLoader before
        // LoadMainScene runs.
        Singleton<ManagerCarLoader>.instance.lastPointInteractionable = new PointInteractionable();
        Singleton<ManagerCarLoader>.instance.lastPointInteractionable.position = Singleton<ManagerPOIInfo>.instance.poisWorkshop.spawnPoint;
        Singleton<ManagerCarLoader>.instance.lastPointInteractionable.rotation = Singleton<ManagerPOIInfo>.instance.poisWorkshop.rotation;
        Singleton<ManagerCarLoader>.instance.currentPOIInfo = Singleton<ManagerPOIInfo>.instance.poisWorkshop;
        
        Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.WORKSHOP, true);
	}

	public void BuyCar()
	{
    }

    public CarInfo GetSelectedCarInfo()
    {
        CarInfo ci = null;

        if (this.selectedCarInfo == null)
        {
            // With no car shown yet, the ID saved under KEY_SELECTED_CAR is looked up. It defaults
            // to ID 1 when nothing was saved.
            ci = Singleton<ManagerCarInfo>.instance.GetCarInfoById(Singleton<ManagerPlayerPrefs>.instance.GetInt(KEY_SELECTED_CAR, 1), false);
        }
        else
        {
            ci = this.selectedCarInfo;
        }

        return ci;
    }

    /// <summary>
    /// The element last marked as selected, kept so its highlight can be removed before the next
    /// one is marked.
    /// </summary>
    private Transform lastElement;

    public void CenterScrollOnSelectedCar(Transform scrollElementTransform)
    {
        Transform elementCenterted = scrollElementTransform;

        // Scrolling happens only under a clipped UIPanel, and that panel must also carry a
        // UIScrollView. Without a clipped panel, only the selection highlight changes.
        UIPanel panel = NGUITools.FindInParents<UIPanel>(elementCenterted.gameObject);  // UIScrollView script
        if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
        {
            UIScrollView sv = panel.GetComponent<UIScrollView>();

            // Negating the element's position in panel space gives the panel offset that brings
            // the element to the panel origin. Any axis the scroll view can't move keeps the
            // panel's current value.
            Vector3 pos = -panel.cachedTransform.InverseTransformPoint(elementCenterted.position);

            if (!sv.canMoveHorizontally) pos.x = panel.cachedTransform.localPosition.x;
            if (!sv.canMoveVertically) pos.y = panel.cachedTransform.localPosition.y;

            float width, height;
            width = Screen.width;
            height = Screen.height;
            // Width over height. For example, 2048x1536 gives about 1.33 and 1920x1080 about 1.78.
            float aspectRatio = width / height;

            // Clamps pos.x. For example, -2000 at aspect 1.78 becomes -1910, but at 1.33 it stays
            // -2000 because it is not below -2200. Any value above 135 becomes 135.
            if (pos.x > 135.0f)
            {
                //Fix para el principio de la lista
                pos.x = 135.0f;
            }
            else if (pos.x < -1910.0f && aspectRatio > 1.34f)
            {
                //Fix para iPads
                pos.x = -1910.0f;
            }
            else  if (pos.x < -2200.0f)
            {
                //Fix para final de la lista en pantallas alargadas
                pos.x = -2200.0f;
            }

            // SpringPanel animates the panel towards pos with strength 6 instead of setting the
            // position directly.
            SpringPanel.Begin(panel.cachedGameObject, pos, 6f);
        }

        // The Transform converts to false before any element has been selected, and also after
        // that element is destroyed.
        if (lastElement)
            lastElement.GetComponent<GUIWdScrollCarElement>().UpdateUISelected(false);

        lastElement = scrollElementTransform;
        scrollElementTransform.GetComponent<GUIWdScrollCarElement>().UpdateUISelected(true);
    }

    /// <summary>
    /// A linear search by ID over the grid's scroll elements. It returns the index of the first
    /// match, or 0 when nothing matches, so a miss looks the same as a match at index 0.
    /// </summary>
    public int GetIndexFromCarInfo(CarInfo carInfo)
    {
        int index = 0;
        int result = 0;

        foreach (Transform t in guiWdCarsGrid.scrollElements)
        {
            if (t.GetComponent<GUIWdScrollCarElement>().carInfo.ID == carInfo.ID)
            {
                result = index;
                break;
            }

            index++;
        }

        return result;
    }
}
