/*
 * Runs scene loads as coroutines that wait in unscaled time. A main-scene load first loads build
 * index 1 and waits for it, unless UseEmptyLoad is off or the target is START. It can then add a
 * loading scene, waits one second, starts the async load and polls it. OnMainSceneLoaded is raised
 * when progress reaches 0.9 or the load ends. Main requests made while another main load is being
 * prepared or is running are dropped. Additive loads can add the generic loading scene, wait 0.3
 * seconds, start one async load per AditiveScene and poll until all of them are done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Controla la carga de las distintas escenas del juego
/// incluyendo la escena de carga y permite su subscripción.
/// </summary>
public class SceneLoader : MonoBehaviour {
    public delegate void SceneLoadedCallback(MainScene sceneLoaded);
    public static event SceneLoadedCallback OnMainSceneLoaded;

    /// <summary>
    /// Scene names passed to SceneManager, which needs them to be scenes in the build;
    /// MainSceneToName and AditiveSceneToName map the enums onto them.
    /// </summary>
    private const string SCENE_NAME_0_RESET = "00Reset";
    private const string SCENE_NAME_0_PRESTART = "0PreStart";
    private const string SCENE_NAME_1_START = "0Start";
    private const string SCENE_NAME_2_MAIN_MENU = "1MainMenu";
    private const string SCENE_NAME_3_GAME = "2Game";
    private const string SCENE_NAME_5_CAR_STORE = "3CarStore";
    private const string SCENE_NAME_6_WORKSHOP = "4Workshop";
    private const string SCENE_NAME_7_CREDIT_STORE = "5CreditStore";
    private const string SCENE_MAP = "MapAditive";
    private const string SCENE_NAME_LOADING = "LoadingScene";
    private const string SCENE_NAME_LOADING_0_START = "LoadingScene0Start";
    private const string SCENE_NAME_LOADING_RESET = "LoadingSceneReset";

    private float progresoAcumuladoDEBUG = 0;
    /// <summary>
    /// When true, every main load except START first loads build index 1 and waits for it to
    /// finish.
    /// </summary>
    public bool UseEmptyLoad = true;

    public MainScene currentMainScene
    {
        get; set;
    }

    public AdvScene currentAditiveScene
    {
        get; set;
    }

    AsyncOperation asyncOperation = null;
    /// <summary>
    /// Covers the time before asyncOperation is assigned, so IsLoadingMainScene already blocks new
    /// requests while the load is being prepared.
    /// </summary>
    bool preparingMainScene = false;
    /// <summary>
    /// Progress of the current main load, clamped to 0..0.9 and reset to 0 when the load ends.
    /// </summary>
    public float asyncProgress = 0;

    void OnEnable()
    {
        ManagerScenes.OnFinishedLoading += OnFinishedLoading;
    }

    void OnDisable()
    {
        ManagerScenes.OnFinishedLoading -= OnFinishedLoading;
    }

    public void LoadMainScene(MainScene mainScene)
    {
        // A request made while a main load is preparing or running is ignored and leaves
        // currentMainScene unchanged.
        if (!IsLoadingMainScene())
        {
            currentMainScene = mainScene;
            StartCoroutine(IELoadMainScene(mainScene, true));
        }
    }

    public void LoadMainScene(MainScene mainScene, bool requireAditive)
    {
        if (!IsLoadingMainScene())
        {
            currentMainScene = mainScene;
            StartCoroutine(IELoadMainScene(mainScene, requireAditive));
        }
    }

    private string GetLoadingSceneName(MainScene mainScene)
    {
        string result = SCENE_NAME_LOADING;
        // START and RESET each have their own loading scene; every other main scene uses
        // LoadingScene.
        switch(mainScene)
        {
            case MainScene.START:
                result = SCENE_NAME_LOADING_0_START;
                break;
            case MainScene.RESET:
                result = SCENE_NAME_LOADING_RESET;
                break;
        }
        return result;
    }
    

    IEnumerator IELoadMainScene(MainScene mainScene, bool requireAditive)
    {                
        // Mientras se prepara no se lanza otra carga, salvo en el inicio: su pantalla de carga lleva los pop-ups de consentimiento y de la nube, que pueden reiniciar el juego
        preparingMainScene = mainScene != MainScene.START;
        if(UseEmptyLoad && mainScene != MainScene.START)
        {
            // Without a mode this load runs in Single mode, which replaces the open scenes. It is
            // polled every 0.01 unscaled seconds until it is done.
            AsyncOperation operation = SceneManager.LoadSceneAsync(1);
            while (!operation.isDone)
                yield return CoroutineUtil.WaitForUnscaledSeconds(0.01f);
        }
        
        if (requireAditive)
        {
            // A synchronous LoadScene call takes effect on the next frame, so the loading screen
            // appears while this coroutine waits.
            SceneManager.LoadScene(GetLoadingSceneName(mainScene), LoadSceneMode.Additive);
        }

        //Carga de escena principal en background
        yield return StartCoroutine(CoroutineUtil.WaitForUnscaledSeconds(1));

        // START is added on top of the open scenes; every other target loads in Single mode, which
        // unloads the scenes already open.
        LoadSceneMode lsm = mainScene == MainScene.START ? LoadSceneMode.Additive : LoadSceneMode.Single;
        asyncOperation = SceneManager.LoadSceneAsync(MainSceneToName(mainScene), lsm);
        // Cleared only after asyncOperation has been assigned, so IsLoadingMainScene never reports
        // false between the two steps.
        preparingMainScene = false;

        yield return StartCoroutine(CheckLoadSceneProgress(mainScene));
    }

    IEnumerator CheckLoadSceneProgress(MainScene mainScene)
    {
        while (IsLoadingMainScene())
        {
            // Clamping means a progress of 1.0 reads as 0.9 and ends the loop. The loop also ends
            // when the operation is done, so OnMainSceneLoaded can fire before isDone becomes
            // true.
            asyncProgress = Mathf.Clamp(asyncOperation.progress, 0, 0.9f);

            if (asyncProgress >= 0.9f)
            {
                break;
            }

            progresoAcumuladoDEBUG += asyncProgress;

            yield return CoroutineUtil.WaitForUnscaledSeconds(0.01f);
        }

        progresoAcumuladoDEBUG += asyncProgress;
        // Reset so that CurrentAsyncProgress reads 0 between loads.
        asyncProgress = 0f;

        if (OnMainSceneLoaded != null)
        {
            OnMainSceneLoaded(mainScene);
        }       
    }

    bool IsLoadingMainScene()
    {
        // && binds tighter than ||, so this is true while preparing, or while an operation exists
        // and is not done. Before the first main load asyncOperation is null, so the result is
        // false.
        return preparingMainScene || asyncOperation != null && !asyncOperation.isDone;
    }

    /// <summary>
    /// Carga una escena aditiva
    /// </summary>
    public void LoadAdditiveScene(AditiveScene scene, bool requireAditive)
    {
        // Wraps the single scene in an array and uses the same path as a batch load.
        LoadAdditiveScene(new AditiveScene[] { scene }, requireAditive);
    }

    /// <summary>
    /// Carga una o más escenas de manera asíncrona y aditiva
    /// </summary>
    /// <param name="scenes"></param>
    public void LoadAdditiveScene(AditiveScene[] scenes, bool requireAditive)
    {
        StartCoroutine(IELoadAditiveScene(scenes, requireAditive));
    }

    IEnumerator IELoadAditiveScene(AditiveScene[] scenes, bool requireAditive)
    {
        // Every additive load uses the generic loading scene, whatever scenes follow.
        if (requireAditive)
        {
            //Lanza pantalla de carga aditiva
            SceneManager.LoadScene(SCENE_NAME_LOADING, LoadSceneMode.Additive);
        }

        yield return StartCoroutine(CoroutineUtil.WaitForUnscaledSeconds(0.3f));

        //Carga de escena aditiva en background
        foreach (AditiveScene scene in scenes)
        {
            // With several scenes, this ends as the type of the last scene in the array.
            currentAditiveScene = scene.sceneType;
            // Every load starts in the same frame, so they run at the same time.
            scene.asyncOperation = SceneManager.LoadSceneAsync(scene.name, LoadSceneMode.Additive);
        }

        yield return StartCoroutine(CheckLoadSceneAdditiveProgress(scenes));
    }

    public void UnloadAdditiveScene(AditiveScene aditiveScene)
    {
        // Resets to NONE whichever scene is unloaded, and the async unload is not awaited.
        currentAditiveScene = AdvScene.NONE;
        SceneManager.UnloadSceneAsync(aditiveScene.name);
    }

    IEnumerator CheckLoadSceneAdditiveProgress(AditiveScene[] scenes)
    {
        // Refreshes the asyncProgress of each scene every frame until no operation is still
        // running.
        while (IsLoadingAditiveScene(scenes)) {
            foreach (AditiveScene scene in scenes)
            {
                if(scene.asyncProgress >= 2) { break; }
                scene.asyncProgress = scene.asyncOperation.progress;
            }
            
            yield return null;
        }

        // Final copy, so each scene holds the progress its operation reports once it is done.
        foreach (AditiveScene scene in scenes)
        {
            scene.asyncProgress = scene.asyncOperation.progress;
        }

        Debug.Log("");
    }

    bool IsLoadingAditiveScene(AditiveScene[] scenes)
    {
        bool result = false;
        foreach (AditiveScene scene in scenes)
        {
            // Returns true at the first scene that is still loading. A scene with no operation
            // counts as not loading, and an empty array gives false.
            result = scene.asyncOperation != null && !scene.asyncOperation.isDone;
            if(result) { return true; }
        }
        return result;
    }

    void OnFinishedLoading()
    {
        Logger.Log("HE TERMINADO DE CARGAR!!!!", Color.blue);
    }

    public static string MainSceneToName(MainScene mainScene)
    {
        string result = string.Empty;

        // Any value without a case returns "Unknown scene" and does not throw.
        switch (mainScene)
        {
            case MainScene.RESET:
                result = SCENE_NAME_0_RESET;
                break;
            case MainScene.PRE_START:
                result = SCENE_NAME_0_PRESTART;
                break;
            case MainScene.START:
                result = SCENE_NAME_1_START;
                break;
            case MainScene.MAIN_MENU:
                result = SCENE_NAME_2_MAIN_MENU;
                break;
            case MainScene.GAME:
                result = SCENE_NAME_3_GAME;
                break;
            case MainScene.CAR_STORE:
                result = SCENE_NAME_5_CAR_STORE;
                break;
            case MainScene.WORKSHOP:
                result = SCENE_NAME_6_WORKSHOP;
                break;
            default:
                result = "Unknown scene";
                break;
        }

        return result;
    }

    public static string AditiveSceneToName(AdvScene advScene)
    {
        string result = string.Empty;
        // Only MAP has a name; every other value returns "Unknown scene".
        switch (advScene)
        {
            case AdvScene.MAP:
                result = SCENE_MAP;
                break;
            default:
                result = "Unknown scene";
                break;
        }
        return result;
    }
}
