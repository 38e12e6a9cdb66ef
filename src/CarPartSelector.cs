/*
 * Lets a clickable 3D car part in the workshop report clicks to the workshop GUI controller, and
 * takes the camera position for that part from the car dummy's workshop camera setup. Enable and
 * Disable switch the click gate and the button cover widget together, so the two stay in step.
 */
using UnityEngine;

public class CarPartSelector : MonoBehaviour {
	public CarPart carPart;
	public GUIControllerWorkshop guiControllerWorkshop;
	public Transform cameraPosition;
	public Camera NGUICamera;
	public UIWidget wdButtonCover;

	private bool isEnable;

	#region MONOBEHAVIOUR
	void Start () {
		isEnable = true;
	}
	#endregion

	/// <summary>
	/// A click counts only when the NGUI camera exists and is active, the selector is enabled, and
	/// no NGUI widget is under the pointer.
	/// </summary>
	void OnMouseDown() {
		if (NGUICamera != null && isEnable && !RayCastUtil.isNGUIObjectDetected(NGUICamera) 
			&& NGUICamera.isActiveAndEnabled) {
			guiControllerWorkshop.CarPartClicked(this);
			Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.neutralClic);
		}
	}

	public void Initialize(CarDummyInfo dummyInfo) {
		if (dummyInfo.carDummyCameraWorkshop != null) {
			// Any other part type, or a missing anchor for this part, leaves the cameraPosition
			// set in the inspector unchanged.
			switch (carPart) {
			case CarPart.Body:
				if (dummyInfo.carDummyCameraWorkshop.BodyCameraPosition) {
					cameraPosition = dummyInfo.carDummyCameraWorkshop.BodyCameraPosition.transform;
				}
				break;
			case CarPart.WindScreen:
				if (dummyInfo.carDummyCameraWorkshop.WindScreenCameraPosition) {
					cameraPosition = dummyInfo.carDummyCameraWorkshop.WindScreenCameraPosition.transform;
				}
				break;
			case CarPart.WheelCover:
				if (dummyInfo.carDummyCameraWorkshop.WheelCoverCameraPosition) {
					cameraPosition = dummyInfo.carDummyCameraWorkshop.WheelCoverCameraPosition.transform;
				}
				break;
			}
		}
	}

	public void Enable() {
		wdButtonCover.gameObject.SetActive(true);
		isEnable = true;
	}

	public void Disable() {
		wdButtonCover.gameObject.SetActive(false);
		isEnable = false;
	}
}
