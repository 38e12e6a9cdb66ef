public delegate void DoPurchase();
