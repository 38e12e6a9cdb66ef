using System;
using UnityEngine;

/// <summary>
/// State of one photo, saved as JSON under a key built from its id.
/// </summary>
[Serializable]
public class PhotoInfo
{
    #region "Callback events"
    // Evento escuchado por photos
    public static event PhotoCompletedCallBack OnPhotoCompleted;

    /// <summary>
    /// Static events are shared by every PhotoInfo instance.
    /// </summary>
    public static event PhotoCompletedCallBack OnPhotoTaken;
    #endregion

    public string id;

    public bool completed;

    /* Datos de control para los pop up de la photos */
    public bool visitToday;

    // Para el caso de las fotos especiales tenemos aqui, la escena padre donde hizo trial
    public string scenePhotoTrial;
    
    /* Clave para guardado de datos */
    private const string KEY_PHOTO = "KEY_PHOTO_";

    public bool isDailyMission
    {
        get
        {
            // True only if the photo is unvisited today, internet is available, and the daily
            // photo has a non-empty id equal to this one. The null check has to come before the id
            // access.
            return !visitToday && 
                Singleton<ManagerTime>.instance.isInternetAvailable &&
                Singleton<ManagerPlayerProgress>.instance.photos.dailyPhoto != null &&
                Singleton<ManagerPlayerProgress>.instance.photos.dailyPhoto.id.Length > 0 && 
                Singleton<ManagerPlayerProgress>.instance.photos.dailyPhoto.Equals(this);
        }
    }


        
    private string _KEY_PHOTO
    {
        get
        {
            // Parts are joined without a separator, so the id follows "KEY_PHOTO_" directly.
            return Application.bundleIdentifier + KEY_PHOTO + id;
        }
    }

    public void Save()
    {
        Singleton<ManagerPlayerPrefs>.instance.SetString(_KEY_PHOTO, JsonUtility.ToJson(this));
    }

    public void Load()
    {
        // 1 Cargamos las preferencias de sesion desde local
        string infoSession = Singleton<ManagerPlayerPrefs>.instance.GetString(_KEY_PHOTO, string.Empty);
        // "{}" is treated like a missing entry.
        if (infoSession != string.Empty && infoSession != "{}")
        {
            JsonUtility.FromJsonOverwrite(infoSession, this);
        }
        else
        {
            LoadDefaultData();
        }
    }

    /// <summary>
    /// Only completed is reset. visitToday and scenePhotoTrial keep their current values.
    /// </summary>
    private void LoadDefaultData()
    {
        completed = false;
    }

    public void Visited()
    {
        completed = true;

        // 1 Damos como visitado el sitio
        visitToday = true;

        // 2 Guardamos el estado local de la foto
        Save();

        // 3 Lanzamos evento de Photo completada
        if (OnPhotoCompleted != null)
        {
            OnPhotoCompleted(this);
        }
    }

    public void PhotoTaken()
    {
        // 1 Lanzamos evento de photo tomada
        if (OnPhotoTaken != null)
        {
            OnPhotoTaken(this);
        }
    }

    public void CleanVisitToday()
    {
        visitToday = false;
    }

    /// <summary>
    /// Compares ids only. This overloads object.Equals rather than overriding it, so List and
    /// Dictionary lookups still compare references. A null argument throws.
    /// </summary>
    public bool Equals(PhotoInfo other)
    {
        return this.id == other.id;
    }
}
