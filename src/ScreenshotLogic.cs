using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Hace la captura de pantalla del modo foto, la guarda en la galería y la comparte.
/// </summary>
public class ScreenshotLogic : MonoBehaviour {
    public delegate void ScreenshotCallBack();

    private Texture2D screenshot;
    private string screenshotPath;

    public void TakeScreensShoot(GameObject[] objectsToHide, GameObject[] objectsToShow, ScreenshotCallBack onTaken)
    {
        StartCoroutine(TakeScreensShootCoroutine(objectsToHide, objectsToShow, onTaken));
    }

    IEnumerator TakeScreensShootCoroutine(GameObject[] objectsToHide, GameObject[] objectsToShow, ScreenshotCallBack onTaken)
    {
        // Se quita el interfaz y se pone lo que sale en la foto antes de que se pinte el frame
        if (objectsToHide != null)
            foreach (GameObject go in objectsToHide)
                NGUITools.SetActive(go, false);
        if (objectsToShow != null)
            foreach (GameObject go in objectsToShow)
                NGUITools.SetActive(go, true);

        yield return new WaitForEndOfFrame();

        if (screenshot != null)
            Destroy(screenshot);
        screenshot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        screenshot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenshot.Apply();
        screenshotPath = null;
        onTaken();
    }

    public void SaveScreenshot(ScreenshotCallBack onSaved)
    {
        string folder = Path.Combine(Application.persistentDataPath, "CDSDPhoto");
        Directory.CreateDirectory(folder);
        screenshotPath = Path.Combine(folder, string.Format("screen_{0}x{1}_{2}.png", screenshot.width, screenshot.height, DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss")));
        File.WriteAllBytes(screenshotPath, screenshot.EncodeToPNG());
        onSaved();
    }

    public void ShareScreenShoot()
    {
        if (screenshotPath == null)
            SaveScreenshot(delegate { });

        // Intent de Android para compartir la imagen
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
        intent.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        AndroidJavaObject uri = new AndroidJavaClass("android.net.Uri").CallStatic<AndroidJavaObject>("parse", "file://" + screenshotPath);
        intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uri);
        intent.Call<AndroidJavaObject>("setType", "image/png");
        AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("startActivity", intentClass.CallStatic<AndroidJavaObject>("createChooser", intent, "Share"));
    }
}
