/// <summary>
/// Avisa a los managers que guardan en ManagerPlayerPrefs de que vuelvan a cargar sus datos (p.ej. tras traer los de la nube).
/// </summary>
public static class AutoLoad {
    public delegate void AutoLoadCallBack();
    public static event AutoLoadCallBack OnAutoLoadSignal;

    public static void LaunchAutoLoad()
    {
        if (OnAutoLoadSignal != null)
            OnAutoLoadSignal();
    }
}
