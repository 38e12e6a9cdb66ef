/*
 * Provides a free-look camera. Initialize and InitializeAndMove deactivate the main camera and
 * activate a separate RotateAround camera placed at a given transform, with the main camera's
 * field of view and a target to look at. Update keeps turning that camera towards the target every
 * frame. FinalizeCamera reverses the switch: it calls a CameraTransition on the main camera when
 * one exists, and otherwise simply reactivates the main camera. Initialize and FinalizeCamera
 * raise static events so listeners can react to free view starting and ending.
 */
using UnityEngine;
using System.Collections;

public class GUIPnFreeView : MonoBehaviour
{
    public delegate void FreeViewActiveEvent();
    public static event FreeViewActiveEvent OnFreeViewActive;

    public delegate void FreeViewDisableEvent();
    public static event FreeViewDisableEvent OnFreeViewDisable;

    public RotateAround freeViewCamera;
    public UIWidget wdFreeViewElements;
    public float speedSmooth = 0.5f;

    private Camera mainCamera;
    private UIWidget wdBackbutton;
    public Transform targetToLook;
    public Transform toTransform;

    public float animationTime = 0.1f;
    public Transform cameraOriginTransform;
    public AnimationCurve curve;


    void Awake()
    {
        // Camera.main only finds an active camera tagged MainCamera. Initialize deactivates it, so
        // the reference is cached here in Awake.
        this.mainCamera = Camera.main;
    }

    void OnEnable()
    {
        Singleton<ManagerAds>.instance.HideAdBanner();
    }

    public void ActiveFreeView()
    {
        this.wdFreeViewElements.gameObject.SetActive(true);
    }

    public void FinalizeCamera()
    {
        // With a CameraTransition present, that component gets the free camera and
        // cameraOriginTransform to move back. Otherwise the main camera is just reactivated.
        if (this.mainCamera.GetComponent<CameraTransition>())
        {
            this.mainCamera.GetComponent<CameraTransition>().MoveBackFreeView(this.freeViewCamera, this.cameraOriginTransform);
        }
        else { this.mainCamera.gameObject.SetActive(true); }

        // The null check skips the call when the static event has no subscribers.
        if (OnFreeViewDisable != null)
        {
            OnFreeViewDisable();
        }

        this.freeViewCamera.gameObject.SetActive(false);
    }

    public void Initialize(Transform cameraTargetToLook, Transform newTransform)
    {
        if (OnFreeViewActive != null)
        {
            OnFreeViewActive();
        }

        // Here toTransform and cameraOriginTransform both become newTransform. InitializeAndMove
        // instead gives toTransform a separate point.
        this.targetToLook = cameraTargetToLook;
        this.toTransform = newTransform;
        this.cameraOriginTransform = newTransform; //La camara de origen va a ser donde se inicia.
        this.mainCamera.gameObject.SetActive(false);
        this.freeViewCamera.gameObject.SetActive(true);

        this.freeViewCamera.transform.position = newTransform.position;
        this.freeViewCamera.transform.rotation = newTransform.rotation;
        // Copying the main camera's field of view keeps the framing the same across the switch.
        this.freeViewCamera.camera.fieldOfView = this.mainCamera.fieldOfView;
        this.freeViewCamera.resetPosition = newTransform.position;
        this.freeViewCamera.target = targetToLook;
        // Stops any coroutine already started on this component.
        this.StopAllCoroutines();
    }

    IEnumerator StopTime()
    {
        // WaitForSecondsRealtime isn't affected by timeScale. After two seconds it sets timeScale
        // to 0, which pauses scaled time.
        yield return new WaitForSecondsRealtime(2f);
        Time.timeScale = 0f;
    }

    /// <summary>
    /// Same setup as Initialize, but it doesn't raise OnFreeViewActive, and toTransform becomes
    /// positionToMove, giving RunAnimationIE a separate destination.
    /// </summary>
    public void InitializeAndMove(Transform cameraTargetToLook, Transform newTransform, Transform positionToMove)
    {
        this.targetToLook = cameraTargetToLook;
        this.toTransform = positionToMove;
        this.cameraOriginTransform = newTransform; //La camara de origen va a ser donde se inicia.
        this.mainCamera.gameObject.SetActive(false);
        this.freeViewCamera.gameObject.SetActive(true);

        this.freeViewCamera.transform.position = newTransform.position;
        this.freeViewCamera.transform.rotation = newTransform.rotation;
        this.freeViewCamera.camera.fieldOfView = this.mainCamera.fieldOfView;
        this.freeViewCamera.resetPosition = newTransform.position;
        this.freeViewCamera.target = cameraTargetToLook;
        this.StopAllCoroutines();
    }


    IEnumerator RunAnimationIE()
    {
        float timeAcum = 0;
        float t = 0;

        //Transition animation
        Vector3 positionFrom = this.freeViewCamera.transform.position;
        
        // t is elapsed time over animationTime, so 0.05 s into a 0.1 s run gives 0.5, and the
        // curve maps that value before the lerp. Time.deltaTime is scaled, so the loop doesn't
        // advance while timeScale is 0.
        while (timeAcum <= animationTime)
        {
            //Flow time
            timeAcum += Time.deltaTime;

            //Calculate T
            t = timeAcum / animationTime;

            //Transform the camera with curve
            this.freeViewCamera.transform.position = Vector3.Lerp(positionFrom, this.toTransform.position, curve.Evaluate(t));
            // Lerps from the current field of view each frame rather than from a fixed start, so
            // it approaches 60 faster than the curve value alone suggests.
            mainCamera.fieldOfView = Mathf.Lerp(mainCamera.fieldOfView, 60, curve.Evaluate(t));

            //yield return null, for render next frame.
            yield return null;
        }        
    }
    void Update()
    {
        // Runs every frame, and SmoothLook does nothing while targetToLook is null.
        SmoothLook(this.targetToLook, this.freeViewCamera.transform, 4f);
    }

    void SmoothLook(Transform target, Transform newTransform, float speed)
    {
        if (target != null)
        {
            if (newTransform != null)
            {
                Quaternion lookRotation = Quaternion.LookRotation(target.position - newTransform.position);
                // Unscaled delta time keeps the camera turning while timeScale is 0. At 60 fps
                // with speed 4, each frame closes about 6.7% of the remaining angle.
                newTransform.rotation = Quaternion.Slerp(newTransform.rotation, lookRotation, Time.unscaledDeltaTime * speed);
            }
        }   
    }
}
