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

    // A tap once the object is on screen, as the player waits for it; fails if it never comes.
    protected static void TapWhenShown(string name, float seconds = 10)
    {
        for (float t = 0; t < seconds && !GameObject.Find(name); t += 0.1f) Frames(0.1f);
        Assert.True(GameObject.Find(name), name + " never shown");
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

    // Runs frames, in real time too so that the NTP server's reply arrives, until the game has the internet time.
    protected static void WaitForInternetTime()
    {
        for (int i = 0; i < 300 && !Singleton<ManagerTime>.instance.isInternetAvailable; i++)
        {
            Frames(0.1f);
            System.Threading.Thread.Sleep(10);
        }
    }

    // A scene object: made switched off, its fields set, then switched on as a scene loads it.
    protected static T Obj<T>(string name, Action<T> set = null, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (parent) go.transform.SetParent(parent, false);
        T c = go.AddComponent<T>();
        set?.Invoke(c);
        go.SetActive(true);
        return c;
    }

    protected static T W<T>(string name, Transform parent) where T : Component { return Obj<T>(name, null, parent); }

    // A paint of the workshop: its name is its id in the data.
    protected static ColorInfo Paint(string id, Transform parent)
    {
        return Obj<ColorInfo>(id, c => { c.id = id; c.material = new MaterialCustom { materialHigh = new Material((Shader)null) { name = id } }; }, parent);
    }

    // The car the player drives, as CarInfo.driveableCar holds it: physics, wheels, engine, touch input, camera, upgrade and paint.
    protected static GameObject PlayerCarPrefab(GameObject prefabs)
    {
        var go = new GameObject("PlayerCar");
        go.transform.SetParent(prefabs.transform, false);
        var rb = go.AddComponent<Rigidbody>();
        rb.useGravity = false;
        for (int i = 0; i < 4; i++)
            new GameObject("Wheel" + i).AddComponent<Wheel>().transform.SetParent(go.transform, false);
        var gearbox = go.AddComponent<GearboxTransmission>();
        gearbox.gears = new[] { new Gear { ratio = 3f }, new Gear { ratio = 1f } };
        var motor = go.AddComponent<GasMotor>();
        motor.transmission = gearbox;
        var vp = go.AddComponent<VehicleParent>();
        vp.rb = rb;
        vp.engine = motor;
        go.AddComponent<MobileInput>();
        go.AddComponent<DriveInput>();
        go.AddComponent<AxesRepositionCarBehaviour>().vehicleParent = vp;
        var upgrade = go.AddComponent<UpgradeManagerSimple>();
        upgrade.vp = vp;
        upgrade.rb = rb;
        var status = go.AddComponent<CarStatus>();
        status.carID = 1;
        status.carRigidbody = rb;
        status.vehicleParentReference = vp;
        status.upgradeManager = upgrade;
        status.colorApplyConfiguration = CarPaint(go);
        status.backCameraPosition = new GameObject("BackCamera").transform;
        status.backCameraPosition.SetParent(go.transform, false);
        status.innerCameraPosition = new GameObject("InnerCamera").transform;
        status.innerCameraPosition.SetParent(go.transform, false);
        status.cameraReference = new GameObject("Camera").AddComponent<Camera>();
        status.cameraReference.transform.SetParent(go.transform, false);
        status.breakableObjectAudio = go.AddComponent<AudioSource>();
        return go;
    }

    protected static CarColorApplyConfiguration CarPaint(GameObject car)
    {
        var paint = car.AddComponent<CarColorApplyConfiguration>();
        var body = new GameObject("Body").AddComponent<MeshRenderer>();
        body.transform.SetParent(car.transform, false);
        body.sharedMaterials = new[] { new Material((Shader)null) { name = "CarBody" } };
        paint.meshbody = new Renderer[] { body };
        return paint;
    }

    // The GUI's sound: its sources, the mixer, the clips given and the effects controller with its sources.
    protected static GUIAudioController Audio(Transform parent, params AudioElement[] clips)
    {
        return Obj<GUIAudioController>("ManagerAudio", a =>
        {
            a.GUIAudioSource = a.gameObject.AddComponent<AudioSource>();
            a.GUIAudioSourceAux = a.gameObject.AddComponent<AudioSource>();
            a.audiosElements = clips;
            a.masterMixer = new UnityEngine.Audio.AudioMixer();
            a.effectsAudioController = a.gameObject.AddComponent<EffectsAudioController>();
            a.effectsAudioController.effectsAudioSource = a.gameObject.AddComponent<AudioSource>();
            a.effectsAudioController.rouletteBucleAudioSource = a.gameObject.AddComponent<AudioSource>();
        }, parent);
    }

    protected static int Balance(CurrencyType type) { return Singleton<ManagerBilling>.instance.GetBalance(type); }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        EngineLoop.Reset();
        Assert.DoesNotContain(log, l => l.StartsWith("Exception"));
    }
}
