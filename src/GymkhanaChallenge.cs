/*
 * Runs one gymkhana challenge from setup to result. InitializeChallenge takes the challenge info,
 * copies its point target and time limit into the configuration, creates the challenge GUI, and
 * connects the GUI, the stunt reader and the countdown timer before parking the car.
 * StartChallenge then starts stunt scoring and the countdown, frees the car and sends a start
 * event to analytics. When the countdown ends, the handler scores the run, stores it and shows the
 * result panel. The retry and exit paths stop stunt scoring and may send a RETRY or QUIT event
 * before handing over to the base Challenge.
 */
using UnityEngine;



public class GymkhanaChallenge : Challenge {

    public StuntReaderGymkhana stuntMaster;


    public GameObject gymkanaChallengeGUI;
    public GUI_ChallengeController guiChallengeController;

    [Header("Challenge Configuration")]
    public GymkanaChallengeConfiguration challengeConfiguration;
    public float finalPoints;

    public GymkhanaChallengeInfo challengeInfo;

    void Awake()
    {
	    
	}
	


   

	private void Start () {


        // Puts the game logic into challenge mode as soon as the component starts; both exit paths
        // return it to free mode.
        Scene2GameLogic.instance.ChallengeModeEnter();
       
	}

  
    public override void InitializeChallenge(ChallengeInfo ch_info)
    {
        

        // The cast throws if the base info is not gymkhana info, and every later step reads
        // challengeInfo, so this must come first.
        challengeInfo = (GymkhanaChallengeInfo)ch_info;

        // These two values are copied before the stunt reader and the timer are initialized,
        // because both read them from challengeConfiguration.
        challengeConfiguration.minimunPoints = challengeInfo.configurationInfo.minimunPoints;
        challengeConfiguration.timeForTheChallenge = challengeInfo.configurationInfo.timeLimit;
        // Instanciar GUI
        GameObject instantiatedGym = GameObject.Instantiate(gymkanaChallengeGUI);
        // Needs at least one UIRoot in the scene. Assigning transform.parent keeps the world
        // transform, so the local scale and position are reset after reparenting.
        instantiatedGym.transform.parent = UIRoot.list[0].transform; // Posicion relativa padre
        instantiatedGym.transform.localScale = Vector3.one; // Escala
        instantiatedGym.transform.localPosition = Vector3.zero; // Posicion respecto del padre
        guiChallengeController = instantiatedGym.GetComponent<GUI_ChallengeController>();

        // If the prefab has no GUI_ChallengeController, the GUI is left unconfigured and is not
        // linked to this challenge.
        if (guiChallengeController != null)
        {
            guiChallengeController.InitializeGui(challengeInfo);

            // Dar la referencia del manager de reto (Este manager) al GUI
            guiChallengeController.SetChallengeGymkana(this);
        }

        // The timer is looked up among the children each time the challenge is initialized. If
        // none is found, the timer steps below and in StartChallenge are skipped.
        chronometer = transform.GetComponentInChildren<CountDownTimer>(); // Referencia a cronometro

        // Inicializar el manejador de Stunt
        if (stuntMaster != null)
        {
            stuntMaster.Initialize(challengeConfiguration, guiChallengeController, this);
        }

        // The base setup receives the cast info only after the GUI and the stunt reader have been
        // prepared.
        base.InitializeChallenge(challengeInfo);


        
      
        if (chronometer != null)
        {
            chronometer.Initialize(challengeConfiguration.timeForTheChallenge, guiChallengeController);
        }


        // Ends setup with the handbrake on, input off and points cleared, so the car waits until
        // StartChallenge.
        RepositionAndLockCar();
        

    }

    public override void RetryChallenge(bool isFinished)
    {
        // Only an unfinished run sends a RETRY end event. It reports the stored completed flag and
        // the stored best totalPoints, not the current run.
        if(!isFinished)
            Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID,
                                                                challengeInfo.challengeType,
                                                                challengeInfo.challengeID,
                                                                Analitycs_CHALLENGE_EXIT_STATUS.RETRY,
                                                                challengeInfo.completed,
                                                                challengeInfo.scoreInfo.totalPoints,
                                                                challengeInfo.configurationInfo.minimunPoints);

        base.RetryChallenge(isFinished);

        // Stunt scoring is stopped after the base retry logic has run.
        stuntMaster.StopChallenge();
    }

    // Posicionar y bloquear coche
    public override void RepositionAndLockCar()
    {
        //bloqueamos el freno de mano
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.vehicleParentReference.ebrakeInput = 1f;

        //bloqueamos el input
        Singleton<ManagerCarLoader>.instance.selectedCarTransform.GetComponent<MobileInput>().enabled = false;
        // Clears points with a multiplier of 0 while the car is locked. PrepareCarForChallenge
        // clears them again with GymkanaChallengeConfiguration.multiplier (1).
        stuntMaster.ResetAllPoints(0);
        base.RepositionAndLockCar();

    }

    // Posicionar coche a un punto de salida
    public override void RepositionCarOnExitPoint()
    {
        base.RepositionCarOnExitPoint();


        
    }

    /// <summary>
    /// Reverses RepositionAndLockCar: releases the handbrake through SetEbrake(0) and turns
    /// MobileInput back on.
    /// </summary>
    public override void PrepareCarForChallenge()
    {
        //desbloqueamos el freno de mano
        Singleton<ManagerCarLoader>.instance.selectedCarStatus.vehicleParentReference.SetEbrake(0f);

        //desbloqueamos el input
        Singleton<ManagerCarLoader>.instance.selectedCarTransform.GetComponent<MobileInput>().enabled = true;

        // Resets the score so a new run starts at the base multiplier of 1.
        stuntMaster.ResetAllPoints(GymkanaChallengeConfiguration.multiplier);

        base.PrepareCarForChallenge();


    }
    #region Añadir al challenge Manager / Challenge
    //Metodos a añadir en template de challenge


    // Iniciar reto
    public void StartChallenge()
    {
        // Iniciar los aspectos propios del reto que no tienen que ver con GUI.
        if (stuntMaster != null)
        {
            stuntMaster.StartChallenge();
        }

        
        if (chronometer != null)
        {
            // Restarts the countdown with the same timeForTheChallenge that was given to
            // Initialize.
            chronometer.StartCountDown(challengeConfiguration.timeForTheChallenge);
        }

        // The car is unlocked only after stunt scoring and the countdown have started.
        PrepareCarForChallenge();

        // Sends the start event with the required car and all three thimblerig prizes, each
        // prize's currency converted through typeByCurrency.
        Singleton<ManagerAnalitycs>.instance.ChallengeStart(
                    Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID,                                                        //carID
                    challengeInfo.challengeType,                                                                                    //challengeType
                    challengeInfo.challengeID,                                                                                      //challengeID
                    Singleton<ManagerChallengeChronometer>.instance.GetCarRequirement(challengeInfo.playerPrefsKey),                //requiredCarID

                    ManagerAnalitycs.typeByCurrency(challengeInfo.slotsThimblerig.prize1.currencyType),                             //rewardType1
                    challengeInfo.slotsThimblerig.prize1.id,                                                                    //rewardID1
                    challengeInfo.slotsThimblerig.prize1.amount,                                                                    //rewardAmount1

                    ManagerAnalitycs.typeByCurrency(challengeInfo.slotsThimblerig.prize2.currencyType),                             //rewardType2
                    challengeInfo.slotsThimblerig.prize2.id,                                                                    //rewardID2
                    challengeInfo.slotsThimblerig.prize2.amount,                                                                    //rewardAmount2

                    ManagerAnalitycs.typeByCurrency(challengeInfo.slotsThimblerig.prize3.currencyType),                             //rewardType3
                    challengeInfo.slotsThimblerig.prize3.id,                                                                    //rewardID3
                    challengeInfo.slotsThimblerig.prize3.amount                                                                     //rewardAmount3
            );

    }

    #endregion

    #region Cronometro / Eventos Suscritos

    // Suscribirse a eventos
    void OnEnable()
    {
        // The event is subscribed through the CountDownTimer type, and the handler does not check
        // which timer fired. OnDisable removes the subscription, so an inactive challenge does not
        // score.
        CountDownTimer.OnCronometerCountDownEnd += OnCronometerCountDownEnd;
        // Passes this challenge to the base class's enable hook.
        base.OnEnableChallengue(this);
    }

    // Desuscribirse de eventos
    void OnDisable()
    {
        CountDownTimer.OnCronometerCountDownEnd -= OnCronometerCountDownEnd;
    }

    // - El cronometro termino su cuenta
    void OnCronometerCountDownEnd(CountDownTimer timer)
    {
        // Example: with minimunPoints 5000, a run of 6200 completes the challenge. If the stored
        // score was already marked completed, ReduceRewardForChallenge is set to true; on a first
        // completion it is set to false. A run of 4000 changes neither the flag nor the completed
        // count.
        ScoreGymkhanaChallengeInfo newScore = stuntMaster.GetPoints();
        bool isComplete = false;
        
        // The stored completed flag has to be read before UpdateScore, because UpdateScore sets it
        // on completion.
        if (challengeInfo.CheckComplete(newScore))
        {
            isComplete = true;

            // se reduce el premio en caso que el reto ya estuviera completado
            if (!challengeInfo.scoreInfo.completed)
            {
                Singleton<ManagerPlayerProgress>.instance.ReduceRewardForChallenge = false;
            }
            else
            {
                Singleton<ManagerPlayerProgress>.instance.ReduceRewardForChallenge = true;
            }
        }
        else
        {
            isComplete = false;
        }

        // Replaces the stored best only when totalPoints is higher. Any completing run still marks
        // the challenge completed, increments completedCount and saves.
        challengeInfo.UpdateScore(newScore);

        OnCompleteChallenge(isComplete);
        // The panel shows this run's score, which may be lower than the stored best.
        guiChallengeController.guiChallengeGymkana.ShowResultPanel(newScore, isComplete);
    }

    #endregion

    #region Salir al menu de retos / segunda escena

    /// <summary>
    /// Moves the car to the exit point and returns to free mode. The QUIT event is sent only when
    /// the caller asks for it.
    /// </summary>
    public override void ExitChallenge(bool mustSendQuitAnalitics)
    {
        stuntMaster.StopChallenge();
        RepositionCarOnExitPoint();

        Scene2GameLogic.instance.FreeModeEnter();
        if (mustSendQuitAnalitics)
            Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID,
                                                                challengeInfo.challengeType,
                                                                challengeInfo.challengeID,
                                                                Analitycs_CHALLENGE_EXIT_STATUS.QUIT,
                                                                challengeInfo.completed,
                                                                challengeInfo.scoreInfo.totalPoints,
                                                                challengeInfo.configurationInfo.minimunPoints);
        base.ExitChallenge(mustSendQuitAnalitics);

    }

    /// <summary>
    /// Unlike ExitChallenge, this does not move the car and always sends the QUIT event.
    /// </summary>
    public override void ExitChallengeToGarage()
    {
        stuntMaster.StopChallenge();
        Scene2GameLogic.instance.FreeModeEnter();

        Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID,
                                                            challengeInfo.challengeType,
                                                            challengeInfo.challengeID,
                                                            Analitycs_CHALLENGE_EXIT_STATUS.QUIT,
                                                            challengeInfo.completed,
                                                            challengeInfo.scoreInfo.totalPoints,
                                                            challengeInfo.configurationInfo.minimunPoints);
        base.ExitChallengeToGarage();
    }

    #endregion

}
