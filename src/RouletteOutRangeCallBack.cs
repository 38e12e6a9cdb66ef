public delegate void RouletteOutRangeCallBack();
