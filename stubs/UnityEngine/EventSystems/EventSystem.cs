// Stand-in for Unity's EventSystems (UnityEngine.EventSystems): the current EventSystem, pointer data, raycast results, the pointer-up handler interface.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }

    public partial class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public partial struct RaycastResult { public Vector2 screenPosition; }

    public partial class EventSystem : MonoBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();
        public static EventSystem current { get { return systems.Count > 0 ? systems[0] : null; } }
        void OnEnable() { systems.Add(this); }
        void OnDisable() { systems.Remove(this); }

        // No UI is rendered, so no graphic raycaster hits anything.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) { raycastResults.Clear(); }
    }
}
