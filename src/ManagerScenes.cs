/*
 * Front end for scene changes. ManagerScenes passes main and additive loads to the SceneLoader on
 * the same GameObject. It keeps a stack of the AditiveScene entries it has asked to load, so they
 * can be unloaded last-in-first-out or by name. It holds shortcut flags that GoToGarage sets
 * before a main-scene load and ClearShortcuts resets. Other components raise its loading events
 * through the Launch methods. AditiveScene pairs a scene name and AdvScene value with the
 * AsyncOperation and progress that SceneLoader fills in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class AditiveScene
{
    public string name;
    /// <summary>
    /// Null until SceneLoader starts this scene's additive load and stores the operation here.
    /// </summary>
    public AsyncOperation asyncOperation;
    [HideInInspector]
    public float asyncProgress;
    [HideInInspector]
    public AdvScene sceneType;

    public AditiveScene(string name, AdvScene sceneType)
    {
        this.name = name;
        this.sceneType = sceneType;
    }

    /// <summary>
    /// Takes the name from SceneLoader.AditiveSceneToName, so any value other than MAP gets the
    /// name "Unknown scene".
    /// </summary>
    public AditiveScene(AdvScene scene)
    {
        this.name = SceneLoader.AditiveSceneToName(scene);
        this.sceneType = scene;
    }
}

public class ManagerScenes : Singleton<ManagerScenes> {

    public delegate void FinishedLoadingCallback();
    public static event FinishedLoadingCallback OnFinishedLoading;

    public delegate void FinishedLoadingAditiveCallback();
    public static event FinishedLoadingAditiveCallback OnFinishedLoadingAditive;

    public delegate void FinishedLoadingChallengeCallback(Challenge challenge);
    public static event FinishedLoadingChallengeCallback OnFinishedLoadingChallenge;

    public POIsMap poisMap;
    
    /// <summary>
    /// Unlike the static events above, this is an instance event, so handlers subscribe on the
    /// singleton instance.
    /// </summary>
    public event CarFinishedLoadingCallback OnCarFinishedLoading;
    public delegate void CarFinishedLoadingCallback();

    [HideInInspector]
    public bool mapFromRadar;

    [HideInInspector]
    public bool mapOpen;

    private SceneLoader sceneLoader;

    /// <summary>
    /// The last entry pushed is on top: GetLastAditiveScene peeks it and UnloadLastSceneAditive
    /// pops it. Only scenes loaded through this class are tracked.
    /// </summary>
    Stack<AditiveScene> aditiveSceneList = new Stack<AditiveScene>();


    //Tipos de cargas
    public enum SceneType
    {
        MAIN_SCENE, CHALLENGE
    }
  
    //Control de las acciones extra que haran mientras se muestran las pantallas de carga
    public bool goToCarDetails
    {
        get;
        set;
    }

    public bool goToTierView
    {
        get;
        set;
    }

    public int idCarToShow
    {
        get;
        set;
    }

    public bool goToChallenge
    {
        get;
        set;
    }

    public ChallengeInfo challengeInfo
    {
        get;
        set;
    }

    void OnEnable()
    {
        // Every load, unload and progress query goes through this reference, so the SceneLoader
        // must sit on the same GameObject.
        sceneLoader = GetComponent<SceneLoader>();
        SceneLoader.OnMainSceneLoaded += OnMainSceneLoaded;
    }

    void OnDisable()
    {
        SceneLoader.OnMainSceneLoaded -= OnMainSceneLoaded;
    }

    public void ClearShortcuts()
    {
        goToCarDetails = false;
        goToTierView = false;
        // -1 is the cleared value; GoToGarage overwrites it with a real car id.
        idCarToShow = -1;
        goToChallenge = false;
        challengeInfo = null;
    }

    public void SubscribeToOnMainSceneLoaded(SceneLoader.SceneLoadedCallback callback)
    {
        SceneLoader.OnMainSceneLoaded += callback;
    }

    public void UnsubscribeToOnMainSceneLoaded(SceneLoader.SceneLoadedCallback callback)
    {
        SceneLoader.OnMainSceneLoaded -= callback;
    }

    public void LoadMainScene(MainScene mainScene, bool requireAditive = true)
    {
        sceneLoader.LoadMainScene(mainScene, requireAditive);
    }

    public void LoadAditiveScene(AditiveScene aditiveScene, bool requireAditive = true)
    {
        sceneLoader.LoadAdditiveScene(aditiveScene, requireAditive);
        // Pushed as soon as the load is started, so the entry is on the stack while the scene is
        // still loading.
        aditiveSceneList.Push(aditiveScene);
    }

    public void LoadAditiveScene(AditiveScene[] aditiveScene)
    {
        sceneLoader.LoadAdditiveScene(aditiveScene, true);
        // Pushed in array order, so the last element of the array ends on top of the stack.
        foreach (AditiveScene scene in aditiveScene)
            aditiveSceneList.Push(scene);
    }

    public void UnloadLastSceneAditive()
    {
        // On an empty stack nothing is unloaded.
        if (aditiveSceneList.Count > 0)
        {
            AditiveScene scene = aditiveSceneList.Pop();
            sceneLoader.UnloadAdditiveScene(scene);
        }
    }

    public void UnloadSceneAditive(string nameAditive)
    {
        if (aditiveSceneList.Count > 0)
        {
            List<AditiveScene> list = new List<AditiveScene>();

            // Pops entries until the first one whose name matches, and unloads only that one; the
            // entries popped before it are kept in list. Example: with C, B, A from the top and
            // name B, C goes to list, B is unloaded and A stays.
            for (int i = 0, max = aditiveSceneList.Count; i < max; i++)
            {
                AditiveScene aditiveEscene = aditiveSceneList.Pop();
                if (aditiveEscene.name == nameAditive)
                {
                    sceneLoader.UnloadAdditiveScene(aditiveEscene);
                    break;
                }
                list.Add(aditiveEscene);
            }

            // Pushes the kept entries back from the last popped to the first, which restores their
            // order; in the example the stack becomes C, A from the top. If no name matches, every
            // entry is popped and pushed back unchanged.
            for (int i = list.Count - 1, max = 0; i >= max; i--)
            {
                aditiveSceneList.Push(list[i]);
            }
        }
    }

    public void UnloadSceneAditive(AditiveScene escene)
    {
        if (aditiveSceneList.Count > 0)
        {
            List<AditiveScene> list = new List<AditiveScene>();

            for (int i = 0, max = aditiveSceneList.Count; i < max; i++)
            {
                AditiveScene aditiveEscene = aditiveSceneList.Pop();
                // Matches by name, as the string overload does, so a different AditiveScene
                // instance with the same name also matches.
                if (aditiveEscene.name == escene.name)
                {
                    sceneLoader.UnloadAdditiveScene(aditiveEscene);
                    break;
                }
                list.Add(aditiveEscene);
            }

            for (int i = list.Count - 1, max = 0; i >= max; i--)
            {
                aditiveSceneList.Push(list[i]);
            }
        }
    }

    public MainScene GetCurrentMainScene()
    {
        // Holds the last accepted request, because SceneLoader sets it when the load starts, not
        // when it finishes.
        return sceneLoader.currentMainScene;
    }
    public AdvScene GetCurrentAditiveScene()
    {
        // Set when an additive load starts and reset to AdvScene.NONE by any unload.
        return sceneLoader.currentAditiveScene;
    }

    /// <summary>
    /// A static event can only be raised inside its declaring class, so other components raise
    /// these events through these methods.
    /// </summary>
    public void LaunchOnFinishedLoading()
    {
        if(OnFinishedLoading != null)
        {
            OnFinishedLoading();
        }
    }

    public void LaunchOnFinishedLoadingAditive()
    {
        if (OnFinishedLoadingAditive != null)
        {
            OnFinishedLoadingAditive();
        }
    }

    public void LaunchOnFinishedLoadingChallenge(Challenge challenge)
    {
        if(OnFinishedLoadingChallenge != null)
        {
            OnFinishedLoadingChallenge(challenge);
        }
    }

    public void LaunchOnCarFinishedLoading()
    {
        if (OnCarFinishedLoading != null)
        {
            OnCarFinishedLoading();
        }
    }

    public AditiveScene GetLastAditiveScene()
    {
        AditiveScene aditiveScene = null;
        // Returns null on an empty stack, where Stack.Peek would throw.
        if(aditiveSceneList.Count > 0)
        {
            aditiveScene = aditiveSceneList.Peek();
        }
        return aditiveScene;
    }

    /// <summary>
    /// Llamado cuando se termina de cargar una escena principal
    /// </summary>
    /// <param name="mainScene"></param>
    public void OnMainSceneLoaded(MainScene mainScene)
    {
    }

    /// <summary>
    /// Carga la escena aditiva del mapa.
    /// </summary>
    public void LoadMap()
    {
        // Goes through LoadAditiveScene, so the map is pushed on the stack and the loading scene
        // is added.
        LoadAditiveScene(new AditiveScene(AdvScene.MAP), true);
    }

    /// <summary>
    /// Carga la pantalla de mostrar coche.
    /// </summary>
    /// <param name="carInfo">informacion del coche que se deberia mostrar</param>
    public void GoToGarage(CarInfo carInfo)
    {
        // The flags remain set after the request until ClearShortcuts runs.
        goToCarDetails = true;
        idCarToShow = carInfo.ID;

        // The single-argument overload always passes requireAditive as true, so the loading scene
        // is added.
        sceneLoader.LoadMainScene(MainScene.MAIN_MENU);
    }

    /// <summary>
    /// Carga la pantalla de mostrar coche.
    /// </summary>
    /// <param name="carId">id del coche que se quiere abrir</param>
    public void GoToGarage(int carId)
    {
        goToCarDetails = true;
        idCarToShow = carId;

        sceneLoader.LoadMainScene(MainScene.MAIN_MENU);
    }

    /// <summary>
    /// Lanza directamente el juego
    /// </summary>
    public void GoTo2Game()
    {
        sceneLoader.LoadMainScene(MainScene.GAME);
    }

    public float CurrentAsyncProgress()
    {
        // SceneLoader clamps this to 0..0.9 and sets it back to 0 once the main load ends.
        return sceneLoader.asyncProgress;
    }
}
