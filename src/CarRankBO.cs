using System;

[System.Serializable]
public class CarRankBO
{
    public int rank;
    public int sc_price;
    public int blueprint_quantity;
}
