using UnityEngine;
using UnityEngine.SceneManagement;

public class ResetScene : MonoBehaviour {

    public delegate void ResetGameCallBack();
    public static ResetGameCallBack OnResetGame;

    /// <summary>
    /// Subscribers are notified before the persistent objects are destroyed, so they can still
    /// reach them.
    /// </summary>
    void OnEnable () {
        if (OnResetGame != null)
        {
            OnResetGame();
        }

        // El juego vuelve a empezar desde 0PreStart sin los managers persistentes, que se vuelven a leer de lo guardado
        foreach (DontDestroyOnLoad persistent in FindObjectsOfType<DontDestroyOnLoad>())
        {
            Destroy(persistent.gameObject);
        }
        // A single-mode load by name, so it replaces every scene still loaded.
        SceneManager.LoadScene(SceneLoader.MainSceneToName(MainScene.PRE_START));
	}
}
