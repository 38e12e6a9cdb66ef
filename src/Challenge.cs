using UnityEngine;

/// <summary>
/// Base de los retos de su escena aditiva: coloca y bloquea el coche, lleva el cronómetro y devuelve al modo libre al salir.
/// </summary>
public abstract class Challenge : MonoBehaviour
{
    // Escenas aditivas que espera ClearLoadingMultipleScene antes de quitar la carga
    public int EsceneToLoad;

    [Header("Puntos del coche")]
    public Transform startPoint;
    public Transform exitPoint;

    protected CountDownTimer chronometer;
    protected ChallengeInfo currentChallengeInfo;

    // Avisa de que la escena del reto está cargada para que se inicialice con su información
    protected void OnEnableChallengue(Challenge challenge)
    {
        Singleton<ManagerScenes>.instance.LaunchOnFinishedLoadingChallenge(challenge);
    }

    public virtual void InitializeChallenge(ChallengeInfo ch_info)
    {
        currentChallengeInfo = ch_info;
        Singleton<BackButton>.instance.enabled = true;
    }

    public virtual void RetryChallenge(bool isFinished)
    {
        if (chronometer != null)
        {
            chronometer.StopCountDown();
        }
        Scene2GameLogic.instance.EndPause();
        RepositionAndLockCar();
    }

    // Coche al punto de salida del reto, parado
    public virtual void RepositionAndLockCar()
    {
        PlaceCar(startPoint);
    }

    public virtual void RepositionCarOnExitPoint()
    {
        PlaceCar(exitPoint);
    }

    public virtual void PrepareCarForChallenge()
    {
    }

    // El reto ha acabado: cuenta para las misiones de completar retos
    protected void OnCompleteChallenge(bool isComplete)
    {
        if (isComplete)
        {
            Singleton<MissionsManager>.instance.missionRecorder.RecordProgress(MissionType.COMPLETE_CHALLENGE_COUNT, 1);
        }
    }

    public virtual void ExitChallenge(bool mustSendQuitAnalitics)
    {
        LeaveChallenge();
        Scene2GameLogic.instance.EndPause();
        GUIControllerGame.instance.ShowHUD();
    }

    public virtual void ExitChallengeToGarage()
    {
        LeaveChallenge();
        Singleton<ManagerScenes>.instance.GoToGarage(Singleton<ManagerCarLoader>.instance.selectedCarInfo);
    }

    private void LeaveChallenge()
    {
        if (chronometer != null)
        {
            chronometer.StopCountDown();
        }
        Destroy(GUI_ChallengeController.instance.gameObject);
        Singleton<ManagerChallenge>.instance.enterAChallenge = false;
        ChallengeEntryPointController.instance.ExitChallenge();
    }

    private void PlaceCar(Transform point)
    {
        Transform car = Singleton<ManagerCarLoader>.instance.selectedCarTransform;
        car.position = point.position;
        car.rotation = point.rotation;
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.carRigidbody.velocity = Vector3.zero;
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.carRigidbody.angularVelocity = Vector3.zero;
    }
}
