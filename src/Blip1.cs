/*
 * Keeps a minimap UI element placed, turned and sized over a world target each frame, and turns a
 * pointer release on it into a button click when it looks like a tap. Start caches the parent
 * Minimap and the element's components. LateUpdate then maps the target's position and rotation
 * through that Minimap and clamps the result inside the map when asked. Scale has two modes: the
 * zoom level with a floor, or a blend between the map's source and destination zoom. The Minimap's
 * touch start time is shared state that each release reads and then resets.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Blip1 : MonoBehaviour,IPointerUpHandler
{
    /// <summary>
    /// When set, this transform's position and rotation are followed; otherwise the fixed position
    /// below is used with identity rotation.
    /// </summary>
    public Transform target;
    public Vector3 position;
    private Minimap map;
    private RectTransform myRectTransform;
    private CanvasGroup canvasGroup;

    public Boolean lockScale;
    public Boolean lockRotation;
    public Boolean lockPosition;

    public Boolean isMap;
    public Boolean scaleWithZoom;
    private Button button;


    public Boolean keepInBounds = true;

    public float minimunScale = 1;

    void Start()
    {
        map = GetComponentInParent<Minimap>();
        myRectTransform = GetComponent<RectTransform>();
        canvasGroup = GetComponent<CanvasGroup>();
        button = GetComponent<Button>();
        Zoom();
    }

    void Zoom()
    {
        // Zoom below the floor is raised to it: with minimunScale 1, zoom 0.5 gives scale 1 and
        // zoom 2 gives scale 2.
        float scale = Mathf.Max(minimunScale, map.zoomLevel);

        if (scaleWithZoom == false)
        {
            myRectTransform.localScale = new Vector3(scale, scale, 1);	
        }
        Rect rectWithNewSize = myRectTransform.rect;
        rectWithNewSize.Set(myRectTransform.rect.x, myRectTransform.rect.y,
                                                        myRectTransform.rect.width * scale,
                                                        myRectTransform.rect.width * scale);
    }

    private Vector3 GetTargetPosition(){
        var pos_target = position;

        if (target != null)
        {
            pos_target = target.position;
        }

        return pos_target;
    }

    private Quaternion GetTargetRotation()
    {
        var rot_target = Quaternion.identity;

        if (target != null)
        {
            rot_target = target.rotation;
        }

        return rot_target;
    }

    void LateUpdate()
    {
        var pos = map.TransformPosition(GetTargetPosition(), false, isMap);

        // Skipped in the blended mode, which sets its own scale further down.
        if (!lockScale && !scaleWithZoom)
        {
            // Esto no debería ejecutarse en cada frame, sólo cuando cambia el zoom
            float scale = Mathf.Max(minimunScale, map.zoomLevel);

            UpdateScale(scale);
        }

        if (keepInBounds)
        {
            pos = map.MoveInside(pos);
        }

        if (!lockRotation)
        {
            myRectTransform.localEulerAngles = map.TransformRotation(GetTargetRotation().eulerAngles);
        }
        else
        {
            myRectTransform.localEulerAngles = Vector3.zero;
        }

        // This overrides both the mapped and the clamped position, so the element stays where it
        // already is.
        if (lockPosition)
        {
            pos = myRectTransform.localPosition;
        }
        
        // This runs whatever lockScale says.
        if(scaleWithZoom)
        {
            // Usamos la regla de tres para calcular la escala
            if(map.zoomLevel >= map.srcZoom && map.zoomLevel <= map.dstZoom)
            {
                // With srcZoom 1, dstZoom 3 and zoom 2, zoomPercent is 0.5, so minimunScale 1 and
                // maxScale 2 give 1.5.
                float d = map.dstZoom - map.srcZoom;
                float zoomPercent = (map.zoomLevel - map.srcZoom) / d;

                float scale = Mathf.Lerp(minimunScale, map.maxScale, zoomPercent);
                UpdateScale(scale);
            }
            else
            {
                // Outside the zoom range the scale holds at the nearer end.
                float scale = map.zoomLevel < map.srcZoom ? minimunScale : map.maxScale;
                UpdateScale(scale);
            }
        }

        myRectTransform.localPosition = new Vector3(pos.x, pos.y, 0);
    }

    private void UpdateScale(float scale)
    {
        myRectTransform.localScale = new Vector3(scale, scale, 1);
        Rect rectWithNewSize = myRectTransform.rect;
        rectWithNewSize.Set(myRectTransform.rect.x, myRectTransform.rect.y,
                                                        myRectTransform.rect.width * scale,
                                                        myRectTransform.rect.width * scale);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        float delta = Time.time - map.touchStartTime;
        // A release counts as a click only when it comes within the threshold after the touch
        // start, no swipe was flagged and no GUI panel is open.
        if (delta <= map.clickThreashold && map.swipeBeforPointerUp == false && GUIPnMapController.guiOpened == false)
        {
            button.onClick.Invoke();
        }
        else
        {
            Debug.Log("OOOOH, NO HAY CLICK :(");
        }
        
        
        
        // This is reset on every release, whether or not a click fired.
        map.touchStartTime = -1;
    }
}
