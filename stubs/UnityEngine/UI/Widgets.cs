// Stand-in for Unity UI (UnityEngine.UI): Text, Image, Button, CanvasGroup as plain state holders (nothing is drawn); UnityEvent for Button.onClick, with the calls a scene wires.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [System.Serializable]
    public partial class UnityEvent
    {
        // As a scene wires it: a method of a component, by name.
        [System.Serializable]
        class PersistentCall
        {
            [SerializeField] MonoBehaviour m_Target;
            [SerializeField] string m_MethodName;

            public void Invoke() { if (m_Target) Messages.CallWired(m_Target, m_MethodName); }
        }

        [SerializeField] List<PersistentCall> m_Calls = new List<PersistentCall>();
        public void Invoke() { foreach (PersistentCall c in m_Calls) c.Invoke(); }
    }
}

namespace UnityEngine.UI
{
    public abstract partial class Graphic : MonoBehaviour { public Color color = Color.white; }
    public partial class Text : Graphic { public string text = ""; }
    public partial class Image : Graphic { public Sprite sprite; }
    public partial class CanvasGroup : Behaviour { }

    public partial class Button : MonoBehaviour
    {
        [System.Serializable]
        public partial class ButtonClickedEvent : Events.UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
    }
}
