using System;

/// <summary>
/// Ofertas de la tienda, que se buscan por id al completarse su compra.
/// </summary>
public class ManagerOffer : Singleton<ManagerOffer> {
    public Offer[] offers;

    public Offer GetOfferById(string id)
    {
        return Array.Find(offers, x => x.id == id);
    }
}
