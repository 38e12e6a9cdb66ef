using System;

/// <summary>
/// Oferta de la tienda: lo que recibe el jugador al comprarla.
/// </summary>
[Serializable]
public class Offer {
    public string id;
    public Price[] gains;

    public void Give()
    {
        for (int i = 0, end = gains.Length; i < end; i++)
        {
            Singleton<ManagerBilling>.instance.Give(gains[i]);
        }
    }
}
