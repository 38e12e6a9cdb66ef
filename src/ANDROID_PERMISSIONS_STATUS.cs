namespace AssemblyCSharp
{
    /// <summary>
    /// Respuestas del plugin de permisos de Android.
    /// </summary>
    public enum ANDROID_PERMISSIONS_STATUS {
        PERMISSION_GRANTED,
        PERMISSION_DENIED_NEVER_ASK_AGAIN
    }
}
