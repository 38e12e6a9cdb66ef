/*
 * On start, loads the main menu without adding a loading scene.
 */
using UnityEngine;

public class StartMainScene : MonoBehaviour {

	void Start () {
        Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.MAIN_MENU, false);
    }
}
