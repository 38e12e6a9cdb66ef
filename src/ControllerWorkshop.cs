using UnityEngine;

/// <summary>
/// Pintura en el taller de una parte del coche: su gama, el color aplicado, el de fábrica y cómo se ve en el coche.
/// </summary>
public abstract class ControllerWorkshop {
    public abstract WorkShopValues CurrentRangeColor();
    public abstract ColorInfo CurrentCarColor(CarColorsInfo carColorsInfo);
    public abstract ColorInfo ColorDefault(CarInfo carInfo);
    // Pinta la parte en el coche
    public abstract void UpdateColor(CarStatus carStatus, ColorInfo colorInfo);
    // Cambia el color de la parte en los colores del coche
    protected abstract void SetCarColor(CarColorsInfo carColorsInfo, ColorInfo colorInfo);

    public void ApplyChanges(CarStatus carStatus, CarColorsInfo carColorsInfo, ColorInfo colorInfo)
    {
        SetCarColor(carColorsInfo, colorInfo);
        SetCarColor(carStatus.carInfo.carVisualsConfiguration.colorConfiguration.colorInfo, colorInfo);
        UpdateColor(carStatus, colorInfo);
    }

    // Vuelve a pintar el color aplicado
    public void NotApplyChanges(CarStatus carStatus, CarColorsInfo carColorsInfo)
    {
        UpdateColor(carStatus, CurrentCarColor(carColorsInfo));
    }

    // Solo se puede aplicar un color distinto del que ya lleva
    public void UpdateApplyButton(CarColorsInfo carColorsInfo, ColorInfo colorInfo, UIWidget wdApplyButton)
    {
        wdApplyButton.gameObject.SetActive(!colorInfo.Equals(CurrentCarColor(carColorsInfo)));
    }
}
