using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Horizontal prize strip with five slots that are recycled as they leave the screen. The winner is
/// picked before the spin and written into a recycled slot while stopping.
/// </summary>
public class RouletteController : MonoBehaviour
{
    public static event RouletteClaimed OnRouletteClaimed;

    public static event TroughtFreeRoulleteCallBack OnTroughtFreeRoullete;

    public static event TroughtPayRoulleteCallBack OnTroughtPayRoullete;

    public static event TroughtRoulleteEnableStopCallBack OnTroughtRoulleteEnableStop;

    public static event StopRoulleteCallBack OnStopRoullete;

    public static event PrizeTakedCallBack OnPrizeTaked;

    public static event ActiveButtonsCallBack OnActiveButtons;

    public static event UpdateSpeedCallBack OnUpdateSpeed;

    /// <summary>
    /// Current prize list, walked circularly through indexDown.
    /// </summary>
    private List<Prize> premios;

    public GameObject prefab;                   // cada prefab de prize
    public GameObject parentPrizes;             // desde donde se "cuelgan" los prizes
    public GameObject[] positions;              // posiciones de los prizes correspondientes al numero de ahora
    public GUIWdRouletteInfo lastItemReloadRight;
    public GUIWdRouletteInfo lastItemReloadLeft;
    public GUIWdRouletteInfo[] itemPrizes;
    public UIWidget center;
    public UIGrid uiGrid;

    /// <summary>
    /// Index in premios of the prize last placed in a slot. After load it equals positions.Length.
    /// </summary>
    private int indexDown = 0;
    public float speedHigh = 5;
    public float speedSmooth = 0.2f;

    /// <summary>
    /// While mustStop is set, itemToWin counts the left-side recycles left before the winner is
    /// placed.
    /// </summary>
    bool mustStop = false;
    int itemToWin = 0;
    public Prize premioGanador;

    /// <summary>
    /// Last speed sent to the strip, resent when the app regains focus.
    /// </summary>
    private float lastSpeed = 0.0f;

    private GUIWdTopBar guiWdTopBar;

    /// <summary>
    /// Set once the centre prize is reached; focus changes are ignored after that.
    /// </summary>
    private bool claimed = false;

    private string TAG = "RouletteController";
    
    /// <summary>
    /// Cuando la pantalla de la ruleta se activa.
    /// </summary>
    void OnEnable()
    {
        GUIWdRouletteInfo.OnRouletteLimitedReachedLeft += LoadNextTileReachedLeft;
        GUIWdRouletteInfo.OnRouletteLimitedReachedRight += LoadNextTileReachedRight;
        GUIWdRouletteInfo.OnRouletteCenterPrizeReached += CenterPrizeReached;

        ManagerAds.OnAdsFailed += RewardFailed;

        Init();
    }

    /// <summary>
    /// Cuando la ruleta se cierra
    /// </summary>
    void OnDisable()
    {
        GUIWdRouletteInfo.OnRouletteLimitedReachedLeft -= LoadNextTileReachedLeft;
        GUIWdRouletteInfo.OnRouletteLimitedReachedRight -= LoadNextTileReachedRight;
        GUIWdRouletteInfo.OnRouletteCenterPrizeReached -= CenterPrizeReached;

        ManagerAds.OnAdsFailed -= RewardFailed;

        if (guiWdTopBar)
            NGUITools.SetActive(guiWdTopBar.gameObject, true);
        Singleton<GUIAudioController>.instance.effectsAudioController.RouletteBucleStop();
    }
    
    /// <summary>
    /// Losing focus stops the strip. Regaining it rebuilds every slot from premios, resends the
    /// last speed and, if a stop was pending, calls ParaRuleta again, which restarts the countdown
    /// at 3.
    /// </summary>
    private void OnApplicationFocus(bool hasFocus)
    {
        if(!claimed)
        {
            if (!hasFocus)
            {
                if (OnUpdateSpeed != null)
                    OnUpdateSpeed(0, true);
            }
            else
            {
                load(premios);

                if (OnUpdateSpeed != null)
                    OnUpdateSpeed(lastSpeed, false);

                if (mustStop)
                {
                    ParaRuleta();
                }
            }
        }   
    }

    /// <summary>
    /// A failed ad rebuilds the strip from the current list.
    /// </summary>
    private void RewardFailed()
    {
        load(premios);
    }

    /// <summary>
    /// Llamado desde la GUIRouleteController para cargar la ruleta con los premios generados por ManagerRoulette.
    /// </summary>
    public void LoadBasica()
    {
        load(createPrizes());
    }
    
    /// <summary>
    /// Recibe los premios para poblar la ruleta y llama a la creacion de los prefab de los prizes.
    /// </summary>
    /// <param name="premios"></param>
    void load(List<Prize> premios)
    {
        // Rebuilds every slot. premios is read without wrap-around, so it needs at least
        // positions.Length entries; positions needs at least five, since slot 4 becomes the right
        // edge.
        this.premios = premios;
        lastItemReloadRight = null;
        lastItemReloadLeft = null;

        GUIWdRouletteInfo[] items = parentPrizes.GetComponentsInChildren<GUIWdRouletteInfo>();
        foreach (GUIWdRouletteInfo item in items)
        {
            // DestroyImmediate removes the old children before the new ones are added under the
            // same parent.
            GameObject.DestroyImmediate(item.gameObject);
        }

        indexDown = 0;

        itemPrizes = new GUIWdRouletteInfo[positions.Length];

        for (int i = 0; i < positions.Length; i++)
        {
            Prize prize = premios[indexDown];

            // Every item is created under positions[0] and reparented. Each one after the first
            // moves to the right margin of the one before it, so spacing comes from the prefab
            // margins.
            GameObject go = NGUITools.AddChild(positions[0], prefab);
            go.transform.SetParent(parentPrizes.transform);
            GUIWdRouletteInfo newPrize = go.GetComponent<GUIWdRouletteInfo>();
            newPrize.UpdateInfo(prize, false, center);
            itemPrizes[i] = newPrize;
            if (i > 0)
                newPrize.gameObject.transform.position = itemPrizes[i - 1].separationMarginRight.transform.position;

            indexDown++;
        }

        lastItemReloadLeft = itemPrizes[0];
        lastItemReloadRight = itemPrizes[4];
    }

    /// <summary>
    /// Comprueba si venimos de salir de la app antes de hacer claim de la ruleta.
    /// Si es asi muestra directamente el premio pendiente en el centro de la ruleta y lo da por alcanzado.
    /// </summary>
    void Init()
    {
        // Restores a prize still pending from an earlier session: it is shown as reached in the
        // centre slot without a spin. Reads itemPrizes[2], so the slots must exist when the
        // component is enabled.
        guiWdTopBar = FindObjectOfType<GUIWdTopBar>();

        if (Singleton<ManagerRoulette>.instance.prizeNotClaimed != null && Singleton<ManagerRoulette>.instance.prizeNotClaimed.id > 0)
        {
            premioGanador = Singleton<ManagerRoulette>.instance.prizeNotClaimed;

            // This sets claimed, so focus changes no longer rebuild the strip.
            CenterPrizeReached();

            GUIWdRouletteInfo prize = itemPrizes[2].GetComponent<GUIWdRouletteInfo>();
            prize.UpdateInfo(Singleton<ManagerRoulette>.instance.prizeNotClaimed, true, center);
            NGUITools.SetActive(prize.spPieceBorderWin.gameObject, false);
        }
    }

    /// <summary>
    /// Cuando llega el premio se le llama desde el "plan B" cuando no le da el último se lo pasa al anterior y nosotros le 
    /// pasamos el premio al ganador. despues cargamos la  zona con un nuevo premio para dar la sensacion  de infinito.
    /// </summary>
    /// <param name="guiWdRouletteInfo">objeto recibido del premio q se sale de la zona de pantalla visible .</param>
    void LoadNextTileReachedLeft(GUIWdRouletteInfo guiWdRouletteInfo)
    {
        // The item leaving on the left moves past the rightmost slot, and the array rotates so
        // index 0 stays leftmost and index 4 rightmost.
        guiWdRouletteInfo.gameObject.transform.position = itemPrizes[4].separationMarginRight.transform.position;

        // After a stop, each recycle counts down from 3. At 0 the recycled item shows the winner
        // instead of the next prize. Later recycles go below zero and show list prizes again.
        if (mustStop)
            itemToWin--;

        if (mustStop && itemToWin == 0)
            guiWdRouletteInfo.UpdateInfo(premioGanador, true, center);
        else
        {
            // Wraps to 0 past the end, so the list repeats endlessly.
            indexDown++;

            if (indexDown >= premios.Count)
                indexDown = 0;

            Prize prize = premios[indexDown];
            guiWdRouletteInfo.UpdateInfo(prize, false, center);
        }

        GUIWdRouletteInfo tmp = guiWdRouletteInfo;
        itemPrizes[0] = itemPrizes[1];
        itemPrizes[1] = itemPrizes[2];
        itemPrizes[2] = itemPrizes[3];
        itemPrizes[3] = itemPrizes[4];
        itemPrizes[4] = tmp;

        lastItemReloadLeft = itemPrizes[0];
        lastItemReloadRight = itemPrizes[4];
    }

    /// <summary>
    /// Versión reverse de la anterior metodo.
    /// </summary>
    /// <param name="guiWdRouletteInfo">objeto recibido del premio q se sale de la zona de pantalla visible .</param>
    void LoadNextTileReachedRight(GUIWdRouletteInfo guiWdRouletteInfo)
    {
        // Mirror of the left case, walking premios backwards. It never counts down itemToWin, so
        // the winner is only placed while the strip moves left.
        guiWdRouletteInfo.gameObject.transform.position = itemPrizes[0].separationMarginLeft.transform.position;

        indexDown--;
        if (indexDown < 0)
            indexDown = premios.Count - 1;

        Prize prize = premios[indexDown];
        guiWdRouletteInfo.UpdateInfo(prize, false, center);

        GUIWdRouletteInfo tmp = guiWdRouletteInfo;
        itemPrizes[4] = itemPrizes[3];
        itemPrizes[3] = itemPrizes[2];
        itemPrizes[2] = itemPrizes[1];
        itemPrizes[1] = itemPrizes[0];
        itemPrizes[0] = tmp;

        lastItemReloadLeft = itemPrizes[0];
        lastItemReloadRight = itemPrizes[4];
    }

    /// <summary>
    /// Evento recibido desde el boundSpriteLine cuando se detiene y se sale de la primera fase.
    /// </summary>
    private void CenterPrizeReached()
    {
        // Stops the strip and sets claimed before raising OnPrizeTaked with premioGanador.
        if(OnUpdateSpeed != null)
            OnUpdateSpeed(0, true);

        lastSpeed = 0;

        Singleton<GUIAudioController>.instance.effectsAudioController.PlayRouletteWin();

        claimed = true;

        if (OnPrizeTaked != null)
            OnPrizeTaked(premioGanador);
    }

    /// <summary>
    /// Calcula el premio y avisa al controlador de que debe iniciar la ruleta.
    /// </summary>
    void TirarRuleta(bool isPay)
    {
        // The winner is chosen by weight and handed to ManagerRoulette before any animation
        // starts. premios must already be loaded.
        if (guiWdTopBar)
            NGUITools.SetActive(guiWdTopBar.gameObject, false);

        Singleton<GUIAudioController>.instance.effectsAudioController.PlayRouletteIn();

        claimed = false;
        mustStop = false;

        int numPremio = GetPrize();
        // GetPrize returns an index into premios, where repeated entries add to a prize's chance.
        premioGanador = premios[numPremio];

        Singleton<ManagerRoulette>.instance.SetPrizeWinned(premioGanador);

        if (isPay)
        {
            if (OnTroughtPayRoullete != null)
                OnTroughtPayRoullete();
        }
        else
        {
            if (OnTroughtFreeRoullete != null)
                OnTroughtFreeRoullete();
        }
               
        StartCoroutine(MoveControllerToStart());
    }

    /// <summary>
    /// Se le llama desde la ruleta para funcionar.
    /// </summary>
    public void TirarRuletaGratis()
    {
        TirarRuleta(false);
    }

    /// <summary>
    /// Evento lanzado desde la confirmación del premio en el boton ir y le da el premio.
    /// </summary>
    public void Claim()
    {
        // Gives the prize once and logs it as a free claim. The reward coroutine clears
        // premioGanador after giving it.
        Singleton<ManagerRoulette>.instance.TakeRoulette();
        if (guiWdTopBar)
            NGUITools.SetActive(guiWdTopBar.gameObject, true);

        if (OnRouletteClaimed != null)
            OnRouletteClaimed();

        if (OnActiveButtons != null)
            OnActiveButtons();

        Singleton<ManagerAnalitycs>.instance.RouletteClaim(premioGanador.amount, Analitycs_ROULETTE_TYPE.FREE);
        StartCoroutine(GiveRewardCoroutine(false));
    }

    /// <summary>
    /// Evento lanzado desde la confirmación del premio x 2: carga un video con recompensa y al cerrarlo da el premio doble.
    /// </summary>
    public void DoubleClaim()
    {
        // The double reward only runs through the _DoubleClaim callback passed here.
        Singleton<ManagerAds>.instance.LoadVideoReward(_DoubleClaim);        
    }

    /// <summary>
    /// Lo llama el botón de confirmación de premio una vez reclamado, le da el premio.
    /// </summary>
    private IEnumerator GiveRewardCoroutine(bool isDouble)
    {
        // Gives the prize once, or twice for a double claim with another short unscaled wait
        // between. Then it clears premioGanador and the ManagerRoulette prize, so the prize is not
        // given a third time.
        Logger.Log(TAG, "GiveRewardCoroutine");
        yield return StartCoroutine(CoroutineUtil.WaitForUnscaledSeconds(0.1f));
        premioGanador.Give();

        if(isDouble)
        {
            Logger.Log(TAG, "GiveRewardCoroutine double");
            yield return StartCoroutine(CoroutineUtil.WaitForUnscaledSeconds(0.1f));
            premioGanador.Give();
        }

        premioGanador = null;
        Singleton<ManagerRoulette>.instance.SetPrizeWinned(null);
    }
    
    /// <summary>
    /// Lo llama el botón de confirmación de premio x 2 una vez reclamado, le da el premio.
    /// </summary>
    private void _DoubleClaim()
    {
        Logger.Log(TAG, "Giving double claim");
        Singleton<ManagerRoulette>.instance.TakeRoulette();

        Logger.Log(TAG, "Changing UI");
        if (guiWdTopBar)
            NGUITools.SetActive(guiWdTopBar.gameObject, true);

        if (OnRouletteClaimed != null)
            OnRouletteClaimed();

        if (OnActiveButtons != null)
            OnActiveButtons();

        Logger.Log(TAG, "Sending analitycs");
        // The video is logged with the base amount and the claim with twice that amount.
        Singleton<ManagerAnalitycs>.instance.IncentivedVideoPlayed(Analitycs_INCENTIVE_VIDEO_TYPE.ROULETTE_X2, premioGanador.amount);
        Singleton<ManagerAnalitycs>.instance.RouletteClaim(premioGanador.amount * 2, Analitycs_ROULETTE_TYPE.VIDEO);

        Logger.Log(TAG, "Giving reward double");
        StartCoroutine(GiveRewardCoroutine(true));
    }

    /// <summary>
    /// Mueve el controlador de los prizes para empezar a girar la ruleta.
    /// </summary>
    private IEnumerator MoveControllerToStart()
    {
        // Runs at speedSmooth for 0.3 s, then at speedHigh. Stopping is enabled 2 s after that, so
        // a stop can come at the earliest 2.3 s after the spin starts.
        if (OnUpdateSpeed != null)
            OnUpdateSpeed(speedSmooth, false);

        lastSpeed = speedSmooth;

        yield return StartCoroutine(CoroutineUtil.WaitForUnscaledSeconds(0.3f));

        if (OnUpdateSpeed != null)
            OnUpdateSpeed(speedHigh, false);

        lastSpeed = speedHigh;

        yield return StartCoroutine(CoroutineUtil.WaitForUnscaledSeconds(2.0f));

        if (OnTroughtRoulleteEnableStop != null)
            OnTroughtRoulleteEnableStop();
    }

    /// <summary>
    /// Mueve el controlador de los prizes para empezar a frenar la ruleta despues de haberla parado de un toque.
    /// </summary>
    private IEnumerator MoveControllerToStop()
    {
        // After a short unscaled wait the strip drops back to speedSmooth and then coasts until
        // the winner reaches the centre.
        yield return StartCoroutine(CoroutineUtil.WaitForUnscaledSeconds(0.02f));

        if (OnUpdateSpeed != null)
            OnUpdateSpeed(speedSmooth, false);

        lastSpeed = speedSmooth;
    }

    /// <summary>
    /// Evento que lo llama el GUIRoulleteController cuando toca la pantalla para parar la ruleta.
    /// </summary>
    public void ParaRuleta()
    {
        // Starts the countdown at 3, so the winner appears in the third item recycled on the left
        // after the tap.
        Singleton<GUIAudioController>.instance.effectsAudioController.PlayRouletteOut();
        StartCoroutine(MoveControllerToStop());

        mustStop = true;
        itemToWin = 3;

        if(OnStopRoullete != null)
            OnStopRoullete();
    }

    /// <summary>
    /// Calcula que premio hemos sacado teniendo en cuenta la probabilidad de este, y devuelve su elemento de la lista de premios.
    /// </summary>
    int GetPrize()
    {
        // Weights are passed in list order, and the result is used directly as the list index.
        float[] probabilidadPremios = new float[premios.Count];

        for (int i = 0; i < premios.Count; i++)
        {
            probabilidadPremios[i] = premios[i].weight;
        }

        return AxesRandom.RandomByFrecuency(probabilidadPremios);
    }          

    List<Prize> _premiosAux;

    /// <summary>
    /// Built once and cached. Each DAO prize is added AxesRandom.Range(1, 3) times, then the list
    /// is shuffled. A repeated entry also counts its weight again in GetPrize. Example: a prize of
    /// weight 1 added twice and a prize of weight 2 added once end up equally likely. The list is
    /// rebuilt only when it is null or empty.
    /// </summary>
    List<Prize> createPrizes()
    {
        if (_premiosAux == null || _premiosAux.Count == 0)
        {
            List<Prize> validPrizes = new List<Prize>();
            _premiosAux = new List<Prize>();

            validPrizes.AddRange(Singleton<EconomyManager>.instance.rouletteDAO.GetPrizes());

            for (int j = 0, jMax = validPrizes.Count; j < jMax; j++)
            {
                int randomCount = AxesRandom.Range(1, 3);
                for (int i = 0, iMax = randomCount; i < iMax; i++)
                {
                    _premiosAux.Add(validPrizes[j]);
                }
            }

            // OrderBy takes a random key once per element, which shuffles the list.
            _premiosAux = _premiosAux.OrderBy(x => UnityEngine.Random.value).ToList();
        }

        return _premiosAux;
    }
}
