public delegate void RouletteCenterPrizeReachedCallBack();
