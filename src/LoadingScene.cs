/*
 * Loading-screen behaviour. On enable it subscribes to ManagerScenes.OnFinishedLoading, hides the
 * ad banner and passes mustLaunchAutoSave to OnLoadingScene subscribers. When loading finishes it
 * removes its back-button action and destroys its GameObject one real-time second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingScene : MonoBehaviour {

    public static LoadingSceneCallBack OnLoadingScene;

    public bool mustLaunchAutoSave = true;

    void OnEnable()
    {
        ManagerScenes.OnFinishedLoading += OnFinishedLoading;

        if (Singleton<ManagerAds>.instance)
        {
            Singleton<ManagerAds>.instance.HideAdBanner();
        }

        if (OnLoadingScene != null)
        {
            OnLoadingScene(mustLaunchAutoSave);
        }
    }

    void OnDisable()
    {
        ManagerScenes.OnFinishedLoading -= OnFinishedLoading;
    }

    void Start()
    {
        if(Singleton<BackButton>.instance)
            Singleton<BackButton>.instance.AddAction(EmptyBackButton);
    }

    void OnFinishedLoading()
    {
        if(Singleton<BackButton>.instance)
            Singleton<BackButton>.instance.RemoveAction(EmptyBackButton);
        StartCoroutine(DestroyLoading());
    }

    /// <summary>
    /// Its only effect is to add itself to the BackButton actions again, so a back press during
    /// loading does nothing else.
    /// </summary>
    void EmptyBackButton()
    {
        Singleton<BackButton>.instance.AddAction(EmptyBackButton);
    }

    private IEnumerator DestroyLoading()
    {
        // Uses real time, so the delay still elapses when Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(1);
        Destroy(gameObject);
    }
}
