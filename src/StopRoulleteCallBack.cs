public delegate void StopRoulleteCallBack();
