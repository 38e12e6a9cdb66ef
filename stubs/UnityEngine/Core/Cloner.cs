// Stand-in for Unity's Instantiate copy (Unity engine): copies a GameObject's hierarchy with its components, references inside the copy pointing into the copy.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Action<Transform> place)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var asset = (Object)Activator.CreateInstance(original.GetType(), true);
                Serialization.CopyFields(original, asset, o => o);
                asset.name = original.name + "(Clone)";
                return asset;
            }
            var map = new Dictionary<Object, Object>();
            bool was = SceneManager.suspendMessages;
            SceneManager.suspendMessages = true;
            GameObject copy;
            try
            {
                copy = CopyObject(source, null, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map)
                    if (pair.Key is Component from && !(from is Transform))
                        Serialization.CopyFields(from, pair.Value, o => map.TryGetValue(o, out Object c) ? c : o);
                Transform t = copy.transform;
                if (parent != null) t.SetParent(parent, worldPositionStays);
                else if (!source.isAsset) { t.localPosition = source.transform.position; t.localRotation = source.transform.rotation; }
                place?.Invoke(t);
            }
            finally { SceneManager.suspendMessages = was; }
            copy.RefreshHierarchy();
            return map[original];
        }

        static GameObject CopyObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false, SceneManager.GetActiveScene()) { tag = source.tag, layer = source.layer };
            if (!source.activeSelf) go.SetActive(false);
            map[source] = go;
            Transform st = source.transform;
            if (st is RectTransform) go.AddComponent(typeof(RectTransform));
            Transform t = go.transform;
            map[st] = t;
            Serialization.CopyFields(st, t, o => o);
            t.localRotation = st.localRotation;
            if (parent != null) { t.parentT = parent; parent.children.Add(t); }
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.owner = go;
                go.components.Add(cc);
                if (c is Behaviour b) ((Behaviour)cc).enabledFlag = b.enabledFlag;
                map[c] = cc;
            }
            foreach (Transform child in st.children) CopyObject(child.gameObject, t, map);
            return go;
        }
    }
}
