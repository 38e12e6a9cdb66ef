// Stand-in for UnityEngine.SceneManagement (Unity engine): scenes are built from scenes.json (the scenes in build order, their objects, components and field values; the prefabs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public partial struct Scene
    {
        internal int handle;
        public string name { get { return SceneManager.Info(handle)?.name; } }
        public bool isLoaded { get { return SceneManager.Info(handle) != null; } }
        public GameObject[] GetRootGameObjects() { int h = handle; return GameObject.live.Where(g => g.transform.parent == null && g.sceneRef.handle == h).ToArray(); }
        public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }
        public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }
        public override bool Equals(object o) { return o is Scene s && s.handle == handle; }
        public override int GetHashCode() { return handle; }
    }

    public static partial class SceneManager
    {
        internal class Loaded { public string name; public int buildIndex; public Scene scene; }
        class Pending { public int index; public LoadSceneMode mode; public AsyncOperation op; public bool unload; public int frame; }

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        internal static bool suspendMessages, buildingAsset;
        static int nextHandle = 1;
        static readonly List<Loaded> loaded = new List<Loaded>();
        static readonly List<Pending> pending = new List<Pending>();
        static Scene active;
        internal static readonly Scene dontDestroyScene = new Scene { handle = -1 };
        static JObject data;
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        static JObject Data
        {
            get
            {
                if (data != null) return data;
                string path = FindFile("scenes.json");
                data = path == null ? new JObject { ["scenes"] = new JArray() } : JObject.Parse(File.ReadAllText(path));
                return data;
            }
        }
        public static string FindFile(string fileName)
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (File.Exists(Path.Combine(d.FullName, fileName))) return Path.Combine(d.FullName, fileName);
            return null;
        }
        static JArray Scenes { get { return (JArray)Data["scenes"]; } }
        internal static Loaded Info(int handle) { return handle == -1 ? new Loaded { name = "DontDestroyOnLoad", buildIndex = -1 } : loaded.FirstOrDefault(l => l.scene.handle == handle); }

        public static Scene GetActiveScene() { return active; }
        public static Scene GetSceneByName(string name) { return loaded.FirstOrDefault(l => l.name == name)?.scene ?? default(Scene); }

        static int IndexOf(string name)
        {
            for (int i = 0; i < Scenes.Count; i++) if ((string)Scenes[i]["name"] == name) return i;
            throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
        }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName) { LoadScene(IndexOf(sceneName), LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(IndexOf(sceneName), mode); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Queue(sceneBuildIndex, mode, false, 0); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return LoadSceneAsync(IndexOf(sceneName), mode); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return Queue(sceneBuildIndex, mode, false, 1); }
        public static AsyncOperation UnloadSceneAsync(string sceneName) { return Queue(IndexOf(sceneName), LoadSceneMode.Additive, true, 0); }

        static AsyncOperation Queue(int index, LoadSceneMode mode, bool unload, int frames)
        {
            if (index < 0 || index >= Scenes.Count) throw new ArgumentException("Scene with build index " + index + " couldn't be loaded");
            var p = new Pending { index = index, mode = mode, op = new AsyncOperation(), unload = unload, frame = Time.frameCount + frames };
            pending.Add(p);
            if (unload) ProcessPending();
            return p.op;
        }

        internal static void ProcessPending()
        {
            foreach (Pending p in pending.ToArray())
            {
                if (!p.unload && p.frame > Time.frameCount) { p.op.progressValue = 0.9f; continue; }
                pending.Remove(p);
                if (p.unload) Unload(loaded.FirstOrDefault(l => l.buildIndex == p.index));
                else Load(p.index, p.mode);
                p.op.Complete();
            }
        }

        static void Unload(Loaded l)
        {
            if (l == null) return;
            foreach (GameObject go in l.scene.GetRootGameObjects()) go.DestroyNow();
            loaded.Remove(l);
            if (active == l.scene) active = loaded.Count > 0 ? loaded[0].scene : default(Scene);
        }

        static void Load(int index, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single) foreach (Loaded l in loaded.ToArray()) Unload(l);
            var info = new Loaded { name = (string)Scenes[index]["name"], buildIndex = index, scene = new Scene { handle = nextHandle++ } };
            loaded.Add(info);
            if (mode == LoadSceneMode.Single) active = info.scene;
            var built = new List<KeyValuePair<Component, JObject>>();
            var roots = new List<GameObject>();
            suspendMessages = true;
            try
            {
                foreach (JObject o in Scenes[index]["objects"] ?? new JArray())
                    roots.Add(Build(o, null, info.scene, false, built));
                AssignAll(built, roots);
            }
            finally { suspendMessages = false; }
            foreach (GameObject root in roots) root.RefreshHierarchy();
            Debug.Log("Scene loaded: " + info.name + " (" + index + ")");
            sceneLoaded?.Invoke(info.scene, mode);
        }

        public static GameObject FindPrefab(string name)
        {
            if (prefabs.TryGetValue(name, out GameObject found)) return found;
            JObject o = (Data["prefabs"] as JArray)?.OfType<JObject>().FirstOrDefault(p => (string)p["name"] == name);
            if (o == null) return null;
            var built = new List<KeyValuePair<Component, JObject>>();
            bool wasSuspended = suspendMessages;
            suspendMessages = true;
            GameObject prefab = Build(o, null, default(Scene), true, built);
            prefabs[name] = prefab;
            AssignAll(built, new List<GameObject> { prefab });
            suspendMessages = wasSuspended;
            return prefab;
        }

        static GameObject Build(JObject o, Transform parent, Scene scene, bool asset, List<KeyValuePair<Component, JObject>> built)
        {
            var go = new GameObject((string)o["name"] ?? "GameObject", asset, scene);
            if (parent != null) { go.transform.parentT = parent; parent.children.Add(go.transform); }
            if (o["active"] != null && !(bool)o["active"]) go.SetActive(false);
            if (o["tag"] != null) go.tag = (string)o["tag"];
            if (o["layer"] != null) go.layer = (int)o["layer"];
            if (o["position"] != null) go.transform.localPosition = (Vector3)Convert(o["position"], typeof(Vector3), null);
            if (o["rotation"] != null) go.transform.localRotation = Quaternion.Euler((Vector3)Convert(o["rotation"], typeof(Vector3), null));
            if (o["scale"] != null) go.transform.localScale = (Vector3)Convert(o["scale"], typeof(Vector3), null);
            foreach (JToken c in o["components"] ?? new JArray())
            {
                JObject co = c.Type == JTokenType.String ? new JObject { ["type"] = c } : (JObject)c;
                Type type = FindType((string)co["type"]);
                Component comp = type == typeof(Transform) ? go.transform : type == typeof(RectTransform) ? go.AddComponent(type) : go.GetComponent(type) ?? go.AddComponent(type);
                if (co["enabled"] != null && comp is Behaviour b) b.enabledFlag = (bool)co["enabled"];
                built.Add(new KeyValuePair<Component, JObject>(comp, co["fields"] as JObject ?? new JObject()));
            }
            foreach (JObject child in o["children"] ?? new JArray()) Build(child, go.transform, scene, asset, built);
            return go;
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type t)) return t;
            t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name)).FirstOrDefault(x => x != null);
            if (t == null) throw new ArgumentException("scenes.json: no component type " + name);
            return types[name] = t;
        }

        [ThreadStatic] static List<GameObject> resolveScope;
        static void AssignAll(List<KeyValuePair<Component, JObject>> built, List<GameObject> roots)
        {
            List<GameObject> outer = resolveScope;
            resolveScope = roots;
            foreach (var pair in built) Assign(pair.Key, pair.Value);
            foreach (var pair in built) Wire(pair.Key, pair.Value);
            // a prefab built while a scene is wired hands the scene's scope back
            resolveScope = outer ?? roots;
        }

        static void Assign(object target, JObject fields)
        {
            Type type = target.GetType();
            foreach (JProperty p in fields.Properties())
            {
                FieldInfo f = Serialization.Fields(type).FirstOrDefault(x => x.Name == p.Name);
                if (f == null) throw new ArgumentException("scenes.json: " + type.Name + " has no serialized field " + p.Name);
                f.SetValue(target, Convert(p.Value, f.FieldType, f.GetValue(target)));
            }
        }

        static object Convert(JToken token, Type type, object current)
        {
            if (token.Type == JTokenType.Null) return null;
            if (token is JObject so && typeof(ScriptableObject).IsAssignableFrom(type)) { Object a = ScriptableObject.CreateInstance(type); Assign(a, so); return a; }
            if (typeof(Object).IsAssignableFrom(type)) return Resolve((string)token, type);
            if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = ((JArray)token).Select(t => Convert(t, et, null)).ToList();
                if (type.IsArray) { Array a = Array.CreateInstance(et, items.Count); for (int i = 0; i < a.Length; i++) a.SetValue(items[i], i); return a; }
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in items) list.Add(item);
                return list;
            }
            if (token is JObject jo && !type.IsPrimitive)
            {
                object target = current ?? Serialization.NewInstance(type);
                Assign(target, jo);
                return target;
            }
            if (token is JArray ja && type.IsValueType && !type.IsPrimitive)
            {
                object target = Activator.CreateInstance(type);
                FieldInfo[] fs = type.GetFields(BindingFlags.Instance | BindingFlags.Public);
                for (int i = 0; i < ja.Count && i < fs.Length; i++) fs[i].SetValue(target, ja[i].ToObject(fs[i].FieldType));
                return target;
            }
            return token.ToObject(type, JsonSerializer.Create(Serialization.jsonSettings));
        }

        static Object Resolve(string path, Type type)
        {
            if (path.StartsWith("asset:")) return Placeholder(type, path.Substring(6));
            GameObject go = path.StartsWith("prefab:") ? FindPrefab(path.Substring(7)) : FindByPath(path);
            if (go == null) throw new ArgumentException("scenes.json: no object " + path);
            if (type == typeof(GameObject) || type == typeof(Object)) return go;
            Component c = go.GetComponent(type);
            if (c == null) throw new ArgumentException("scenes.json: " + path + " has no " + type.Name);
            return c;
        }

        static GameObject FindByPath(string path)
        {
            string[] parts = path.Split('/');
            IEnumerable<GameObject> candidates = resolveScope.Concat(GameObject.live.Where(g => !g.isAsset));
            foreach (GameObject root in candidates.ToArray())
                foreach (GameObject go in root.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject))
                    if (go.name == parts[0] && (parts.Length == 1 || go.transform.Find(string.Join("/", parts.Skip(1))) != null))
                        return parts.Length == 1 ? go : go.transform.Find(string.Join("/", parts.Skip(1))).gameObject;
            return null;
        }

        // A serialized reference the data leaves null (and the inspector shows) gets what a scene would have wired: the object of that type in the loaded scenes, else a blank placeholder.
        static void Wire(object target, JObject given = null)
        {
            foreach (FieldInfo f in Serialization.Fields(target.GetType()))
            {
                if (given?[f.Name]?.Type == JTokenType.Null || f.IsDefined(typeof(HideInInspector), true)) continue;
                Type t = f.FieldType;
                object v = f.GetValue(target);
                if (typeof(Object).IsAssignableFrom(t) && Object.IsNull(v as Object)) f.SetValue(target, Placeholder(t, f.Name));
                else if (v != null && !t.IsPrimitive && !t.IsEnum && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !(v is IEnumerable) && t.IsClass) Wire(v);
            }
        }

        internal static Object Placeholder(Type t, string name)
        {
            if (typeof(Component).IsAssignableFrom(t) && t != typeof(Transform) && t != typeof(RectTransform))
            {
                foreach (GameObject g in resolveScope.Concat(GameObject.live.Where(x => !x.isAsset)).ToArray())
                    if (g.GetComponentsInChildren(t, true).FirstOrDefault() is Component c) return c;
            }
            if (t.IsAbstract) return null;
            if (typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject) || t == typeof(Object))
            {
                bool was = buildingAsset; buildingAsset = true;
                var go = new GameObject(name, true, default(Scene));
                buildingAsset = was;
                if (t == typeof(GameObject) || t == typeof(Object)) return go;
                return t == typeof(Transform) ? go.transform : go.AddComponent(t);
            }
            var asset = (Object)Activator.CreateInstance(t, true);
            asset.name = name;
            Serialization.InitDefaults(asset);
            return asset;
        }

        internal static void ResetState()
        {
            loaded.Clear(); pending.Clear(); prefabs.Clear(); active = default(Scene); data = null;
        }
    }
}
