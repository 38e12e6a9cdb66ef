using System;
using UnityEngine;

/// <summary>
/// Servicio de guardado en la nube que usa CloudManager; avisa a CloudManager al leer y al terminar de guardar.
/// </summary>
public abstract class SaveCloud : MonoBehaviour {
    public abstract void LoadData();

    public abstract void WriteData(byte[] data, TimeSpan totalPlaytime);
}
