public delegate void TroughtRoulleteEnableStopCallBack();
