/*
 * Tabbed progress view with three sections: daily tasks, cars and exploration. Each Show method
 * first hides every section and resets every tab to unpressed, then presses its own tab and
 * activates its section, so only one section is visible at a time.
 */
using UnityEngine;

public class GUIWdProgress : MonoBehaviour {

	public UIWidget wdProgressSelector;
	public UIWidget wdDailyTask;
	public UIWidget wdCarsGrid;
    public UIWidget wdExplorationGrid;

    public GUIwdProgressButtonColors dailyTaskProgressButtonColor;
    public GUIwdProgressButtonColors carsGridProgressButtonColor;
    public GUIwdProgressButtonColors explorationProgressButtonColor;

    /// <summary>
    /// Shared reset that each Show method runs first; without it, earlier sections and pressed tabs
    /// would stay on.
    /// </summary>
    void HideAll() {
        wdDailyTask.gameObject.SetActive(false);
		wdCarsGrid.gameObject.SetActive(false);
        wdExplorationGrid.gameObject.SetActive(false);

        dailyTaskProgressButtonColor.ColorBottonUnpressed();
        carsGridProgressButtonColor.ColorBottonUnpressed();
        explorationProgressButtonColor.ColorBottonUnpressed();
    }

	public void ShowCarProgress () { 
        HideAll();
        carsGridProgressButtonColor.ColorBottonPressed();
        wdCarsGrid.gameObject.SetActive(true);
	}

	public void ShowDailyProgress () {
        HideAll();
        dailyTaskProgressButtonColor.ColorBottonPressed();
        wdDailyTask.gameObject.SetActive(true);
	}

    public void ShowExplorationProgress () {
        HideAll();
        explorationProgressButtonColor.ColorBottonPressed();
        wdExplorationGrid.gameObject.SetActive(true);
    }
}
