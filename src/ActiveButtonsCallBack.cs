public delegate void ActiveButtonsCallBack();
