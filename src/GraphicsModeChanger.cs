/*
 * Static helpers that apply a Quality level to screen resolution, tire-mark creation and a car
 * camera's per-layer cull distances. ChangeResolution reads the native size that QualityManager
 * recorded. ChangeCarCamera builds a new 32-entry distance array on every call and then assigns it
 * to the camera.
 */
using UnityEngine;

[ExecuteInEditMode]
public static class GraphicsModeChanger
{
    #region Attributes

    static int HIGH_LOD = 100;
    static int LOW_LOD = 50;

    static float HIGH_FARCLIP = 200;
    static float LOW_FARCLIP = 200;

    static float LOW_RESOLUTION = 0.7f;

    /// <summary>
    /// Every entry in these arrays is used as an index into the 32-slot LAYERCULLING array, so each
    /// one must be a Unity layer from 0 to 31.
    /// </summary>
    static int[] CITY_LAYERS = { 10, 15, 24 };
    static int[] PROPS_LAYERS = { 16, 25, 8 };
    static int[] BADGES_LAYERS = { 13 };

    static float DEFAULT_CULLING = 100;
    static float CITY_CULLING = 350;
    static float PROPS_CULLING = 155;
    static float BADGES_CULLING = 250;

    static float[] LAYERCULLING;
  
    #endregion

    #region Methods

    public static void ChangeShaderMode(Shader[] shaders, Quality qualityMode)
    {
    }
  
    public static void ChangeResolution(Quality qualityMode)
    {
        switch(qualityMode)
        {
            case Quality.HIGH:
                Screen.SetResolution (Mathf.RoundToInt(Singleton<QualityManager>.instance.deviceResolution.x), 
                    Mathf.RoundToInt(Singleton<QualityManager>.instance.deviceResolution.y), true);
                QualitySettings.masterTextureLimit = 0;
    		        break;
            case Quality.LOW:
                // Each dimension is multiplied by 0.7 and then rounded, so a 1920x1080 device
                // resolution becomes 1344x756.
                Screen.SetResolution (Mathf.RoundToInt(Singleton<QualityManager>.instance.deviceResolution.x * LOW_RESOLUTION), Mathf.RoundToInt(Singleton<QualityManager>.instance.deviceResolution.y * LOW_RESOLUTION), true);
                QualitySettings.masterTextureLimit = 0;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// disableOnStart is a static field, so this one setting applies to every TireMarkCreate at
    /// once.
    /// </summary>
    internal static void ChangeTireMarks(Quality quality)
    {
        if (quality == Quality.LOW)
            TireMarkCreate.disableOnStart = true;
        else
            TireMarkCreate.disableOnStart = false;
    }

    public static void ChangeCarCamera(Quality qualityMode, Camera carCamera)
    {
        // Unity has 32 layers, and any layer not listed below keeps the default distance of 100.
        LAYERCULLING = new float[32];
        for (int i = 0; i < 32; i++)
            LAYERCULLING[i] = DEFAULT_CULLING;

        switch(qualityMode)
        {
            case Quality.HIGH:
                for(int i = 0; i < CITY_LAYERS.Length; i++)
                    LAYERCULLING[CITY_LAYERS[i]] = CITY_CULLING;

                for (int i = 0; i < PROPS_LAYERS.Length; i++)
                    LAYERCULLING[PROPS_LAYERS[i]] = PROPS_CULLING;

                for (int i = 0; i < BADGES_LAYERS.Length; i++)
                    LAYERCULLING[BADGES_LAYERS[i]] = BADGES_CULLING;

                carCamera.farClipPlane = HIGH_FARCLIP;
                break;
            case Quality.LOW:

                // On LOW, city layers get the props distance of 155 instead of 350. Props and
                // badges layers keep the same values as on HIGH, and the far clip plane is 200 in
                // both cases.
                for (int i = 0; i < CITY_LAYERS.Length; i++)
                    LAYERCULLING[CITY_LAYERS[i]] = PROPS_CULLING;

                for (int i = 0; i < PROPS_LAYERS.Length; i++)
                    LAYERCULLING[PROPS_LAYERS[i]] = PROPS_CULLING;

                for (int i = 0; i < BADGES_LAYERS.Length; i++)
                    LAYERCULLING[BADGES_LAYERS[i]] = BADGES_CULLING;

                carCamera.farClipPlane = LOW_FARCLIP;
                break;
            default:
                break;
        }

        // This assignment comes after the switch, so for any other quality value every layer gets
        // 100 and farClipPlane is left unchanged.
        carCamera.layerCullDistances = LAYERCULLING;
    }

    #endregion
}
