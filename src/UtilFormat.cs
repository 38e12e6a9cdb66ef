using System.IO;

/// <summary>
/// Utilidades de formato de datos.
/// </summary>
public static class UtilFormat {
    public static string LoadFileLikeString(string path)
    {
        return File.ReadAllText(path);
    }
}
