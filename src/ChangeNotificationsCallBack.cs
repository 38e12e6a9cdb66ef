public delegate void ChangeNotificationsCallBack(bool enabledNotifications);
