using System;
using System.IO;

/// <summary>
/// Fecha de la compilación que se está ejecutando.
/// </summary>
public static class BuildDate {
    public static DateTime Date()
    {
        return File.GetLastWriteTime(typeof(BuildDate).Assembly.Location);
    }
}
