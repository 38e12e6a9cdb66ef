/*
 * Places a map image at a fixed world position inside the Minimap each frame, much like Blip1 but
 * with no target, no clamping and no click handling. Position goes through the Minimap with its
 * last flag true. Rotation follows only the map's own rotation, and scale is the zoom level
 * floored at minimunScale unless locked.
 */
using UnityEngine;

public class BlipMapTexture : MonoBehaviour
{
    public Vector3 position;
    private Minimap map;
    private RectTransform myRectTransform;
    public bool lockScale;
    public bool lockRotation;
    public bool lockPosition;
    public bool keepInBounds = true;
    public float minimunScale = 1;

    void Start()
    {
        map = GetComponentInParent<Minimap>();
        myRectTransform = GetComponent<RectTransform>();
        Zoom();
    }

     void Zoom()
    {
        float scale = Mathf.Max(minimunScale, map.zoomLevel);
        myRectTransform.localScale = new Vector3(scale, scale, 1);
        Rect rectWithNewSize = myRectTransform.rect;
        rectWithNewSize.Set(myRectTransform.rect.x, myRectTransform.rect.y,
                                                        myRectTransform.rect.width * scale,
                                                        myRectTransform.rect.width * scale);
    }

    void LateUpdate()
    {
        var pos = map.TransformPosition(position, false, true);        

        if (!lockScale)
        {
            // Recomputed every frame: with minimunScale 1 and zoom 3 the scale is 3, and with zoom
            // 0.4 it is 1.
            float scale = Mathf.Max(minimunScale, map.zoomLevel);
            // Esto no debería ejecutarse en cada frame, sólo cuando cambia el zoom

            myRectTransform.localScale = new Vector3(scale, scale, 1);
            Rect rectWithNewSize = myRectTransform.rect;
            rectWithNewSize.Set(myRectTransform.rect.x, myRectTransform.rect.y,
                                                            myRectTransform.rect.width * scale,
                                                            myRectTransform.rect.width * scale);
        }

        // When locked, the rotation is left as it was rather than reset to zero.
        if (!lockRotation)
        {
            myRectTransform.localEulerAngles = map.TransformRotation(Vector3.zero);
        }

        // Keeps the current position and discards the mapped one.
        if (lockPosition)
        {
            pos = myRectTransform.localPosition;
        }

        myRectTransform.localPosition = new Vector3(pos.x, pos.y, 0);
    }

}
