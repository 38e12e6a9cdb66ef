using UnityEngine;

/// <summary>
/// Lógica de la escena de inicio: avisa de que ha cargado; su interfaz se muestra al cerrar la pantalla de carga.
/// </summary>
public class SceneMainLogic : MonoBehaviour {
    public delegate void SceneStartLoadedCallBack();
    public static event SceneStartLoadedCallBack OnSceneStartLoaded;

    private static SceneMainLogic _instance;
    public static SceneMainLogic instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<SceneMainLogic>();
            return _instance;
        }
    }

    public UIRoot uiRootGame;

    void Start()
    {
        if (OnSceneStartLoaded != null)
            OnSceneStartLoaded();
    }
}
