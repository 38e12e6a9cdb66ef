using UnityEngine;

/// <summary>
/// Cuenta atrás del reto: la muestra en la GUI del reto y lanza OnCronometerCountDownEnd al llegar a cero.
/// </summary>
public class CountDownTimer : MonoBehaviour
{
    public delegate void CronometerCountDownEndCallBack(CountDownTimer timer);
    public static event CronometerCountDownEndCallBack OnCronometerCountDownEnd;

    public float timeLeft;
    private bool running;
    private GUI_ChallengeController guiChallengeController;

    public void Initialize(float seconds, GUI_ChallengeController guiChallengeController)
    {
        this.guiChallengeController = guiChallengeController;
        running = false;
        timeLeft = seconds;
        guiChallengeController.UpdateTime(timeLeft);
    }

    public void StartCountDown(float seconds)
    {
        timeLeft = seconds;
        running = true;
    }

    public void StopCountDown()
    {
        running = false;
    }

    void Update()
    {
        if (!running)
            return;

        timeLeft = Mathf.Max(0, timeLeft - Time.deltaTime);
        guiChallengeController.UpdateTime(timeLeft);
        if (timeLeft <= 0)
        {
            running = false;
            if (OnCronometerCountDownEnd != null)
            {
                OnCronometerCountDownEnd(this);
            }
        }
    }
}
