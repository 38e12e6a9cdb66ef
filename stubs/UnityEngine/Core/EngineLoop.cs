// Stand-in for Unity's player loop and Time (Unity engine): runs the frames with Start, FixedUpdate, Update, LateUpdate, coroutines, Invoke and Destroy.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class EngineLoop
    {
        public static event Action FrameStarted, FixedStepped, FrameEnded, Resetting;
        public static float frameDeltaTime = 1f / 30f;
        internal static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<KeyValuePair<float, Object>> delayedDestroy = new List<KeyValuePair<float, Object>>();

        public static void RunFor(float seconds)
        {
            float end = Time.unscaledTime + seconds;
            while (Time.unscaledTime + frameDeltaTime / 2f < end) Frame();
        }

        public static void Frame()
        {
            float dt = frameDeltaTime;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.unscaledTime += dt;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            SceneManager.ProcessPending();
            RunStarts();
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                SendToAll("FixedUpdate");
                FixedStepped?.Invoke();
                Coroutine.RunAll(Coroutine.Phase.Fixed);
                Time.inFixedStep = false;
            }
            FrameStarted?.Invoke();
            RunStarts();
            SendToAll("Update");
            Coroutine.RunAll(Coroutine.Phase.Update);
            foreach (MonoBehaviour mb in Behaviours().Where(b => b.invokes.Count > 0 && b.gameObject.activeInHierarchy)) mb.RunInvokes();
            foreach (var d in delayedDestroy.Where(d => d.Key <= Time.time).ToArray()) { delayedDestroy.Remove(d); pendingDestroy.Add(d.Value); }
            SendToAll("LateUpdate");
            Coroutine.RunAll(Coroutine.Phase.EndOfFrame);
            FrameEnded?.Invoke();
            foreach (Object o in pendingDestroy.ToArray()) Object.DestroyImmediate(o);
            pendingDestroy.Clear();
            if (restartRequested) Restart();
        }

        // The phone restarts the app (a plugin asked it): at the end of the frame everything is gone, what was saved stays, and the first scene loads.
        internal static bool restartRequested;
        static void Restart()
        {
            Clear();
            Debug.Log("Application restarted");
            SceneManager.LoadScene(0);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (GameObject go in GameObject.live.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb) yield return mb;
        }

        static void RunStarts()
        {
            while (startQueue.Count > 0)
            {
                MonoBehaviour mb = startQueue[0];
                startQueue.RemoveAt(0);
                if (mb.started || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                Messages.Send(mb, "Start");
            }
        }

        static void SendToAll(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.isActiveAndEnabled && Messages.Find(mb.GetType(), message) != null) Messages.Send(mb, message);
        }

        public static void SendToAll(string message, object arg)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.gameObject.activeInHierarchy) Messages.Send(mb, message, arg);
        }

        public static void Quit()
        {
            SendToAll("OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        // As the app closes: the scenes' objects first, then those kept between scenes (DontDestroyOnLoad); what was saved is read again.
        static void Clear()
        {
            foreach (GameObject go in GameObject.live.OrderBy(g => g.scene == SceneManager.dontDestroyScene).ToArray()) go.DestroyNow();
            startQueue.Clear(); pendingDestroy.Clear(); delayedDestroy.Clear();
            SceneManager.ResetState();
            restartRequested = false;
            Time.timeScale = 1f;
            PlayerPrefs.Reload();
        }

        public static void Reset()
        {
            Clear();
            Time.time = Time.unscaledTime = Time.fixedTime = 0f;
            Time.frameCount = 0;
            Resetting?.Invoke();
        }
    }

    public static partial class Time
    {
        static float delta;
        internal static bool inFixedStep;
        public static float time { get; internal set; }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : delta; } internal set { delta = value; } }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
    }
}
