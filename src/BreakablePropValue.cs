/// <summary>
/// Serializable pairing of a float value, 1 by default, with a mission breakable type.
/// </summary>
[System.Serializable]
public class BreakablePropValue
{
	public BreakablePropValue(float v = 1)
	{
		value = v;
	}

	public float value;
	public MissionBreakableType breakablePropType;
}
