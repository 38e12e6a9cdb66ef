using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game as the player does, each test in a fresh data folder.
public abstract class Play : IDisposable
{
    protected readonly List<string> log = new List<string>();
    protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected Play()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
        // no request reaches the internet (the policy banner's geo-IP)
        Environment.SetEnvironmentVariable("GAME_OFFLINE", "1");
        EngineLoop.Reset();
        Application.logMessageReceived += OnLog;
    }

    void OnLog(string message, string stackTrace, LogType type) { log.Add(type + ": " + message + (type == LogType.Exception ? "\n" + stackTrace : "")); }

    // The player quits and starts again: what was saved stays, everything else is gone.
    protected void Restart()
    {
        EngineLoop.Quit();
        EngineLoop.Reset();
    }

    protected static void Frames(float seconds) { EngineLoop.RunFor(seconds); }

    // Boots through the game's own start (as player/Program.cs does), accepts the first run's COPPA pop-up and taps Play on the loading screen if they ask for it.
    protected static void Boot()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Frames(5);
        Tap("BtAcceptCoppa");
        Tap("Play");
        Frames(10);
    }

    // A tap on the object of that name, if it is on screen, as the player's: the touch, NGUI's click, the mouse down on an object with a collider and Unity UI's pointer up.
    protected static void Tap(string name)
    {
        GameObject go = GameObject.Find(name);
        if (!go) return;
        HedgehogTeam.EasyTouch.EasyTouch.RaiseTouchStart(new HedgehogTeam.EasyTouch.Gesture());
        UICamera.Notify(go, "OnClick", null);
        if (go.GetComponent<Collider>()) go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
        foreach (var handler in go.GetComponents<UnityEngine.EventSystems.IPointerUpHandler>())
            handler.OnPointerUp(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
    }

    protected static bool Shown(string name) { return GameObject.Find(name) != null; }

    // A component of an object on screen; fails if it is not there.
    protected static T Shown<T>(string name) where T : Component
    {
        GameObject go = GameObject.Find(name);
        Assert.True(go, name + " not on screen");
        return go.GetComponent<T>();
    }

    // The text of a label under an object on screen.
    protected static string Label(string obj, string child) { return GameObject.Find(obj).transform.Find(child).GetComponent<UILabel>().text; }

    // A tap once the object is on screen, as the player waits for it; fails if it never comes.
    protected static void TapWhenShown(string name, float seconds = 10)
    {
        for (float t = 0; t < seconds && !Shown(name); t += 0.1f) Frames(0.1f);
        Assert.True(Shown(name), name + " never shown");
        Tap(name);
    }

    // A finger held on the object for that long (NGUI's OnPress), as the drive buttons are used.
    protected static void Hold(string name, float seconds)
    {
        GameObject go = GameObject.Find(name);
        UICamera.Notify(go, "OnPress", true);
        Frames(seconds);
        UICamera.Notify(go, "OnPress", false);
    }

    // A finger dragged across the screen (EasyTouch's swipe), or two fingers drawn apart or together (its pinch), as the player's "swipe DX DY" and "pinch D",
    // the frames run until the fingers are up.
    protected static void Swipe(float dx, float dy) { HedgehogTeam.EasyTouch.EasyTouch.Swipe(new Vector2(dx, dy)); UntilFingersUp(); }
    protected static void Pinch(float distance) { HedgehogTeam.EasyTouch.EasyTouch.Pinch(distance); UntilFingersUp(); }
    static void UntilFingersUp() { while (HedgehogTeam.EasyTouch.EasyTouch.fingersDown) Frames(EngineLoop.frameDeltaTime); }

    // Runs frames, in real time too so that the NTP server's reply arrives, until the game has the internet time.
    protected static void WaitForInternetTime()
    {
        for (int i = 0; i < 300 && !Singleton<ManagerTime>.instance.isInternetAvailable; i++)
        {
            Frames(0.1f);
            System.Threading.Thread.Sleep(10);
        }
    }

    protected static int Balance(CurrencyType type) { return Singleton<ManagerBilling>.instance.GetBalance(type); }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        EngineLoop.Reset();
        Assert.DoesNotContain(log, l => l.StartsWith("Exception"));
    }
}
