/*
 * Drives the radar's beeping and flashing. Radar elements report themselves through
 * SetNearestElement, and the first report starts two coroutines. One samples the tracked element's
 * distance and turns it into a pulse frequency through a curve. The other plays the sound and a
 * flash animation at that frequency. When the tracked element goes out of range, the visuals are
 * reset and all coroutines stop until another element reports.
 */
using System.Collections;
using System.Collections.Generic;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;


public class RadarController : MonoBehaviour
{
    private static RadarController _instance;

    /// <summary>
    /// Returns the cached instance, searching the scene with FindObjectOfType when the cache is
    /// empty; null if no active RadarController exists.
    /// </summary>
    public static RadarController instace
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<RadarController>();
            }
            return _instance;
        }
    }

    [Header("Habilita la interaccion con el radar")]
    public bool isAvailableInGame = false;

    [Header("GUI References")]
    public Text radarOutiline;
    public UISprite radarShine;

    /// <summary>
    /// Seconds between distance samples, also used by RadarElement for its own polling.
    /// </summary>
    public const float TIME_TO_CHECK_DISTANCE = .03f;

    // Distancia necesaria para empezar a pitar
    public float closeDistance = 15f;

    // Frecuencias para pitar
    public float minPulseFrequency = 1f;
    public float maxPulseFrequency = 4f;

    [Header("Propiedades")]
    public AnimationCurve frequencyCurve;

    private float timeToNextDistanceCalculate = .1f;

    private Coroutine radarAnimationCoroutine;

    /// <summary>
    /// Starts at minPulseFrequency and is updated by the distance coroutine.
    /// </summary>
    private float pulseFrequency;

    private AudioSource audioSource;

    private float sqrCloseDistance;

    private RadarElement currentNearestElement;

    public void Awake()
    {
        pulseFrequency = minPulseFrequency;
        // Cached squared distance so comparisons against squared lengths need no square roots.
        sqrCloseDistance = closeDistance * closeDistance;
        audioSource = GetComponent<AudioSource>();
    }

    void OnEnable()
    {
        // Unity stops coroutines when the object is disabled, so they restart here if an element
        // is still tracked; StopAllCoroutines first prevents duplicates.
        if(currentNearestElement != null) {
            StopAllCoroutines();
            StartCoroutine(CheckDistanceToNearestElement());
            StartCoroutine(EmitPulse());
        }
    }

    public void SetNearestElement(RadarElement nearestElement)
    {
        // Both coroutines wait for end of frame before reading currentNearestElement, which is
        // assigned just below by then. Later reports replace it only when strictly closer.
        if (currentNearestElement == null)
        {
            StartCoroutine(CheckDistanceToNearestElement());
            StartCoroutine(EmitPulse());
            currentNearestElement = nearestElement;
        }
        else if (nearestElement.sqrLenToPlayerCar < currentNearestElement.sqrLenToPlayerCar)
        {
            currentNearestElement = nearestElement;
        }
    }

    private void PlayAnimation()
    {
        if (radarAnimationCoroutine != null)
        {
            StopCoroutine(radarAnimationCoroutine);
        }

        StartCoroutine(RadarAnimation());
    }

    private IEnumerator EmitPulse()
    {
		yield return new WaitForEndOfFrame ();
        // When isAvailableInGame is false, the coroutine ends without pulsing.
        if (isAvailableInGame)
        {
            while (currentNearestElement != null)
            {
                audioSource.Play();
                PlayAnimation();
                // The interval is the reciprocal of frequency: 4 Hz pulses every 0.25 s, 1 Hz
                // every second. The loop ends once the tracked element is cleared.
                yield return new WaitForSeconds(1 / pulseFrequency);
            }
        }
    }

    private IEnumerator RadarAnimation()
    {
        if (isAvailableInGame)
        {
            float time = 0;
            float t = 0;
            Color colorFrom = radarOutiline.color;
            Color colorTo = Singleton<GUIUtils>.instance.VerdeAguaClaro;

            float alphaFrom = radarShine.alpha;
            float alphaTo = 1;

            bool animating = true;

            // Runs two 0.1 s phases. The first fades the outline toward the GUIUtils
            // VerdeAguaClaro color and the shine alpha to 1. The second swaps endpoints, returning
            // to the original color and alpha 0. The animating flag allows only one swap, so the
            // loop exits after the second phase.
            while (t <= 1)
            {
                time += Time.deltaTime;
                t = time / 0.1f;

                radarOutiline.color = Color.Lerp(colorFrom, colorTo, t);
                radarShine.alpha = Mathf.Lerp(alphaFrom, alphaTo, t);
                
                if (t >= 1 && animating)
                {
                    t = 0;
                    time = 0;
                    colorTo = colorFrom;
                    colorFrom = Singleton<GUIUtils>.instance.VerdeAguaClaro;

                    alphaFrom = alphaTo;
                    alphaTo = 0;
                    animating = false;
                }

                yield return null;
            }
        }
    }

    private IEnumerator CheckDistanceToNearestElement()
    {
        yield return new WaitForEndOfFrame();

        while (!currentNearestElement.outOfRange)
        {
            // tCurve is 4·closeDistance²/sqrLen. With closeDistance 15, an element 30 units away
            // gives 1 and one 60 away gives 0.25; the curve maps this to a blend between the
            // minimum and maximum frequency.
            var tCurve = sqrCloseDistance * 4 / currentNearestElement.sqrLenToPlayerCar;
            var t = frequencyCurve.Evaluate(tCurve);
            pulseFrequency = Mathf.Lerp(minPulseFrequency, maxPulseFrequency, t);
            yield return new WaitForSeconds(TIME_TO_CHECK_DISTANCE);
        }

        // When the tracked element leaves range, this clears it, sets the outline to the GUIUtils
        // GrisClaroFill color, hides the shine, and stops the pulse and animation coroutines.
        currentNearestElement = null;
        radarOutiline.color = Singleton<GUIUtils>.instance.GrisClaroFill;
        radarShine.alpha = 0;
        StopAllCoroutines();
    }

}
