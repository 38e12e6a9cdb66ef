using UnityEngine;

/// <summary>
/// Raíz del interfaz de la escena actual, donde se añaden los popups.
/// </summary>
public class UIRootController : MonoBehaviour {
    public delegate void UIRootEnableCallBack();
    public static event UIRootEnableCallBack OnUIRootEnable;

    public static GameObject currentUIRoot;

    void OnEnable()
    {
        currentUIRoot = gameObject;
        if (OnUIRootEnable != null)
            OnUIRootEnable();
    }

    void OnDisable()
    {
        if (currentUIRoot == gameObject)
            currentUIRoot = null;
    }
}
