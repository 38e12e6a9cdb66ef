/*
 * Scales an NGUI widget and its anchors once, in Awake, from the ratio of a DPI-adjusted width
 * limit to the screen width. Both curves are sampled at that ratio. scaleCurve gives the scale
 * applied to the transform and to every anchor offset. adjustAnchorsCurve weights the extra left
 * and right offsets, which are used only when adjustToLeft or adjustToRight is set.
 */
using UnityEngine;

// Helper created to increase the compatibility of the interface
[RequireComponent(typeof(UIWidget))]
public class UIResponsive : MonoBehaviour {

    UIWidget uiWidget;

    [Tooltip("Max value to low resolutions")]
    public AnimationCurve scaleCurve;
    public AnimationCurve adjustAnchorsCurve;

    [Header("Adjust Widget")]
    public bool adjustToLeft;
    public bool adjustToRight;
    public int screenWidthLimit = 500;
    public int leftAnchorAdjust = 90;
    public int rightAnchorAdjust = -30;

    UIRect.AnchorPoint originalTopAnchor;
    UIRect.AnchorPoint originalBottomAnchor;
    UIRect.AnchorPoint originalLeftAnchor;
    UIRect.AnchorPoint originalRightAnchor;
    Vector2 screenSize;
    float screenDPI;

    void Awake () {

        uiWidget = GetComponent<UIWidget>();

        uiWidget.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;

        originalBottomAnchor = uiWidget.bottomAnchor;
        originalLeftAnchor = uiWidget.leftAnchor;
        originalRightAnchor = uiWidget.rightAnchor;
        originalTopAnchor = uiWidget.topAnchor;

        screenSize = NGUITools.screenSize;
        // Screen.dpi reports 0 when it is unknown; clamping to at least 1 keeps the limit from
        // becoming 0.
        screenDPI = Mathf.Clamp(Screen.dpi, 1f, Mathf.Infinity);
        // The limit is scaled by DPI/100 and overwrites the field. Example: 500 at 200 dpi becomes
        // 1000, and on a 2000-wide screen the curves are then sampled at 0.5.
        screenWidthLimit = Mathf.RoundToInt(screenWidthLimit * (screenDPI * 0.01f));

        float scale = scaleCurve.Evaluate (screenWidthLimit / screenSize.x);
        float adjustAnchorsValue = adjustAnchorsCurve.Evaluate(screenWidthLimit / screenSize.x);

        int originalLeftAnchorAbsolute = Mathf.RoundToInt(originalLeftAnchor.absolute * scale);
        int originalRightAnchorAbsolute = Mathf.RoundToInt(originalRightAnchor.absolute * scale);

        float newLeftAnchorValue = originalLeftAnchorAbsolute + (leftAnchorAdjust * adjustAnchorsValue);
        float newRightAnchorValue = originalRightAnchorAbsolute + (rightAnchorAdjust * adjustAnchorsValue);

        uiWidget.gameObject.transform.localScale = Vector3.one * scale;

        // With the adjust flag set, that side gets its scaled offset plus the extra adjustment
        // times the curve value, e.g. 20 + 90 × 0.5 = 65; otherwise it gets just the scaled
        // offset.
        uiWidget.leftAnchor.absolute = adjustToLeft ? Mathf.RoundToInt(newLeftAnchorValue) : originalLeftAnchorAbsolute;
        uiWidget.rightAnchor.absolute = adjustToRight ? Mathf.RoundToInt(newRightAnchorValue) : originalRightAnchorAbsolute;

        uiWidget.topAnchor.absolute = Mathf.RoundToInt(originalTopAnchor.absolute * scale);
        uiWidget.bottomAnchor.absolute = Mathf.RoundToInt(originalBottomAnchor.absolute * scale);
    }
}
