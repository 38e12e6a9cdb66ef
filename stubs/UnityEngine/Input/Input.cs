// Stand-in for UnityEngine.Input (Unity input): key presses, mouse position and accelerometer as state that a test or player sets; a key press lasts one frame.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static partial class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static void SimulateKeyDown(KeyCode key) { down.Add(key); }

#pragma warning disable CA2255
        [ModuleInitializer]
        internal static void Hook() { EngineLoop.FrameEnded += down.Clear; }
    }
}
