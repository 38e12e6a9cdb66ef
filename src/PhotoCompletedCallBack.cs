public delegate void PhotoCompletedCallBack(PhotoInfo photoInfo);
