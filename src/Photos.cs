/*
 * Holds the photo list and the current daily photo, reloading every PhotoInfo from player prefs on
 * enable and on each AutoLoad signal. It listens to PhotoInfo.OnPhotoCompleted to reload the
 * matching record and counts completed photos. It also picks a random daily photo, and
 * ReloadPhotos clears every photo's progress, saves it and raises OnPhotosReload.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Photos : MonoBehaviour
{
    #region "Delegados eventos"
    public delegate void PhotosReloadCallBack();
    #endregion

    #region "Eventos disparados"
    public static PhotosReloadCallBack OnPhotosReload;
    #endregion

    #region "Parametros privados de filtro"
    private static Predicate<PhotoInfo> cbp;
    #endregion

    public List<PhotoInfo> photoInfos;
    public PhotoInfo dailyPhoto;

    #region "Funciones unity"
    private void OnEnable()
    {
        PhotoInfo.OnPhotoCompleted += PhotoCompleted;
        AutoLoad.OnAutoLoadSignal += Load;
        // Loading on every enable, not just once, refreshes the records each time the object is
        // re-enabled.
        Load();
    }

    private void OnDisable()
    {
        PhotoInfo.OnPhotoCompleted -= PhotoCompleted;
        AutoLoad.OnAutoLoadSignal -= Load;
    }
    #endregion

    #region "Funciones"
    private void Load()
    {
        foreach(var pInfo in photoInfos)
        {
            pInfo.Load();
        }
    }

    private void Save()
    {
        foreach (var pInfo in photoInfos)
        {
            pInfo.Save();
        }
    }

    public int PhotosCompleted()
    {
        PhotoInfo[] results = Array.FindAll(photoInfos.ToArray(), x => x.completed);
        return results.Length;
    }

    // Evento fotos completadas
    private void PhotoCompleted(PhotoInfo photoInfo)
    {
        // Array found
        PhotoInfo result = Array.Find(photoInfos.ToArray(), x => x.id == photoInfo.id);
        // Reloads the list's own record from prefs, which brings it in line with the saved state
        // even if the event came from another instance with the same id.
        result.Load();
    }

    public PhotoInfo GetPhotoById(string id)
    {
        // Array found
        return Array.Find(photoInfos.ToArray(), x => x.id == id);
    }

    #endregion

    /* Elige la foto shorcut del dia */
    public PhotoInfo ChooseDailyPhoto()
    {
        List<PhotoInfo> possiblePhotoDailyMission = new List<PhotoInfo>();

        // Limpiamos foto antigua del listado
        if (dailyPhoto != null && photoInfos.Count > 1)
        {            
            // The previous daily photo is excluded so the pick changes; for example, ids A, B and
            // C with daily B leave A and C. Random.Range with int bounds excludes the maximum, so
            // every index stays valid.
            possiblePhotoDailyMission.AddRange(Array.FindAll(photoInfos.ToArray(), x => x.id != dailyPhoto.id));
        }
        else
        {
            possiblePhotoDailyMission.AddRange(photoInfos);
        }
            
        // Damos random sobre posibles opciones del listado
        dailyPhoto = possiblePhotoDailyMission[UnityEngine.Random.Range(0, possiblePhotoDailyMission.Count)];

        // Devolvemos foto
        return dailyPhoto;
    }



    /// <summary>
    /// Clears completion and the daily visit flag on every photo, saving each one, then notifies
    /// listeners.
    /// </summary>
    public void ReloadPhotos()
    {        
        foreach (var pInfo in photoInfos)
        {
            pInfo.completed = false;
            pInfo.visitToday = false;
            pInfo.Save();
        }

        // Lanzamos refresco de fotos si es necesario
        if (OnPhotosReload != null)
        {
            OnPhotosReload();
        }
    }

    /// <summary>
    /// Clears only the in-memory visit flags and does not save.
    /// </summary>
    private void OnNewDay()
    {
        foreach (var pInfo in photoInfos)
        {
            pInfo.CleanVisitToday();
        }
    }
}
