public delegate void UpdateSpeedCallBack(float speed, bool reset);
