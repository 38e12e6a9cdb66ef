public delegate void MoneyConverterAnalitycsCallBack(string idProduct, float amount);
