public delegate void PrizeTakedCallBack(Prize prize);
