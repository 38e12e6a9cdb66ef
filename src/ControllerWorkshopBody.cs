/// <summary>
/// Pintura de la carrocería en el taller.
/// </summary>
public class ControllerWorkshopBody : ControllerWorkshop {
    public override WorkShopValues CurrentRangeColor()
    {
        return Singleton<ManagerWorkshop>.instance.bodyRange;
    }

    public override ColorInfo CurrentCarColor(CarColorsInfo carColorsInfo)
    {
        return carColorsInfo.bodyColor;
    }

    public override ColorInfo ColorDefault(CarInfo carInfo)
    {
        return carInfo.carVisualsConfiguration.colorConfiguration.defaultColors.bodyColor;
    }

    public override void UpdateColor(CarStatus carStatus, ColorInfo colorInfo)
    {
        carStatus.colorApplyConfiguration.ChangeBodyTone(colorInfo.material);
    }

    protected override void SetCarColor(CarColorsInfo carColorsInfo, ColorInfo colorInfo)
    {
        carColorsInfo.bodyColor = colorInfo;
    }
}
