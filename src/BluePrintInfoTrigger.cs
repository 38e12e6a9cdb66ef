using UnityEngine;

/// <summary>
/// Caja con un plano: al pasar el coche, si el plano está activo, se recoge.
/// </summary>
public class BluePrintInfoTrigger : MonoBehaviour
{
    public BluePrintInfo bluePrintInfo;

    void OnEnable()
    {
        ManagerBluePrint.OnBluePrintReload += OnBluePrintReload;
    }

    void OnDisable()
    {
        ManagerBluePrint.OnBluePrintReload -= OnBluePrintReload;
    }

    void Start()
    {
        OnBluePrintReload();
    }

    void OnBluePrintReload()
    {
        Singleton<ManagerBluePrint>.instance.Load(bluePrintInfo);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.attachedRigidbody == null || !bluePrintInfo.isActive)
            return;

        Singleton<ManagerBluePrint>.instance.PickBluePrint(bluePrintInfo);
    }
}
