/*
 * Draws a map centred on a target transform: TransformPosition turns a world position into map
 * coordinates relative to that target, rotated by its heading and scaled by zoomLevel, while
 * MoveInside and TransformRotation clamp and orient icons for the round minimap. In full-map mode,
 * EasyTouch swipes pan by moving the target and pinches change zoomLevel. A pinch-out first
 * records the touched point, and LateUpdate then slides the target toward it as zoom rises. Edge
 * flags, computed by comparing the map texture's corners with a bounds rectangle scaled to the
 * zoom, block panning past the edges. While the top bar reports an open element, every gesture is
 * ignored.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Minimap : MonoBehaviour {
	/// <summary>
	/// Map centre: its position is the origin for TransformPosition, and its right and forward
	/// vectors set the map axes; panning and zoom focusing move it.
	/// </summary>
	public Transform target;
	private float targetVel;
	/// <summary>
	/// Multiplier from world units to map units, kept within minZoom..maxZoom by UpdateZoom.
	/// </summary>
	public float zoomLevel = 1;
	private float xDistance, yDistance;

	private RectTransform myRectTransform;
	public RectTransform mapTextureRectTransform;
	private Vector3 dirTarget = Vector3.zero;
	private Vector2 lastFocusedPointPosition = Vector2.zero;
	private Vector3 targetDst = Vector3.zero;
	private Vector2 xRotation = Vector2.right;
	private Vector2 yRotation = Vector2.up;
    /// <summary>
    /// Radius used by MoveInside; on enable it is replaced by half the width of minimapBounds when
    /// that is assigned.
    /// </summary>
    private float radius = 128f;
	[HideInInspector] public float clickThreashold = 0.8f;
	private Vector3 newPositionZoom = Vector3.zero;
	private Vector3 currentPositionZoom = Vector3.zero;
	private Vector3 zoomFocusedDir = Vector3.zero;
	private Vector2 focusedPositionOnMaxZoomLevel = Vector2.zero;
	private Vector3 targetPositionOnMaxZoomLevel = Vector3.zero;
    private Vector3 targetSrcPosition = Vector3.zero;
    private float zoomLevelSrc = 1;
	private Vector2 zoomedPointInRectCoordinates = Vector2.zero;
	private Vector2 screenBorderOffset = Vector2.zero;
	public float zoomVelocity = 10;
	private float currentZoomVelocity;
	public float zoomDir = 0;
	private Vector2 velocity = Vector2.zero;
	private Vector3 velocity3D = Vector3.zero;
	
	public float minZoom = 1f;
	public float maxZoom = 3f;
	public float maxScrollVelocity = 20;
	public float minScrollVelocity = 5;
	[Tooltip("Zoom a partir del cual empezara a reducirse el icono")]
	public float srcZoom = 1.5f;
	[Tooltip("Zoom a partir del cual ya no se verá el icono")]
	public float dstZoom = 1.7f;
	public float touchStartTime { get; set; }

	[Tooltip("Escala maxima a la que estará el blip cuando el zoom se encuentre al mínimo")]
	public float maxScale = 2;
	public bool swipeBeforPointerUp { get; set; }
	public float scrollVelocity { get; set; }
	/// <summary>
	/// Edge flags set by CheckBounds and LateUpdate; a true flag blocks panning in that direction.
	/// </summary>
	private bool top, bottom, right, left;
	private Vector3 offset = Vector3.zero;
	public Camera canvasCamera;
	public Blip1 focusedPoint;
	private Vector2 lastPosition = Vector2.zero;
	public RectTransform mapTexture;
	public bool isMinimap;
	public GUIPnMapController guiPnMapController;
	private Vector3 lastTargetPosition;
	public bool isZooming { get; set; }
	public RectTransform bounds, minimapBounds;
	/// <summary>
	/// True once a pinch-out has captured its focus point; cleared when the pinch ends or a
	/// pinch-in arrives, so each pinch-out captures afresh.
	/// </summary>
	private bool targetRepositionedOnZoom = false;
	public bool zoomingIn { get; set; }
	/// <summary>
	/// Set while a top bar element is open; every gesture handler returns early meanwhile.
	/// </summary>
	private bool lockMap = false;
	public Blip1 mapBlip;
	
	void OnEnable() {
		GUIWdTopBar.OnTopBarElementOpen += OnTopBarElementOpen;
		if(minimapBounds != null) {
			radius = minimapBounds.rect.width/2f;
		}
		touchStartTime = 0f;
		// Back button actions are registered only when the last additive scene is the map,
		// choosing the radar close path when the map was opened from the radar.
		if(Singleton<ManagerScenes>.instance.GetLastAditiveScene() != null && Singleton<ManagerScenes>.instance.GetLastAditiveScene().sceneType == AdvScene.MAP) {
			if(Singleton<ManagerScenes>.instance.mapFromRadar) {
				Singleton<BackButton>.instance.AddAction(CloseMapFromRadar);
			} else {
				Singleton<BackButton>.instance.AddAction(CloseMap);
			}

		}
		isZooming = false;
		GUIPnMapController.guiOpened = false;
		// In the main menu the current POI is forced to the first garage, so the map centres on it
		// below.
		if(Singleton<ManagerScenes>.instance.GetCurrentMainScene() == MainScene.MAIN_MENU) {
			Singleton<ManagerCarLoader>.instance.currentPOIInfo = Singleton<ManagerScenes>.instance.poisMap.poisGarageInfo[0];
		}

		// Centres on the current POI when one is set, otherwise on the selected car.
		if(Singleton<ManagerCarLoader>.instance.currentPOIInfo != null && target != null)
			target.position = Singleton<ManagerCarLoader>.instance.currentPOIInfo.position;
		else if(target != null && Singleton<ManagerCarLoader>.instance.selectedCarTransform != null)
			target.position = Singleton<ManagerCarLoader>.instance.selectedCarTransform.position;

		// Touch handlers and the map GUI are hooked only for the full map, not the minimap;
		// OnDisable mirrors this check.
		if (!isMinimap) {
			EasyTouch.On_SwipeStart += On_SwipeStart;
			EasyTouch.On_Swipe += On_Swipe;
			EasyTouch.On_SwipeEnd += On_SwipeEnd;
			EasyTouch.On_PinchIn += On_PinchIn;
			EasyTouch.On_PinchOut += On_PinchOut;
			EasyTouch.On_PinchEnd += On_PinchEnd;
			EasyTouch.On_TouchStart += On_TouchStart;
			guiPnMapController.Init ();
		}
		UpdateBounds ();
	}

    private void OnDisable() {
		GUIWdTopBar.OnTopBarElementOpen -= OnTopBarElementOpen;
		if (!isMinimap) {
			EasyTouch.On_SwipeStart -= On_SwipeStart;
			EasyTouch.On_Swipe -= On_Swipe;
			EasyTouch.On_SwipeEnd -= On_SwipeEnd;
			EasyTouch.On_PinchIn -= On_PinchIn;
			EasyTouch.On_PinchOut -= On_PinchOut;
			EasyTouch.On_PinchEnd -= On_PinchEnd;
			EasyTouch.On_TouchStart -= On_TouchStart;
		}
		// Removes both back actions, since either one may have been added on enable.
		Singleton<BackButton>.instance.RemoveAction(CloseMapFromRadar);
		Singleton<BackButton>.instance.RemoveAction(CloseMap);
    }

	private void Awake () {
		myRectTransform = GetComponent<RectTransform> ();
	}

	private void OnTopBarElementOpen (bool isOpen) {
		lockMap = isOpen;
	}

    public void CloseMapFromRadar () {
        Singleton<ManagerScenes>.instance.mapFromRadar = false;
		// Ends the game pause when gameplay logic exists, before unloading the map scene.
		if(Scene2GameLogic.instance) {
			Scene2GameLogic.instance.EndPause();
		}
		// Se cierra la escena del mapa
		Singleton<ManagerScenes>.instance.UnloadLastSceneAditive ();
    }

	private void CloseMap () {
		// Se cierra la escena del mapa
		Singleton<ManagerScenes>.instance.UnloadLastSceneAditive ();
	}

    /// <summary>
    /// Example: with an unrotated target, xRotation is (1,0) and yRotation is (0,1), so a world
    /// offset of (10,0,5) at zoom 2 becomes (20,10); height is ignored.
    /// </summary>
    public Vector2 TransformPosition(Vector3 position, bool absolute = false, bool isMap = false) {
        Vector3 dst = position - target.position;
        Vector2 newPosition = dst.x * xRotation;
		newPosition += dst.z * yRotation;
        newPosition *= zoomLevel;
        return newPosition;
    }
	
	private void UpdateZoom() {
		if(!GUIPnMapController.guiOpened) {
			// Example: a 50 px pinch on a 1000 px wide screen gives a velocity of 0.05·10 = 0.5,
			// adding about 0.008 per frame at 60 fps; unscaled time keeps zoom working while the
			// game is paused.
			zoomLevel += zoomDir*currentZoomVelocity*Time.unscaledDeltaTime;
			zoomLevel = Mathf.Clamp(zoomLevel,minZoom,maxZoom);
			UpdateBounds();
		}
	}
    
    public void SaveTargetPosition () {
		lastTargetPosition = target.position;
	}

	public Vector3 TransformRotation(Vector3 rotation) {
        // Gives an icon's z rotation as the target's yaw minus the object's yaw, so icons turn
        // with the map heading.
        return new Vector3(0, 0, target.eulerAngles.y - rotation.y);
    }
    
    public Vector2 MoveInside(Vector2 point) {
		// Keeps an icon's offset within radius on the round minimap while preserving its
		// direction.
		return Vector2.ClampMagnitude(point, radius);
    }

	/// <summary>
	/// Raycasts all UI under the screen point and converts the first hit's screen position into
	/// local coordinates of this map's rect; returns zero when nothing is hit.
	/// </summary>
	private Vector2 GetLocalPositionInMap (Vector2 screenCoordinates) {
		PointerEventData eventData = new PointerEventData(EventSystem.current);
		eventData.position = screenCoordinates;
        List<RaycastResult> raycastResults = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, raycastResults);
		Vector2 localPointInMap = Vector2.zero;
		if (raycastResults.Count > 0) {
			Vector2 mapCoord = raycastResults[0].screenPosition;
			RectTransformUtility.ScreenPointToLocalPointInRectangle (myRectTransform, mapCoord, canvasCamera, out localPointInMap);
		}
		return localPointInMap;
    }

    private void LateUpdate () {
        // Axes are rebuilt every frame from the target's heading; TransformPosition reads them.
        xRotation = new Vector2(target.right.x, -target.right.z);
        yRotation = new Vector2(-target.forward.x, target.forward.z);
		Vector3[] fourCornersMapArray = new Vector3[4];
		// GetWorldCorners fills bottom-left, top-left, top-right and bottom-right, in that order.
		mapTextureRectTransform.GetWorldCorners(fourCornersMapArray);
		Vector3[] fourCornersBoundsArray = new Vector3[4];
		if (bounds)
			bounds.GetWorldCorners (fourCornersBoundsArray);
		// left means the map texture's right edge lies left of the bounds' left edge; the other
		// three flags compare the opposite edges in the same way.
		left = fourCornersMapArray [3].x < fourCornersBoundsArray [1].x;
		right = fourCornersMapArray [0].x > fourCornersBoundsArray [2].x;
		bottom = fourCornersMapArray [2].y < fourCornersBoundsArray [0].y;
		top = fourCornersMapArray [3].y > fourCornersBoundsArray [1].y;

        if ((left && velocity3D.x < 0) || (right && velocity3D.x > 0)) {
            velocity3D.x = 0;
        }
        
        if ((top && velocity3D.z > 0) || (bottom && velocity3D.z < 0)) {
            velocity3D.z = 0;
		}

		// During a pinch-out, moves the target from its captured position toward the focus
		// destination by zoom progress: from zoomLevelSrc 1 toward maxZoom 3, a zoom of 2 puts it
		// halfway.
		if (zoomingIn) {
			float lerpValue = Mathf.InverseLerp (zoomLevelSrc, maxZoom, zoomLevel);
			target.position = Vector3.Lerp (targetSrcPosition, targetPositionOnMaxZoomLevel, lerpValue);
		}
	}

	private void UpdateBounds () {
		if (bounds)
			bounds.localScale = new Vector3 (zoomLevel, zoomLevel, 1f);
	}

	private void CheckBounds () {
		Vector3[] fourCornersMapArray = new Vector3[4];
		mapTextureRectTransform.GetWorldCorners (fourCornersMapArray);
		Vector3[] fourCornersBoundsArray = new Vector3[4];
		if (bounds)
			bounds.GetWorldCorners (fourCornersBoundsArray);
		left = fourCornersMapArray [3].x < fourCornersBoundsArray [1].x;
		right = fourCornersMapArray [0].x > fourCornersBoundsArray [2].x;
		bottom = fourCornersMapArray [2].y < fourCornersBoundsArray [0].y;
		top = fourCornersMapArray [3].y > fourCornersBoundsArray [1].y;
	}

	private void On_SwipeStart(Gesture gesture) {
		
	}

	private void On_Swipe(Gesture gesture) {
		if (lockMap)
			return;
		if(!isZooming && !GUIPnMapController.guiOpened) {
	        // Refreshes the edge flags against current positions before moving.
	        CheckBounds ();
			// Example: a 20 px drag on a 1000 px wide screen over a 2000-unit wide map gives
			// 20/1000·2000·0.7 = 28, moving the target by 14 at zoom 2; moves under 2 on both axes
			// are ignored.
			float xMove = gesture.deltaPosition.x / Screen.width * mapTexture.rect.width * 0.7f;
			float yMove = gesture.deltaPosition.y / Screen.height * mapTexture.rect.height * 0.95f;
			if (Mathf.Abs (xMove) < 2 && Mathf.Abs (yMove) < 2)
				return;
			offset.x = xMove / zoomLevel;
			offset.z = yMove / zoomLevel;
			// Movement toward an edge already passed is dropped on that axis only.
			if ((xMove < 0 && left) || (xMove > 0 && right)) {
			offset.x = 0;
			}
			if ((yMove < 0 && bottom) || (yMove > 0 && top)) {
			offset.z = 0;
			}
			target.position += offset;
			// Drags over 10 on either axis clear swipeBeforPointerUp and return; smaller ones set
			// it.
			if (Mathf.Abs(xMove) > 10 || Mathf.Abs(yMove) > 10) {
				swipeBeforPointerUp = false;
				return;
			}
	        swipeBeforPointerUp = true;
		}

        // Reached when the pan block was skipped or the move was small.
        if (gesture.swipe == EasyTouch.SwipeDirection.Other) {
            zoomDir = 0;
        }
	}

	private void On_SwipeEnd(Gesture gesture) {
		if (lockMap)
			return;
		swipeBeforPointerUp = false;
	}

	private void On_PinchIn(Gesture gesture) {
		if (lockMap)
			return;
		targetRepositionedOnZoom = false;
		zoomingIn = false;
		isZooming = true;
        zoomDir = -1;
		// Zoom speed scales with the pinch change as a fraction of screen width.
		float delta = gesture.deltaPinch / Screen.width;
		currentZoomVelocity = delta * zoomVelocity;
		UpdateZoom();
    }

	private void On_PinchOut(Gesture gesture) {
		if (lockMap)
			return;
		isZooming = true;
		zoomingIn = true;
        zoomDir = 1;
		float delta = gesture.deltaPinch / Screen.width;
		currentZoomVelocity = delta * zoomVelocity;
		// The first pinch-out event only captures the focus and source state; zoom changes start
		// from the next event.
		if(!targetRepositionedOnZoom) {
			Vector2 focusedPointLocalPosition = GetLocalPositionInMap (gesture.position);
			lastFocusedPointPosition = focusedPointLocalPosition;
			// Example: touching local (100,50) at zoom 1 with maxZoom 3 scales it to (300,150);
			// the (200,100) difference divided by 3 shifts the destination about 66.7 and 33.3
			// from the target, with its height set to 0.
			focusedPositionOnMaxZoomLevel = focusedPointLocalPosition * (maxZoom - zoomLevel + 1);
			Vector2 focusedPointDst = focusedPositionOnMaxZoomLevel - focusedPointLocalPosition;
			targetPositionOnMaxZoomLevel = new Vector3 (target.position.x - (focusedPointDst.x / maxZoom), 0, target.position.z - (focusedPointDst.y / maxZoom));

			zoomLevelSrc = zoomLevel;
			// Places focusedPoint at its offset from the touched spot, divided by zoom to convert
			// to map units.
			focusedPoint.position.x = (focusedPoint.transform.localPosition.x - focusedPointLocalPosition.x) / zoomLevel;
			focusedPoint.position.z = (focusedPoint.transform.localPosition.y - focusedPointLocalPosition.y) / zoomLevel;
			targetSrcPosition = target.position;
			targetRepositionedOnZoom = true;
		} else {
			UpdateZoom();
		}
    }

	private void On_PinchEnd(Gesture gesture) {
		if (lockMap)
			return;
		isZooming = false;
		zoomingIn = false;
        zoomDir = 0;
		// Clears focus and zoom state so the next pinch starts fresh.
		focusedPoint.position = Vector3.zero;
		targetRepositionedOnZoom = false;
	}

	private void On_TouchStart(Gesture gesture ) {
		if (lockMap)
			return;
		Debug.Log ("On touch start!");
		// Records Time.time, which stops while timeScale is 0, unlike the unscaled zoom timing.
		touchStartTime = Time.time;
	}
}
