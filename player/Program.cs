using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: loads the build's first scene and runs the frame loop for the seconds of game time its argument gives.
static class Program
{
    static int Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 10f;
        Application.logMessageReceived += (message, stackTrace, type) =>
            Console.WriteLine(type == LogType.Log ? message : type + ": " + message + (type == LogType.Exception ? "\n" + stackTrace : ""));
        SceneManager.LoadScene(0);
        float end = Time.unscaledTime + seconds;
        while (Time.unscaledTime < end && !Application.quitRequested) EngineLoop.RunFor(Math.Min(1f, end - Time.unscaledTime));
        EngineLoop.Quit();
        Console.WriteLine("Ran " + Time.frameCount + " frames, " + Time.unscaledTime.ToString("0.0", CultureInfo.InvariantCulture) + " s of game time; " + Debug.exceptionCount + " exceptions.");
        return Debug.exceptionCount == 0 ? 0 : 1;
    }
}
