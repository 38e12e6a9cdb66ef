public delegate void TroughtFreeRoulleteCallBack();
