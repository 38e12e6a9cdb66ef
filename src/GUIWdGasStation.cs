/*
 * Gas station button: marks the gas station as used for free, then fast travels through the map
 * controller.
 */
using UnityEngine;

public class GUIWdGasStation : MonoBehaviour
{
	public GUIPnMapController mapController;

	public void FreeFastTravel()
	{
		GasStationChronoController.instance.UseGasStation( true );
		mapController.FastTravel();
	}
}
