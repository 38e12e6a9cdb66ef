/*
 * Each radar target polls its squared distance to the selected car every TIME_TO_CHECK_DISTANCE
 * seconds while the radar is active in the hierarchy. Within the threshold it reports itself to
 * the RadarController as a candidate; otherwise it sets outOfRange, which the controller's loop
 * watches on its tracked element.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using HedgehogTeam.EasyTouch;

public class RadarElement : MonoBehaviour
{
    public bool found = false;
    public float sqrLenToPlayerCar { get; set; }
    public bool outOfRange { get; set; }

    // Umbral de distancia necesario para empezar a comprobar la distancia
    public float threasholdDistance = 200;
    private float timeToCheckDistance = .1f;

    void OnEnable()
    {
        StartCoroutine(CheckDistanceIE());
    }

    private IEnumerator CheckDistanceIE()
    {
        // Waits one frame before the first check.
        yield return null;
        while (Application.isPlaying)
        {
            // Skips sampling while no car is selected or the radar is inactive; outOfRange keeps
            // its last value then.
            if (Singleton<ManagerCarLoader>.instance.selectedCarTransform != null && RadarController.instace.gameObject.activeInHierarchy)
            {
				if (Singleton<ManagerCarLoader>.instance.selectedCarTransform) {
					var offset = transform.position - Singleton<ManagerCarLoader>.instance.selectedCarTransform.position;
					sqrLenToPlayerCar = offset.sqrMagnitude;

					// Compares squared values: a threshold of 200 accepts squared lengths up to
					// 40000, i.e. 200 units.
					if (sqrLenToPlayerCar <= threasholdDistance*threasholdDistance)
					{
						RadarController.instace.SetNearestElement(this);
						outOfRange = false;
					}
					else
					{
						outOfRange = true;
                    }
                }
            }

            yield return new WaitForSeconds(RadarController.TIME_TO_CHECK_DISTANCE);
        }
    }
}
