// Stand-in for Unity UI's RectTransform members and RectTransformUtility (Unity engine): the rect from size and pivot (anchors taken as together), its world corners, screen point to local point.
namespace UnityEngine
{
    public partial class RectTransform
    {
        [SerializeField] Vector2 m_SizeDelta;
        [SerializeField] Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        public Rect rect { get { return new Rect(-m_Pivot.x * m_SizeDelta.x, -m_Pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y); } }

        // Bottom-left, top-left, top-right, bottom-right, in world space.
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = TransformPoint(r.x, r.y, 0);
            fourCornersArray[1] = TransformPoint(r.x, r.y + r.height, 0);
            fourCornersArray[2] = TransformPoint(r.x + r.width, r.y + r.height, 0);
            fourCornersArray[3] = TransformPoint(r.x + r.width, r.y, 0);
        }
    }

    public static partial class RectTransformUtility
    {
        // Casts the screen point along +z (screen-space overlay; no camera projection is modelled) onto the rect's plane.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 n = rect.forward, origin = new Vector3(screenPoint.x, screenPoint.y, 0);
            if (Mathf.Abs(n.z) < 1e-6f) return false;
            float t = Vector3.Dot(rect.position - origin, n) / n.z;
            localPoint = rect.InverseTransformPoint(origin + new Vector3(0, 0, t));
            return true;
        }
    }
}
