/*
 * Base class for a car unlock or upgrade requirement widget. Subclasses supply UpdateInfo,
 * LoadPriceRequirement, Purchase and _unlock. The shared _upgrade is handed to billing as a
 * purchase callback and raises the level of currentCarInfo, which UpdateInfo must have set first.
 */
using UnityEngine;

public abstract class GUIWdCarLockedRequirement : MonoBehaviour 
{
    [Header("Widgets Elements")]
	public UIWidget wdRequirementEnable;
	public UIWidget wdRequirementHover;

    [Header("UI Elements")]
	public UILabel amount;

    [HideInInspector]
    public CarInfo currentCarInfo;
    
    public abstract void UpdateInfo(CarInfo carInfo);
    public abstract void LoadPriceRequirement(params Price[] price);
    public abstract void Purchase();

    public abstract void _unlock();

    public void _upgrade()
    {
        currentCarInfo.carProgress.IncreaseLevel();
    }
}
