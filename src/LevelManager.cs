/*
 * Tracks score, coins and game speed for a run. Each enable resets the stats, sets speed from the
 * level and counts a play in the save. AddScore raises the speed a little on each call, and
 * SetLevelSpeed sets it from the level. Both cap the speed at maxTimescale and skip setting
 * Time.timeScale while the pause screen is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
	public static LevelManager instance;

	[Header("Stats")]
	public int score;
	public int coins;

	public Text scoreText;
	public Text coinsText;

	[Header("Level")]
	public Animator levAnim;

    [Header("Tutorial")]
    public GameObject tutorialPanel;
    public SmoothCameraFollow smoothCameraFollow;
    public Tutorial tutorial;

    [Header("GamePlaySpeed")]
    public float timeScale = 1.0f;
    public float perScoreTimeScaleIncrement = 0.0125f;
    public float maxTimescale = 2.5f;
    public float baseSpeedAdjust = 1.25f;
    public float levelSpeedIncreament = 0.125f;

    public int countToLev = 10;
    
    public int level = 1;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        score = 0;
        coins = SaveManager.Instance.state.coins;
        countToLev = 0;
        level = 1;
        scoreText.text = score.ToString();
        coinsText.text = coins.ToString();
        if (SaveManager.Instance.state.tutorialScreen)
        {
            ObjectsPooler.instance.InstantiatePooledObject("iPlatforms", Vector3.zero, Quaternion.identity);
        }
        smoothCameraFollow.Initialize();
        SetLevelSpeed();
        SaveManager.Instance.state.playCount++;
        SaveManager.Instance.UpdateState();
    }

    void OnDisable()
    {
        // Leaves timeScale at the level-1 value, which is 1.375 with the default fields.
        timeScale = baseSpeedAdjust + (1 * levelSpeedIncreament);
    }

    public void SetLevelSpeed()
    {
        // Level 1 gives 1.25 + 0.125 = 1.375 by default; level 10 would give 2.5, which meets the
        // cap.
        timeScale = baseSpeedAdjust + (level * levelSpeedIncreament);
        if (timeScale >= maxTimescale)
        {
            timeScale = maxTimescale;
        }
        if (!PauseManager.instance.pauseScreen.activeInHierarchy)
        {
            Time.timeScale = timeScale;
        }
    }

    public void AddScore(int amount)
    {
        score += amount;
        countToLev++;
        // Growth slows with score: 0.0125 per call up to 1000, 0.003125 above 1000 and 0.0015625
        // above 2000.
        if (score > 2000) 
        {
            timeScale += perScoreTimeScaleIncrement / 8;
        }
        else if (score > 1000)
        {
            timeScale += perScoreTimeScaleIncrement / 4;
        }
        else
        {
            timeScale += perScoreTimeScaleIncrement;
        }
        if (timeScale >= maxTimescale)
        {
            timeScale = maxTimescale;
        }
        if (!PauseManager.instance.pauseScreen.activeInHierarchy)
        {
            Time.timeScale = timeScale;
            // Scales the physics step with time, so a scale of 2 gives a step of 0.04, keeping the
            // number of physics steps per real second the same.
            Time.fixedDeltaTime = Time.timeScale * 0.02f;
        }
        scoreText.text = score.ToString();
    }
    public void LevelUp()
    {
        countToLev = 0;
        level++;
        SceneColor.instance.ChangeColor();
        AudioManager.instance.PlayCoolSound();
        levAnim.SetTrigger ("level");
    }


    public void AddCoins(int amount)
    {
        coins += amount;
        coinsText.text = coins.ToString();
    }
}
