/// <summary>
/// Datos de una corrutina lanzada.
/// </summary>
public class CoroutineMetaData
{
}
