/*
 * Links one on-screen drive button to the scene's vehicle input. Each button is given a
 * CarFeature. OnPress routes press and release to gas, brake, handbrake or left/right steering,
 * and OnClick handles only NEXT_CAMERA. Pedals send 1 or 0, steer buttons send -1, 0 or 1, and the
 * steering wheel sends a value clamped to [-1, 1]. Press tweens run forward and release tweens run
 * in reverse. Start must cache the input controller before any other input method is called.
 */
using UnityEngine;

public class GUIDriveButtons : MonoBehaviour
{
    public CarFeature carFeature;
    DriveInput currentCarInputController;

    [Header("Controles de direccion")]
    public UILabel controllerRing;
    public UISprite controllerShadow;

    [Header("Pedales")]
    public UISprite treadleShadow;

    public enum CarFeature
    {
        GAS,
        BRAKES,
        DIR_LEFT,
        DIR_RIGHT,
        HANDBRAKE,
        NEXT_CAMERA,
        RESET_CAR,
        ABS,
        TC,
        ESP,
        PAUSE,
        REPAIR,
        DIR_WHEEL
    }

    void Start()
    {
        currentCarInputController = Scene2GameLogic.instance.vehicleAxesInput;
    }

    /// <summary>
    /// Press events for features not listed here, such as ABS or PAUSE, do nothing.
    /// </summary>
    void OnPress(bool isPressed)
    {
        switch (carFeature)
        {
            case CarFeature.GAS:
                Gas(isPressed);
                TreadleButtonPressed(isPressed);
                break;
            case CarFeature.BRAKES:
                Brake(isPressed);
                TreadleButtonPressed(isPressed);
                break;
            case CarFeature.HANDBRAKE:
                Handbrake(isPressed);
                break;
            case CarFeature.DIR_LEFT:
                DirLeft(isPressed);
                ControlButtonPressed(isPressed);
                break;
            case CarFeature.DIR_RIGHT:
                DirRight(isPressed);
                ControlButtonPressed(isPressed);
                break;
        }
    }

    void OnClick()
    {
        switch (carFeature)
        {
            case CarFeature.NEXT_CAMERA:
                NextCamera();
                break;
        }
    }

    // ----- PARA ACTUALIZACIÓN VISUAL AL PULSAR BOTÓN -----
    public void ControlButtonPressed(bool isPressed)
    {
        if (isPressed)
        {
            if (controllerRing != null)
            {
                controllerRing.GetComponent<TweenColor>().PlayForward();
            }
            if (controllerShadow != null)
            {
                controllerShadow.GetComponent<TweenColor>().PlayForward();
            }
            if (GetComponent<TweenScale>() != null)
            {
                GetComponent<TweenScale>().PlayForward();
            }
        }
        else
        {
            if (controllerRing != null)
            {
                controllerRing.GetComponent<TweenColor>().PlayReverse();
            }
            if (controllerShadow != null)
            {
                controllerShadow.GetComponent<TweenColor>().PlayReverse();
            }
            if (GetComponent<TweenScale>() != null)
            {
                GetComponent<TweenScale>().PlayReverse();
            }
        }
    }
    void TreadleButtonPressed(bool isPressed)
    {
        if (isPressed)
        {

            if (treadleShadow != null)
            {
                treadleShadow.GetComponent<TweenColor>().PlayForward();
            }
            if (GetComponent<TweenScale>() != null)
            {
                GetComponent<TweenScale>().PlayForward();
            }
        }
        else
        {
            if (treadleShadow != null)
            {
                treadleShadow.GetComponent<TweenColor>().PlayReverse();
            }
            if (GetComponent<TweenScale>() != null)
            {
                GetComponent<TweenScale>().PlayReverse();
            }
        }
    }

    /// <summary>
    /// Acts only on a button set to DIR_WHEEL. Input is clamped, so for example 1.4 becomes 1.
    /// </summary>
    public void OnSteeringWheelChangeRotation(float steer)
    {
        if (carFeature == CarFeature.DIR_WHEEL)
        {
            float newSteer = Mathf.Clamp(steer, -1, 1);
            DirChange(newSteer);
        }
    }





    /// <summary>
    /// Clears touch input first, then disables the controller; UnblockInputs only turns it back on.
    /// </summary>
    public void BlockInputs()
    {
        currentCarInputController.ResetAllTouchInput();
        currentCarInputController.inputsEnabled = false;
    }

    public void UnblockInputs()
    {
        currentCarInputController.inputsEnabled = true;
    }

    public void Gas(bool isPressed)
    {
        if (isPressed)
        {
            currentCarInputController.Gas(1);
        }
        else
        {
            currentCarInputController.Gas(0);
        }
    }
    // VALUES:  0 - 1
    public void Brake(bool isPressed)
    {
        if (isPressed)
        {
            currentCarInputController.Brake(1);
        }
        else
        {
            currentCarInputController.Brake(0);
        }
    }
    // VALUES:  0 - 1
    public void Handbrake(bool isPressed)
    {
        if (isPressed)
        {
            currentCarInputController.Handbrake(1);
        }
        else
        {
            currentCarInputController.Handbrake(0);
        }
    }
    // VALUES:  -1 - 0 - 1
    public void DirChange(float steer)
    {
        float newSteer = Mathf.Clamp(steer, -1, 1);
        currentCarInputController.SetDir(newSteer);
    }

    // VALUES:  -1 - 0 - 1
    public void DirLeft(bool isPressed)
    {
        if (isPressed)
        {
            // Releasing either direction button sets steering to 0, whichever other button is
            // still held.
            currentCarInputController.SetDir(-1); // Turn Left
        }
        else
        {
            currentCarInputController.SetDir(0); // Center Wheel
        }
    }
    // VALUES:  -1 - 0 - 1
    public void DirRight(bool isPressed)
    {
        if (isPressed)
        {
            currentCarInputController.SetDir(1); // Turn Right
        }
        else
        {
            currentCarInputController.SetDir(0); // Center Wheel
        }
    }

    public void NextCamera()
    {
    }
}
