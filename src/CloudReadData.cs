public delegate void CloudReadData(string data);
