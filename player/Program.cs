using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Threading;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

// The start: loads the build's first scene and runs the frame loop for the seconds of game time its argument gives.
// The person's fingers come on standard input, one a line: the name of the object to tap, tapped once it is on screen (and its touch area on);
// "NAME SECONDS" holds it pressed that long, "NAME+NAME SECONDS" holds two at once;
// "swipe DX DY" drags a finger across the screen by DX, DY pixels, "pinch D" draws two fingers D pixels apart (D < 0: together), over a few frames.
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
        GameObject[] held = null;
        float release = 0f;
        while (Time.unscaledTime + EngineLoop.frameDeltaTime / 2f < end && !Application.quitRequested)
        {
            EngineLoop.Frame();
            if (held != null)
            {
                if (Time.unscaledTime < release) continue;
                foreach (GameObject go in held) UICamera.Notify(go, "OnPress", false);
                held = null;
            }
            if (EasyTouch.fingersDown || !taps.TryPeek(out string line)) continue;
            string[] gesture = line.Split(' ');
            if (gesture[0] == "swipe" || gesture[0] == "pinch")
            {
                // on the screen that shows once the loading screen is gone
                if (GameObject.Find("Loading")) continue;
                taps.TryDequeue(out line);
                Console.WriteLine("Gesture: " + line);
                float[] pixels = gesture.Skip(1).Select(p => float.Parse(p, CultureInfo.InvariantCulture)).ToArray();
                if (gesture[0] == "swipe") EasyTouch.Swipe(new Vector2(pixels[0], pixels[1])); else EasyTouch.Pinch(pixels[0]);
                continue;
            }
            int space = line.LastIndexOf(' ');
            bool hold = float.TryParse(line.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float holdSeconds) && space > 0;
            string names = hold ? line.Substring(0, space) : line;
            GameObject[] targets = (hold ? names.Split('+') : new[] { names }).Select(GameObject.Find).ToArray();
            // on screen and tappable: a widget whose touch area (its 2D collider) is switched off takes no tap yet
            if (targets.Any(t => t == null || t.GetComponent<Collider2D>() is Collider2D c && !c.enabled) || !taps.TryDequeue(out line)) continue;
            if (hold)
            {
                Console.WriteLine("Hold: " + names + " for " + holdSeconds.ToString(CultureInfo.InvariantCulture) + " s");
                foreach (GameObject go in targets) UICamera.Notify(go, "OnPress", true);
                held = targets;
                release = Time.unscaledTime + holdSeconds;
            }
            else
            {
                Console.WriteLine("Tap: " + line);
                Tap(targets[0]);
            }
        }
        EngineLoop.Quit();
        Console.WriteLine("Ran " + Time.frameCount + " frames, " + Time.unscaledTime.ToString("0.0", CultureInfo.InvariantCulture) + " s of game time; " + Debug.exceptionCount + " exceptions.");
        return Debug.exceptionCount == 0 ? 0 : 1;
    }

    // A finger on the screen: the touch (EasyTouch), NGUI's click, the mouse down on an object with a collider, and the pointer up of Unity UI.
    static void Tap(GameObject target)
    {
        EasyTouch.RaiseTouchStart(new Gesture());
        UICamera.Notify(target, "OnClick", null);
        if (target && target.GetComponent<Collider>()) target.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
        foreach (IPointerUpHandler handler in target.GetComponents<IPointerUpHandler>())
        {
            try { handler.OnPointerUp(new PointerEventData(EventSystem.current)); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
