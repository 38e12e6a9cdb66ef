// Stand-in for NGUI's NGUITools (Unity UI library): activation, adding prefab children, parent lookup, destroy, screen size.
using UnityEngine;

public static partial class NGUITools
{
    public static Vector2 screenSize { get { return new Vector2(Screen.width, Screen.height); } }

    // Turning on an object whose children are all off turns them on too (NGUI's compatibility with Unity 3.5 activation).
    public static void SetActive(GameObject go, bool state)
    {
        if (!go) return;
        if (!state) { go.SetActive(false); return; }
        Activate(go.transform);
    }

    static void Activate(Transform t)
    {
        t.gameObject.SetActive(true);
        foreach (Transform c in t) if (c.gameObject.activeSelf) return;
        foreach (Transform c in t) Activate(c);
    }

    // Instantiates the prefab under the parent, at the parent's origin, with the parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = (GameObject)Object.Instantiate(prefab);
        if (go && parent)
        {
            Transform t = go.transform;
            t.SetParent(parent.transform, false);
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (!go) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T c = t.GetComponent<T>();
            if (c) return c;
        }
        return null;
    }

    // Detaches a game object from its parent at once, then destroys it at the end of the frame.
    public static void Destroy(Object obj)
    {
        if (!obj) return;
        if (obj is GameObject go) go.transform.SetParent(null, true);
        Object.Destroy(obj);
    }
}
