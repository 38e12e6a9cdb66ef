/*
 * Each time the row is enabled, fills the progress row with completed photos out of all photos;
 * for example, 2 completed of 5 shows "2 / 5".
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIWdPhotosEntry : GUIWdExplorationEntry
{
    List<PhotoInfo> photoInfos;

    void OnEnable()
    {
        UpdateGUI();
    }

    private void UpdateGUI()
    {
        photoInfos = Singleton<ManagerPlayerProgress>.instance.photos.photoInfos;

        int total = photoInfos.Count;
        int amount = photoInfos.FindAll(x => x.completed == true).Count;

        base.UpdateGUI(total, amount);
    }
}
