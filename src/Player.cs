using System.Collections;
using UnityEngine;

/// <summary>
/// The rider. Moves forward at currentSpeed, jumps on a tap and ducks while held, and reacts to the
/// triggers it rides through: coins, each platform's score trigger, obstacles and tutorial steps.
/// </summary>
public class Player : MonoBehaviour
{
    #region Public Fields
    public static Player instance;

    public float speed = 20f;
    public float currentSpeed;

    [Header("Crash")]
    public float shakeTime = 0.5f;
    public float shakeMagnitude = 0.3f;
    #endregion Public Fields

    Animator animator;
    TouchControls[] touchControls;
    bool crashed;

    #region Private Methods
    void Awake()
    {
        instance = this;
        animator = GetComponent<Animator>();
    }

    void OnEnable()
    {
        currentSpeed = speed;
        touchControls = FindObjectsOfType<TouchControls>();
        for (int i = 0; i < touchControls.Length; i++)
        {
            touchControls[i].OnSingleTap += Jump;
            touchControls[i].OnHoldDown += Duck;
            touchControls[i].OnHoldUp += StandUp;
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < touchControls.Length; i++)
        {
            touchControls[i].OnSingleTap -= Jump;
            touchControls[i].OnHoldDown -= Duck;
            touchControls[i].OnHoldUp -= StandUp;
        }
    }

    void Update()
    {
        transform.position += Vector3.forward * currentSpeed * Time.deltaTime;
    }

    void Jump()
    {
        animator.SetTrigger("Jump");
    }

    void Duck()
    {
        animator.SetBool("Duck", true);
    }

    void StandUp()
    {
        animator.SetBool("Duck", false);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Coin"))
        {
            LevelManager.instance.AddCoins(1);
            AudioManager.instance.PlayCoinCollectSound();
            other.gameObject.SetActive(false);
        }
        else if (other.CompareTag("Score"))
        {
            PassPlatform(other);
        }
        else if (other.CompareTag("Obstacle"))
        {
            Crash();
        }

        TutorialText tutorialText = other.GetComponent<TutorialText>();
        if (tutorialText != null)
        {
            tutorialText.ShowTutorial();
            // Steps 6 and 8 speak of the coins and the score, so their counters appear and pulse.
            if (tutorialText.tutorialNo == 6 || tutorialText.tutorialNo == 8)
            {
                TutorialManagerInGame tutorial = TutorialManagerInGame.instance;
                bool coinsStep = tutorialText.tutorialNo == 6;
                GameObject counter = coinsStep ? tutorial.coins : tutorial.score;
                counter.SetActive(true);
                counter.GetComponent<PulsateGameObj>().enabled = true;
                (coinsStep ? tutorial.coinsInfo : tutorial.scoreInfo).SetActive(true);
            }
            // The last step ends the tutorial.
            if (tutorialText.tutorialNo == 9)
            {
                SaveManager.Instance.state.tutorialScreen = true;
                SaveManager.Instance.UpdateState();
            }
        }
    }

    /// <summary>
    /// Scores the platform, levels up every tenth one, lays the next platform and sets off the
    /// platform's trap and slow motion where it has them.
    /// </summary>
    void PassPlatform(Collider scoreTrigger)
    {
        scoreTrigger.enabled = false;
        LevelManager.instance.AddScore(10);
        if (LevelManager.instance.countToLev >= 10)
        {
            LevelManager.instance.LevelUp();
        }
        PlatformGenerator.instance.GeneratePlatform();

        DynamicPlatform dynamicPlatform = scoreTrigger.GetComponentInParent<DynamicPlatform>();
        if (dynamicPlatform != null)
        {
            dynamicPlatform.OnPlayerTrigger();
        }
        SlowMotion slowMotion = scoreTrigger.GetComponentInParent<SlowMotion>();
        if (slowMotion != null)
        {
            slowMotion.DoSlowMotion();
            AudioManager.instance.PlaySlowMotionSound();
        }
    }

    void OnTriggerExit(Collider other)
    {
        TutorialText tutorialText = other.GetComponent<TutorialText>();
        if (tutorialText != null)
        {
            tutorialText.HideTutorial();
        }

        if (other.CompareTag("Score"))
        {
            DeactivatePlatform deactivatePlatform = other.GetComponentInParent<DeactivatePlatform>();
            if (deactivatePlatform != null)
            {
                deactivatePlatform.Deactivate();
            }
            DestroyNotInGame destroyNotInGame = other.GetComponentInParent<DestroyNotInGame>();
            if (destroyNotInGame != null)
            {
                destroyNotInGame.DisableGo();
            }
        }
    }

    /// <summary>
    /// Once a life: stops, shakes the camera and, when the shake is over, hands on to GameOver.
    /// </summary>
    void Crash()
    {
        if (crashed)
        {
            return;
        }
        crashed = true;
        currentSpeed = 0;
        AudioManager.instance.PlayDieSound();
        AudioManager.instance.FadeOutMusic();
        CameraShake.instance.Shake(shakeTime, shakeMagnitude);
        StartCoroutine(CrashCo());
    }

    IEnumerator CrashCo()
    {
        yield return new WaitForSeconds(shakeTime);
        GameOver.instance.OnGameOver();
    }

    public void DestroyGo()
    {
        Destroy(gameObject);
    }
    #endregion Private Methods
}
