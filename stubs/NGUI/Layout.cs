// Stand-in for NGUI's layout pieces (Unity UI library): UIRoot's list, UIGrid, UIScrollView, SpringPanel.
using System.Collections.Generic;
using UnityEngine;

public partial class UIRoot : MonoBehaviour
{
    public static List<UIRoot> list = new List<UIRoot>();
    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }
}

public partial class UIGrid : MonoBehaviour
{
    public bool repositionNow;

    public List<Transform> GetChildList()
    {
        var l = new List<Transform>();
        foreach (Transform t in transform) if (t.gameObject.activeSelf) l.Add(t);
        return l;
    }

    // Lays the active children out in order in one line from the left, a cell (200 wide) each.
    public void Reposition()
    {
        repositionNow = false;
        int x = 0;
        foreach (Transform t in GetChildList()) t.localPosition = new Vector3(200f * x++, 0f, t.localPosition.z);
    }

    void Start() { Reposition(); }
    void Update() { if (repositionNow) Reposition(); }
}

public partial class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
    public Movement movement;
    public Vector2 customMovement = new Vector2(1f, 0f);
    public bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); } }
    public bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); } }
}

// Springs a panel's local position to a target, in real time, then switches itself off.
public partial class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        Vector3 p = Vector3.Lerp(transform.localPosition, target, 1f - (float)System.Math.Exp(-strength * Time.unscaledDeltaTime));
        if ((p - target).sqrMagnitude < 0.01f) { p = target; enabled = false; }
        transform.localPosition = p;
    }
}
