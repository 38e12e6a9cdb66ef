/// <summary>
/// Maletero de un coche en un nivel: cuántas insignias caben y cuánto tarda en volver a abrirse tras cobrarlo.
/// </summary>
[System.Serializable]
public class CarTrunk {
    public int size;
    public float timer;     // segundos

    public CarTrunk(int size, float timer)
    {
        this.size = size;
        this.timer = timer;
    }
}
