// Stand-in for UnityEngine.Input (Unity input): keys, mouse position and accelerometer as state that a test or player sets; the Down/Up flags last one frame.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static partial class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        public static void SimulateKeyDown(KeyCode key) { if (held.Add(key)) down.Add(key); }
        public static void SimulateKeyUp(KeyCode key) { if (held.Remove(key)) up.Add(key); }

#pragma warning disable CA2255
        [ModuleInitializer]
        internal static void Hook() { EngineLoop.FrameEnded += () => { down.Clear(); up.Clear(); }; }
    }
}
