using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Precios de los coches, de sus mejoras por rango, sus maleteros y conversión de insignias a monedas.
/// </summary>
[Serializable]
public class CarDAO {
    public CarPricesBO[] prices;            // Cada coche: precio, planos y rangos que recorren sus niveles
    public CarRankBO[] ranks;               // Precio de mejorar un coche de cada rango
    public TrunkBO[] trunks;                // Maletero de cada coche desde un nivel (step_upgrade)
    public InsigniasFactorBO insignias;

    public Price[] GetPricesById(int id)
    {
        CarPricesBO car = GetCar(id);
        return GetPrices(car.sc_price, car.blueprint_id, car.blueprint_quantity);
    }

    public int GetProgressLimitLevel(CarInfo carInfo)
    {
        CarPricesBO car = GetCar(carInfo.ID);
        return car.rank_max - car.rank_min + 1;
    }

    // Precio de subir del nivel dado al siguiente (el nivel 1 es el rango mínimo del coche)
    public CarProgress GetProgressByCarAnLevel(CarInfo carInfo, int level)
    {
        CarPricesBO car = GetCar(carInfo.ID);
        CarRankBO rank = Array.Find(ranks, x => x.rank == car.rank_min + level - 1);
        return new CarProgress(level, GetPrices(rank.sc_price, car.blueprint_id, rank.blueprint_quantity));
    }

    // El del mayor step_upgrade que ya se ha alcanzado; su capacidad en monedas se pasa a insignias
    public CarTrunk GetTrunkByCarAnLevel(CarInfo carInfo, int level)
    {
        TrunkBO res = null;
        foreach (TrunkBO trunk in trunks)
        {
            if (trunk.car_id == carInfo.ID && trunk.step_upgrade <= level && (res == null || trunk.step_upgrade > res.step_upgrade))
                res = trunk;
        }
        return new CarTrunk(Mathf.RoundToInt(res.capacidad_sc / GetConversionFactorBadgesSC()), res.timer);
    }

    public float GetConversionFactorBadgesSC()
    {
        return (float)insignias.sc / insignias.insignia;
    }

    CarPricesBO GetCar(int id)
    {
        return Array.Find(prices, x => x.car_id == id);
    }

    // Monedas primero y luego los planos del coche; lo que no cuesta nada no se pide
    static Price[] GetPrices(int sc, int blueprintId, int blueprints)
    {
        List<Price> res = new List<Price>();
        if (sc > 0)
            res.Add(new Price(sc, CurrencyType.HARD_CURRENCY));
        if (blueprints > 0)
            res.Add(new Price(blueprints, (CurrencyType)blueprintId));
        return res.ToArray();
    }
}
