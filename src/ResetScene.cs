using UnityEngine;
using UnityEngine.SceneManagement;

public class ResetScene : MonoBehaviour {

    public delegate void ResetGameCallBack();
    public static ResetGameCallBack OnResetGame;

    void OnEnable () {
        if (OnResetGame != null)
        {
            OnResetGame();
        }
	}
}
