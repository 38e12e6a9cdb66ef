using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Planos del mapa: guarda cuáles se han recogido y los vuelve a poner cada día nuevo.
/// </summary>
public class ManagerBluePrint : Singleton<ManagerBluePrint>
{
    public delegate void BluePrintInfoPickedCallBack(BluePrintInfo info);
    public static event BluePrintInfoPickedCallBack OnBluePrintInfoPicked;

    public delegate void BluePrintReloadCallBack();
    public static event BluePrintReloadCallBack OnBluePrintReload;

    private List<string> pickedIds = new List<string>();

    private string KEY_PLAYER_PREFS { get { return Application.bundleIdentifier + "_ManagerBluePrint"; } }

    void OnEnable()
    {
        ManagerTime.OnNewDay += ReloadBlueprint;
        AutoLoad.OnAutoLoadSignal += LoadPicked;
        LoadPicked();
    }

    void OnDisable()
    {
        ManagerTime.OnNewDay -= ReloadBlueprint;
        AutoLoad.OnAutoLoadSignal -= LoadPicked;
    }

    void LoadPicked()
    {
        pickedIds = new List<string>(Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_PLAYER_PREFS, string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
        if (OnBluePrintReload != null)
        {
            OnBluePrintReload();
        }
    }

    public void Load(BluePrintInfo info)
    {
        info.isActive = !pickedIds.Contains(info.id.ToString());
    }

    public void PickBluePrint(BluePrintInfo info)
    {
        info.isActive = false;
        pickedIds.Add(info.id.ToString());
        Singleton<ManagerPlayerPrefs>.instance.SetString(KEY_PLAYER_PREFS, string.Join(",", pickedIds.ToArray()));
        if (OnBluePrintInfoPicked != null)
        {
            OnBluePrintInfoPicked(info);
        }
    }

    // Todos los planos vuelven a estar disponibles
    public void ReloadBlueprint()
    {
        pickedIds.Clear();
        Singleton<ManagerPlayerPrefs>.instance.SetString(KEY_PLAYER_PREFS, string.Empty);
        if (OnBluePrintReload != null)
        {
            OnBluePrintReload();
        }
    }
}
