/// <summary>
/// Lo que se da al jugador cuando se completa una compra.
/// </summary>
public interface IBillingGain {
    void Give();
}
