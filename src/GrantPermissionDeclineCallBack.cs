public delegate void GrantPermissionDeclineCallBack();
