// Stand-in for NGUI's event side (Unity UI library): EventDelegate, UICamera (touch state, Notify), UIButtonColor/UIButton, UIToggle.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public partial class EventDelegate
{
    public delegate void Callback();
    Callback callback;
    // As a scene wires it: a method of a component, by name.
    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;

    public EventDelegate() { }
    public EventDelegate(Callback call) { callback = call; }

    public void Execute()
    {
        if (callback != null) { callback(); return; }
        if (!mTarget || string.IsNullOrEmpty(mMethodName)) return;
        Messages.CallWired(mTarget, mMethodName);
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        var d = new EventDelegate(callback);
        list.Clear();
        list.Add(d);
        return d;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray()) if (d != null) d.Execute();
    }
}

public partial class UICamera : MonoBehaviour
{
    public partial class MouseOrTouch
    {
        public GameObject current, pressed;
    }

    static readonly List<UICamera> cameras = new List<UICamera>();
    public static MouseOrTouch currentTouch = new MouseOrTouch();
    public static Vector2 lastTouchPosition;

    public static Camera mainCamera
    {
        get { foreach (UICamera c in cameras) if (c.isActiveAndEnabled) return c.GetComponent<Camera>(); return null; }
    }

    // Sends an NGUI event ("OnClick", "OnPress" with true/false, "OnDrag" with a Vector2 ...) to the object's components.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }

    void OnEnable() { cameras.Add(this); }
    void OnDisable() { cameras.Remove(this); }
}

public partial class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public virtual void SetState(State state, bool instant) { }
    protected virtual void OnDragOver() { if (isActiveAndEnabled) SetState(State.Pressed, false); }
    protected virtual void OnDragOut() { if (isActiveAndEnabled) SetState(State.Normal, false); }
}

public partial class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    protected virtual void OnClick() { if (isActiveAndEnabled) EventDelegate.Execute(onClick); }
}

public partial class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> toggles = new List<UIToggle>();
    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    bool active;

    public bool value
    {
        get { return active; }
        set
        {
            if (active == value) return;
            if (value && group != 0)
                foreach (UIToggle t in toggles.ToArray()) if (t != this && t.group == group) t.value = false;
            active = value;
            EventDelegate.Execute(onChange);
        }
    }

    public static UIToggle GetActiveToggle(int group)
    {
        foreach (UIToggle t in toggles) if (t.group == group && t.active) return t;
        return null;
    }

    void OnEnable() { toggles.Add(this); }
    void OnDisable() { toggles.Remove(this); }
    void OnClick() { if (isActiveAndEnabled && !(group != 0 && active)) value = !active; }
}
