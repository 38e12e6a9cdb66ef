/*
 * Trigger at a gas station that repairs the entering vehicle and logs the repair. When a listener
 * is registered on the static OnGasStationCollected, it also reports the id, hides the repair icon
 * and disables its logic collider for 5 seconds. In that case it plays repair particles attached
 * to the selected car and tinted with its body colour.
 */
using UnityEngine;

public class GasStationTrigger : MonoBehaviour
{
    // Id usado para saber gasStation
    public string id;

    // Activo usado para las reparaciones
    public GameObject repairIcon;

    //Activo usado para los trigger logicos
    public Collider logicCollider;

    //partículas de reparación
    public ParticleSystem[] particles;   

    #region Event Manager
    public static GasTationCollected OnGasStationCollected;
    #endregion

    void OnTriggerEnter(Collider other)
    {
        // All of the collection feedback, including the cooldown, is skipped when nobody listens,
        // but the repair below still runs.
        if (OnGasStationCollected != null)
        {
            OnGasStationCollected(id);
            repairIcon.SetActive(false);
            logicCollider.enabled = false;
            Invoke("ActiveRepairs", 5);

            Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.paintClic);

            foreach (var particle in particles)
            {
                var main = particle.main;
                // Moving and parenting each particle system to the selected car makes it follow
                // the car.
                particle.transform.position = Singleton<ManagerCarLoader>.instance.selectedCarTransform.position;
                particle.transform.parent = Singleton<ManagerCarLoader>.instance.selectedCarTransform;
                main.startColor = new ParticleSystem.MinMaxGradient(Singleton<ManagerCarLoader>.instance.selectedCarInfo.carVisualsConfiguration.colorConfiguration.colorInfo.bodyColor.material.materialHigh.color, Singleton<GUIUtils>.instance.BlancoAlfa);
                particle.Play();
            }
            

        }

        // GetComponentInParent lets a collider on any child of the vehicle trigger the repair.
        VehicleDamage vDamage = other.gameObject.GetComponentInParent<VehicleDamage>();       

        if (vDamage != null)
        {          
            vDamage.Repair_opt();
            Singleton<ManagerAnalitycs>.instance.CarRepaired(id);
        }
    }

    void ActiveRepairs()
    {
        repairIcon.SetActive(true);
        logicCollider.enabled = true;
    }

    void OnDestroy()
    {
        // Drops the pending ActiveRepairs call scheduled in OnTriggerEnter.
        CancelInvoke("ActiveRepairs");
    }
}
