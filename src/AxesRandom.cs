using UnityEngine;

/// <summary>
/// Azar del juego: enteros en un rango y elección de un índice según su frecuencia.
/// </summary>
public static class AxesRandom {
    public static int Range(int min, int maxExclusive)
    {
        return Random.Range(min, maxExclusive);
    }

    // Devuelve un índice con probabilidad proporcional a su frecuencia
    public static int RandomByFrecuency(float[] frecuencies)
    {
        float total = 0;
        foreach (float f in frecuencies)
            total += f;

        float value = Random.Range(0f, total);
        for (int i = 0; i < frecuencies.Length; i++)
        {
            if (value < frecuencies[i])
                return i;
            value -= frecuencies[i];
        }
        return frecuencies.Length - 1;
    }
}
