using UnityEngine;

/// <summary>
/// Base de los managers: una única instancia por tipo, que se busca en la escena la primera vez que se pide.
/// </summary>
public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
    private static T _instance;

    public static T instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<T>();
            return _instance;
        }
    }
}
