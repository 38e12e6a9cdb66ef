/// <summary>
/// Tono de la gama de pinturas del taller: su nombre (clave de localización) y sus colores.
/// </summary>
[System.Serializable]
public class ColorToneInfo {
    public string nameTone;
    public ColorInfo[] background;
}
