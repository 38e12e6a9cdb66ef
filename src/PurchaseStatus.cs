/// <summary>
/// Estado de compra de un objeto.
/// </summary>
public enum PurchaseStatus {
    NotPurchase,
    Purchase
}
