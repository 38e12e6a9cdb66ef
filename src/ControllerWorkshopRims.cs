/// <summary>
/// Pintura de las llantas en el taller.
/// </summary>
public class ControllerWorkshopRims : ControllerWorkshop {
    public override WorkShopValues CurrentRangeColor()
    {
        return Singleton<ManagerWorkshop>.instance.WheelCoverRange;
    }

    public override ColorInfo CurrentCarColor(CarColorsInfo carColorsInfo)
    {
        return carColorsInfo.rimColor;
    }

    public override ColorInfo ColorDefault(CarInfo carInfo)
    {
        return carInfo.carVisualsConfiguration.colorConfiguration.defaultColors.rimColor;
    }

    public override void UpdateColor(CarStatus carStatus, ColorInfo colorInfo)
    {
        carStatus.colorApplyConfiguration.ChangeRimsTone(colorInfo.material);
    }

    protected override void SetCarColor(CarColorsInfo carColorsInfo, ColorInfo colorInfo)
    {
        carColorsInfo.rimColor = colorInfo;
    }
}
