// Stand-in for Randomation Vehicle Physics' StuntManager (game-modified), Stunt and TimeMaster: stunt definitions and the fixed-step time factor.
using UnityEngine;

public static partial class StuntManager
{
    public static float driftConnectDelayStatic = 20f; // in hundredths of a second (see TimeMaster)
    public static Stunt[] rollStuntsStatic = { new Stunt("Barrel Roll Right", Vector3.forward), new Stunt("Barrel Roll Left", -Vector3.forward) };
}

[System.Serializable]
public partial class Stunt
{
    public string name;
    public Vector3 rotationAxis; // local axis
    public float precision = 0.8f, angleThreshold = 360f, progress; // progress in radians, threshold in degrees

    internal Stunt(string name, Vector3 axis) { this.name = name; rotationAxis = axis; }
    public Stunt(Stunt s) { name = s.name; rotationAxis = s.rotationAxis; precision = s.precision; angleThreshold = s.angleThreshold; }
}

public static partial class TimeMaster
{
    // hundredths of a second per fixed step
    public static float inverseFixedTimeFactor { get { return Time.fixedDeltaTime * 100f; } }
}
