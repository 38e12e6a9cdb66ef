public delegate void TroughtPayRoulleteCallBack();
