using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

// The start: loads the build's first scene and runs the frame loop for the seconds of game time its argument gives.
// The person's taps come on standard input, one a line: the name of the object to tap, tapped once it is on screen.
static class Program
{
    static int Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 10f;
        Application.logMessageReceived += (message, stackTrace, type) =>
            Console.WriteLine(type == LogType.Log ? message : type + ": " + message + (type == LogType.Exception ? "\n" + stackTrace : ""));
        var taps = new ConcurrentQueue<string>();
        new Thread(() => { string line; while ((line = Console.ReadLine()) != null) if (line.Trim().Length > 0) taps.Enqueue(line.Trim()); }) { IsBackground = true }.Start();
        SceneManager.LoadScene(0);
        float end = Time.unscaledTime + seconds;
        while (Time.unscaledTime + EngineLoop.frameDeltaTime / 2f < end && !Application.quitRequested)
        {
            EngineLoop.Frame();
            if (taps.TryPeek(out string name) && GameObject.Find(name) is GameObject target && taps.TryDequeue(out name))
            {
                Console.WriteLine("Tap: " + name);
                Tap(target);
            }
        }
        EngineLoop.Quit();
        Console.WriteLine("Ran " + Time.frameCount + " frames, " + Time.unscaledTime.ToString("0.0", CultureInfo.InvariantCulture) + " s of game time; " + Debug.exceptionCount + " exceptions.");
        return Debug.exceptionCount == 0 ? 0 : 1;
    }

    // A finger on the screen: the touch (EasyTouch), NGUI's click, and the pointer up of Unity UI.
    static void Tap(GameObject target)
    {
        EasyTouch.RaiseTouchStart(new Gesture());
        UICamera.Notify(target, "OnClick", null);
        foreach (IPointerUpHandler handler in target.GetComponents<IPointerUpHandler>())
        {
            try { handler.OnPointerUp(new PointerEventData(EventSystem.current)); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
