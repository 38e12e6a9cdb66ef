/*
 * JSON-saved wrapper holding ManagerCarDiscountOffer's selected offers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class _ManagerDiscountCarOffer
{
    public List<CarDiscountOffer> carOfferSelected = new List<CarDiscountOffer>();
}
