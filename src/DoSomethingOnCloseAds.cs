public delegate void DoSomethingOnCloseAds();
