using UnityEngine;

/// <summary>
/// En la escena de juego, entra en el reto elegido en el mapa: carga su escena aditiva, lo inicializa y lo quita al salir.
/// </summary>
public class ChallengeEntryPointController : MonoBehaviour
{
    private static ChallengeEntryPointController _instance;
    public static ChallengeEntryPointController instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<ChallengeEntryPointController>();
            return _instance;
        }
    }

    // Reto en juego (null en modo libre)
    public ChallengeInfo challengeInfo;
    public Challenge challenge;

    void OnEnable()
    {
        ManagerScenes.OnFinishedLoadingChallenge += OnFinishedLoadingChallenge;
    }

    void OnDisable()
    {
        ManagerScenes.OnFinishedLoadingChallenge -= OnFinishedLoadingChallenge;
    }

    void Start()
    {
        if (Singleton<ManagerScenes>.instance.goToChallenge && Singleton<ManagerScenes>.instance.challengeInfo != null)
        {
            challengeInfo = Singleton<ManagerScenes>.instance.challengeInfo;
            Singleton<ManagerScenes>.instance.LoadAditiveScene(new AditiveScene(challengeInfo.challengeScene, AdvScene.CHALLENGE), false);
        }
    }

    void OnFinishedLoadingChallenge(Challenge challenge)
    {
        this.challenge = challenge;
        challenge.InitializeChallenge(challengeInfo);
    }

    // Vuelta al modo libre: se descarga la escena del reto
    public void ExitChallenge()
    {
        Singleton<ManagerScenes>.instance.UnloadSceneAditive(challengeInfo.challengeScene);
        Singleton<ManagerScenes>.instance.ClearShortcuts();
        challengeInfo = null;
        challenge = null;
    }
}
