// Stand-in for NGUI's widgets (Unity UI library): UIRect with anchors, UIWidget, UILabel, UISprite, UIPanel, UIDrawCall.Clipping; plain state holders.
using System;
using UnityEngine;

public abstract partial class UIRect : MonoBehaviour
{
    [Serializable]
    public partial class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;
        public AnchorPoint() { }
        public AnchorPoint(float relative) { this.relative = relative; }
    }

    public AnchorPoint leftAnchor = new AnchorPoint(), rightAnchor = new AnchorPoint(1f), bottomAnchor = new AnchorPoint(), topAnchor = new AnchorPoint(1f);
    public abstract float alpha { get; set; }
    public Transform cachedTransform { get { return transform; } }
    public GameObject cachedGameObject { get { return gameObject; } }

    // Places the anchored sides on their targets' edges (in the parent's space; a target without a widget is a point).
    public void ResetAndUpdateAnchors()
    {
        var w = this as UIWidget;
        if (w == null) return;
        Transform p = transform.parent;
        Vector3 c = transform.localPosition;
        float l = c.x - w.width * 0.5f, r = c.x + w.width * 0.5f, b = c.y - w.height * 0.5f, t = c.y + w.height * 0.5f;
        if (leftAnchor.target) l = Edge(leftAnchor, p, true);
        if (rightAnchor.target) r = Edge(rightAnchor, p, true);
        if (bottomAnchor.target) b = Edge(bottomAnchor, p, false);
        if (topAnchor.target) t = Edge(topAnchor, p, false);
        w.width = Mathf.RoundToInt(r - l);
        w.height = Mathf.RoundToInt(t - b);
        transform.localPosition = new Vector3((l + r) * 0.5f, (b + t) * 0.5f, c.z);
    }

    static float Edge(AnchorPoint a, Transform space, bool x)
    {
        var tw = a.target.GetComponent<UIWidget>();
        float hw = tw ? tw.width * 0.5f : 0f, hh = tw ? tw.height * 0.5f : 0f;
        Vector3 min = a.target.TransformPoint(new Vector3(-hw, -hh, 0f)), max = a.target.TransformPoint(new Vector3(hw, hh, 0f));
        if (space) { min = space.InverseTransformPoint(min); max = space.InverseTransformPoint(max); }
        return (x ? Mathf.Lerp(min.x, max.x, a.relative) : Mathf.Lerp(min.y, max.y, a.relative)) + a.absolute;
    }
}

public partial class UIWidget : UIRect
{
    public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

    public Color color = Color.white;
    public int width = 100, height = 100, depth;
    public AspectRatioSource keepAspectRatio;
    public override float alpha { get { return color.a; } set { color.a = value; } }
    public Vector3 worldCenter { get { return transform.position; } }
}

public partial class UILabel : UIWidget
{
    public string text = "";
}

public partial class UISprite : UIWidget
{
    public string spriteName = "";
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f, 1f);
    float fill = 1f;
    public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
}

public partial class UIDrawCall : MonoBehaviour
{
    public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }
}

public partial class UIPanel : UIRect
{
    float panelAlpha = 1f;
    public int depth;
    public UIDrawCall.Clipping clipping;
    public override float alpha { get { return panelAlpha; } set { panelAlpha = Mathf.Clamp01(value); } }
}
