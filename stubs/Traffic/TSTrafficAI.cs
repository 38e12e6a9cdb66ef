// Stand-in for iTS (Intelligent Traffic System) TSTrafficAI: with no lane network, drives straight ahead at a cruise speed, raising OnUpdateAI each fixed step.
using System;
using UnityEngine;


public partial class TSTrafficAI : MonoBehaviour
{
    public delegate void CarSpeed(out float speed);
    public event Action<bool> OnTurnLeft, OnTurnRight; // raised at junction turns; a straight road has none
    public event Action<float, float, float, float, bool, bool> OnUpdateAI; // steering, brake, throttle, speed, isUpSideDown, playerDetected
    public event CarSpeed UpdateCarSpeed;
    float cruiseSpeed = 12f; // m/s

    void FixedUpdate()
    {
        float speed = 0f;
        if (UpdateCarSpeed != null) UpdateCarSpeed(out speed);
        float throttle = speed < cruiseSpeed ? Mathf.Clamp((cruiseSpeed - speed) / 4f, 0.1f, 1f) : 0f;
        float brake = throttle > 0f ? 0f : Mathf.Clamp((speed - cruiseSpeed) / 4f, 0.05f, 1f);
        if (OnUpdateAI != null) OnUpdateAI(0f, brake, throttle, speed, transform.up.y < 0f, false);
    }
}
