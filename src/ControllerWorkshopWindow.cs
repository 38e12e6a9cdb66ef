/// <summary>
/// Tintado de las lunas en el taller.
/// </summary>
public class ControllerWorkshopWindow : ControllerWorkshop {
    public override WorkShopValues CurrentRangeColor()
    {
        return Singleton<ManagerWorkshop>.instance.WindScreenRange;
    }

    public override ColorInfo CurrentCarColor(CarColorsInfo carColorsInfo)
    {
        return carColorsInfo.windowColor;
    }

    public override ColorInfo ColorDefault(CarInfo carInfo)
    {
        return carInfo.carVisualsConfiguration.colorConfiguration.defaultColors.windowColor;
    }

    public override void UpdateColor(CarStatus carStatus, ColorInfo colorInfo)
    {
        carStatus.colorApplyConfiguration.ChangeWindowsTone(colorInfo.material);
    }

    protected override void SetCarColor(CarColorsInfo carColorsInfo, ColorInfo colorInfo)
    {
        carColorsInfo.windowColor = colorInfo;
    }
}
