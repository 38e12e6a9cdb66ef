// Stand-in for UnityEngine.LayerMask (Unity engine): layer bit mask; layer names from a fixed table (Unity built-ins + the game's "Soils").
using System;

namespace UnityEngine
{
    [Serializable]
    public partial struct LayerMask
    {
        public int value;
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Soils" };
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames) { int i = Array.IndexOf(names, n); if (i >= 0) mask |= 1 << i; }
            return mask;
        }
    }
}
