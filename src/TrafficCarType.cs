/// <summary>
/// Tipos de vehículo del tráfico.
/// </summary>
public enum TrafficCarType {
    CAR,
    VAN,
    TRUCK,
    BUS
}
