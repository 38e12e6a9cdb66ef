// Stand-in for UnityEngine.GameObject (Unity engine): components, activation with the Awake/OnEnable/OnDisable messages, Find, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal Scene sceneRef;
        internal bool isAsset;
        bool activeFlag = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types) : this(name, SceneManager.buildingAsset, SceneManager.GetActiveScene())
        {
            foreach (Type t in types) AddComponent(t);
        }
        internal GameObject(string name, bool asset, Scene scene)
        {
            this.name = name;
            isAsset = asset;
            sceneRef = asset ? default(Scene) : scene;
            live.Add(this);
            AddComponent(typeof(Transform));
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public Scene scene { get { return transform.root.gameObject.sceneRef; } }
        public bool activeSelf { get { return activeFlag; } }
        public bool activeInHierarchy
        {
            get { return activeFlag && !destroyed && !isAsset && (transform.parent == null ? true : transform.parent.gameObject.activeInHierarchy); }
        }
        internal bool Runs { get { return activeInHierarchy && !SceneManager.suspendMessages; } }

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            activeFlag = value;
            RefreshHierarchy();
        }

        internal void RefreshHierarchy()
        {
            bool runs = Runs;
            foreach (Component c in components.ToArray())
            {
                if (runs && c is MonoBehaviour mb && !mb.awoken) { mb.awoken = true; Messages.Send(mb, "Awake"); }
                if (c is Behaviour b) b.RefreshLive();
            }
            foreach (Transform child in transform.children.ToArray()) child.gameObject.RefreshHierarchy();
            if (!runs) foreach (Component c in components) if (c is MonoBehaviour mb) mb.StopAllCoroutines();
        }

        internal void MoveToScene(Scene s)
        {
            sceneRef = s;
            if (transform.parent != null) transform.SetParent(null, true);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && components.Count > 0 && !(components[0] is RectTransform)) return ToRectTransform();
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && GetComponent(req) == null && !req.IsAbstract) AddComponent(req);
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            Serialization.InitDefaults(c);
            if (c is MonoBehaviour mb && Runs) { mb.awoken = true; Messages.Send(mb, "Awake"); }
            if (c is Behaviour b && !c.destroyed) b.RefreshLive();
            return c;
        }

        RectTransform ToRectTransform()
        {
            Transform old = transform;
            var rt = new RectTransform { owner = this, parentT = old.parentT, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
            rt.children.AddRange(old.children);
            foreach (Transform child in old.children) child.parentT = rt;
            if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
            components[0] = rt;
            Serialization.InitDefaults(rt);
            return rt;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }

        IEnumerable<GameObject> Descendants(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && !isAsset) yield break;
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject go in child.gameObject.Descendants(includeInactive)) yield return go;
        }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            return Descendants(includeInactive).SelectMany(g => g.GetComponents(type)).ToArray();
        }
        public T GetComponentInParent<T>() { return GetComponentsInParent<T>(false).FirstOrDefault(); }
        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            var found = new List<T>();
            for (Transform t = transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy || t.gameObject.isAsset) found.AddRange(t.gameObject.GetComponents<T>());
            return found.ToArray();
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in live.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (name.Contains("/")) { if (go.transform.parent == null && go.transform.Find(name.TrimStart('/')) is Transform t && t.gameObject.activeInHierarchy) return t.gameObject; }
                else if (go.name == name) return go;
            }
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag) { return live.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag); }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) received |= Messages.Send(mb, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            activeFlag = false;
            RefreshHierarchy();
            Transform t = transform;
            foreach (Transform child in t.children.ToArray()) child.gameObject.DestroyNow();
            foreach (Component c in components.ToArray()) if (c != t) c.DestroyNow();
            destroyed = t.destroyed = true;
            if (t.parentT != null) t.parentT.children.Remove(t);
            live.Remove(this);
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
