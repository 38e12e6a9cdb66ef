using UnityEngine;
using System.Collections;

/// <summary> class for handle the info of the roulette wd </summary>
public class GUIWdRouletteInfo : MonoBehaviour
{
    public GameObject separationMarginRight;
    public GameObject separationMarginLeft;
    public GameObject wdHardCurencyElement;
    [Header("Hard Currency")]
    public UILabel lblAmountHC;
    public UISprite spIconHC;
    public UISprite spIconShadowHC;
    public UISprite spPieceBorderWin;
    public UIWidget center;
    private bool isTarget;
    [SerializeField]
    private float speed;
    [SerializeField]
    private float speedTarget;
    [SerializeField]
    private float distance;
    private bool stopRouletteChecking;

    /// <summary> The prize at this point </summary>
    public Prize prize;

    public static event RouletteLimitedReachedCallBack OnRouletteLimitedReachedLeft;
    public static event RouletteLimitedReachedCallBack OnRouletteLimitedReachedRight;
    public static event RouletteCenterPrizeReachedCallBack OnRouletteCenterPrizeReached;
    public static event RouletteOutRangeCallBack RouletteOutRange;

    void Start()
    {
        stopRouletteChecking = false;
        // Collision polling runs only in the GAME main scene. Elsewhere only physics trigger
        // events arrive.
        if (Singleton<ManagerScenes>.instance.GetCurrentMainScene() == MainScene.GAME)
        {
            StartCoroutine(CustomCollisionCoroutine());
        }
    }

    void OnEnable()
    {
        // Speed is reset so a re-enabled slot does not keep its old motion.
        speed = 0;
        speedTarget = 0;
        RouletteController.OnUpdateSpeed += UpdateSpeed;
        RouletteController.OnTroughtFreeRoullete += OnTroughtRoullete;
        RouletteController.OnTroughtPayRoullete += OnTroughtRoullete;
    }

    void OnDisable()
    {
        RouletteController.OnUpdateSpeed -= UpdateSpeed;
        RouletteController.OnTroughtFreeRoullete -= OnTroughtRoullete;
        RouletteController.OnTroughtPayRoullete -= OnTroughtRoullete;
        // Ends the polling loop at its next check.
        stopRouletteChecking = true;
    }

    /// <summary> updates the roulette speed based on the speed change </summary>
    /// <param name="newSpeed">the new speed</param>
    /// <param name="stop">should stop or not</param>
    private void UpdateSpeed(float newSpeed, bool stop)
    {
        speedTarget = newSpeed;
        if (stop)
        {
            // Stopping zeroes both values, so the slot halts at once instead of easing down
            // through the lerp.
            speed = speedTarget = 0;
        }
    }

    private void OnTroughtRoullete()
    {
        // Any new spin clears the target, so an old target cannot raise the center event.
        isTarget = false;
    }

    /// <summary> updates the info of one slot </summary>
    /// <param name="prize">prize of the roullete</param>
    /// <param name="isTarget">is target slot</param>
    /// <param name="center">center of the wd</param>
    public void UpdateInfo(Prize prize, bool isTarget, UIWidget center)
    {
        this.prize = prize;
        this.isTarget = isTarget;
        this.center = center;
        wdHardCurencyElement.gameObject.SetActive(false);

        if (prize.prizeType == RoulettePrizeType.HARD_CURRENCY)
        {
            wdHardCurencyElement.gameObject.SetActive(true);
            lblAmountHC.text = prize.amount.ToString("N0", Singleton<GUIUtils>.instance.ci);
            spIconHC.spriteName = Singleton<GUIUtils>.instance.GetGoldIconFromGoldAmount(prize.id).spIconName;
            spIconShadowHC.spriteName = Singleton<GUIUtils>.instance.GetGoldIconFromGoldAmount(prize.id).spFrameName;
        }
    }

    /// <summary> Called when Unity needs to render </summary>    
    void Update()
    {
        //lerp to es speedTarget to move smoothly
        speed = Mathf.Lerp(speed, speedTarget, 0.05f);

        //move the graphics to the correct position
        transform.position = new Vector3(transform.position.x - speed * Time.unscaledDeltaTime, transform.position.y, transform.position.z);

        //center this prize
        Vector3 pos = transform.localPosition;
        pos.y = 0;
        transform.localPosition = pos;

        //scale each prize   
        Vector3 scale = wdHardCurencyElement.transform.localScale;
        distance = Vector3.Distance(transform.position, center.transform.position);

        // Scale is 1.2 - distance clamped to [0.6, 0.8]. Distance 0.4 or less gives 0.8, 0.5 gives
        // 0.7, and 0.6 or more gives 0.6.
        scale.x = Mathf.Clamp(1.2f - distance, 0.6f, 0.8f);
        scale.y = Mathf.Clamp(1.2f - distance, 0.6f, 0.8f);
        scale.z = Mathf.Clamp(1.2f - distance, 0.6f, 0.8f);

        wdHardCurencyElement.transform.localScale = scale;

        // Fires on every frame while x stays below -1000, not just once.
        if (transform.position.x < -1000 && RouletteOutRange != null)
        {
            RouletteOutRange();
        }

        // Scale below 0.77 means distance above 0.43, the same radius the overlap check uses.
        if (speed > 0 || scale.x < 0.77)
        {
            NGUITools.SetActive(spPieceBorderWin.gameObject, false);
        }

    }

    /// <summary> Ons the draw gizmos. </summary>
    void OnDrawGizmos()
    {
    }

    private IEnumerator CustomCollisionCoroutine()
    {
        //this routine is here to fix the unity uncontroled custom collisions that unity ignores for no reason      
        while (!stopRouletteChecking)
        {
            yield return CoroutineUtil.WaitForUnscaledSeconds(0.00015f);
            CheckCustomCollision();
        }
    }

    private void CheckCustomCollision()
    {
        // Every overlap is passed to OnTriggerEnter2D again, so limit events repeat while a limit
        // stays overlapped.
        Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position, 0.43f);

        foreach (Collider2D col in cols)
        {
            OnTriggerEnter2D(col);
        }

    }

    /// <summary>
    /// Colliders are matched by GameObject name. Renaming LimitLeft, LimitRight or Pos1 stops these
    /// events.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "LimitLeft")
        {
            if (OnRouletteLimitedReachedLeft != null)
            {
                OnRouletteLimitedReachedLeft(this);
            }
            return;
        }

        if (other.name == "LimitRight")
        {
            if (OnRouletteLimitedReachedRight != null)
            {
                OnRouletteLimitedReachedRight(this);
            }
            return;
        }

        //only detect the center segment    
        if (isTarget && other.name == "Pos1")
        {
            NGUITools.SetActive(spPieceBorderWin.gameObject, true);
            if (OnRouletteCenterPrizeReached != null)
            {
                OnRouletteCenterPrizeReached();
            }
            // Cleared so the center event fires at most once per UpdateInfo.
            isTarget = false;
        }
    }
}
