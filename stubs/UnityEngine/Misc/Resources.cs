// Stand-in for UnityEngine.Resources (Unity assets): Load gives a blank asset of the requested type named after the path, the same one on each load.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class Resources
    {
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type t = systemTypeInstance;
            if (loaded.TryGetValue((path, t), out Object found) && found) return found;
            string name = Path.GetFileName(path);
            Object asset;
            if (t == typeof(Object) || t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                var go = new GameObject(name, true, default(Scene));
                asset = t == typeof(Object) || t == typeof(GameObject) ? go : t == typeof(Transform) ? go.transform : go.AddComponent(t);
            }
            else
            {
                asset = (Object)Activator.CreateInstance(t, true);
                asset.name = name;
                Serialization.InitDefaults(asset);
            }
            return loaded[(path, t)] = asset;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }
    }
}
