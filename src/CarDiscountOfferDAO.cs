using System;
using System.Collections.Generic;

/// <summary>
/// Ofertas de coches: precio rebajado de un coche en monedas o en planos.
/// </summary>
[Serializable]
public class CarDiscountOfferDAO {
    [Serializable]
    public class CarOfferBO {
        public int car_id;
        public CurrencyType currency;
        public int offer_prize;             // Lo que cuesta el coche con la oferta
        public int percentage;
    }

    public CarOfferBO[] offers;

    public List<CarDiscountOffer> GetCarOffers()
    {
        List<CarDiscountOffer> res = new List<CarDiscountOffer>();
        foreach (CarOfferBO offer in offers)
        {
            res.Add(new CarDiscountOffer(offer.car_id, offer.currency, offer.offer_prize, offer.percentage));
        }
        return res;
    }
}
