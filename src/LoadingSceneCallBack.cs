public delegate void LoadingSceneCallBack(bool mustLaunchAutoSave);
