/// <summary>
/// Gama de pinturas del taller para una parte del coche, por tonos.
/// </summary>
[System.Serializable]
public class WorkShopValues {
    public CarPart carPart;
    public ColorToneInfo[] tone;

    public WorkShopValues(CarPart carPart)
    {
        this.carPart = carPart;
        tone = new ColorToneInfo[0];
    }
}
