public delegate void InternetTimeIsReady(System.DateTime internetTime);
