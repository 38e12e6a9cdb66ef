// Stand-in for Unity UI (UnityEngine.UI): Text, Image, Button, CanvasGroup as plain state holders (nothing is drawn); UnityEvent for Button.onClick.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public partial class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) { calls += call; }
        public void RemoveListener(UnityAction call) { calls -= call; }
        public void Invoke() { calls?.Invoke(); }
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
        public partial class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }
}
