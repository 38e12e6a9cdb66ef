/*
 * Shows a challenge marker only while the challenge tied to its POI cluster is available, setting
 * the icon by challenge type and colouring it by completion. A tap opens the challenge panel. A
 * top bar event sets lockMap, which blocks taps while a top bar element is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlipChallengeInfo : BlipInfo
{
    [Header("GUI References")]
    public POIChallengeInfo poiInfo;
    public Text iconChallenge;
    public Image imageChallenge;
    private CanvasGroup myCanvasGroup;
    private bool lockMap;

    void Awake()
    {
        myCanvasGroup = GetComponent<CanvasGroup>();
    }

    void OnEnable()
    {
        // This is subscribed only while enabled, so a disabled marker keeps the last lock value it
        // received.
        GUIWdTopBar.OnTopBarElementOpen += OnTopBarElementOpen;
        // This can deactivate this object from inside OnEnable.
        UpdateGUI();
    }

    void OnDisable()
    {
        GUIWdTopBar.OnTopBarElementOpen -= OnTopBarElementOpen;
    }

    void OnTopBarElementOpen(bool isOpen)
    {
        lockMap = isOpen;
    }

    public void UpdateGUI()
    {
        // A negative cluster means no challenge, so the marker is hidden and the icon update is
        // skipped.
        if (poiInfo.cluster >= 0)
        {
            ChallengeInfo challenge = Singleton<ManagerChallenge>.instance.FindChallengeInfoByCluster(poiInfo.cluster);
            // The challenge must also be listed among the available challenges under its prefs
            // key.
            if (challenge && Singleton<ManagerChallengeChronometer>.instance.managerData.availablesChallenges.ContainsKey(challenge.playerPrefsKey))
            {
                poiInfo.challengeType = challenge.challengeType;
                poiInfo.challengeID = challenge.challengeID;
                gameObject.SetActive(true);
                Logger.LogWarning("BipChallengeInfo", "Mostrar en GUI Informacion del coche requerido");    
                if(iconChallenge != null)
                {
                    if (!challenge.completed)
                    {
                        iconChallenge.color = Singleton<GUIUtils>.instance.Negro;
                    }
                    else
                    {
                        iconChallenge.color = Singleton<GUIUtils>.instance.VerdePruebaJugada;
                    }
                }
            }
            else if(!Singleton<ManagerChallenge>.instance.debugChallenges)
            {
                // This is reached only outside debug mode; in debug mode an unavailable challenge
                // keeps its current visibility.
                gameObject.SetActive(false);
            }
        }
        else
        {
            gameObject.SetActive(false);
            return;
        }
        // This also runs for unavailable challenges, using whatever type poiInfo already holds.
        if (iconChallenge != null)
        {
            iconChallenge.text = GUIUtils.GetChallengeIconByChallengeType(poiInfo.challengeType);
        }
        else
        {
            imageChallenge.sprite = Singleton<GUIUtils>.instance.GetChallengeSprite(poiInfo.challengeType);
        }
    }

    public override void Click()
    {
        if (lockMap)
            return;

        guiPnMapController.ShowChallengeInfo(poiInfo);
        base.Click();
    }

    public override POIInfo GetPOIInfo()
    {
        return poiInfo;
    }
}
