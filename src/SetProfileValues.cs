/*
 * Shows the player's level, coins and career high score from the saved state in three text labels.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SetProfileValues : MonoBehaviour
{
	public static SetProfileValues instance;

	public Text levelText;
    public Text coinsText;
    public Text careerHighScoreText;

	#region Awake
	void Awake()
	{
		instance = this;
	}
	#endregion

	#region Start
	IEnumerator Start()
	{
		// The first fill waits 0.25 s of scaled time. SetValues can also be called again later
		// through instance.
		yield return new WaitForSeconds(0.25f);
		SetValues();
	}
	#endregion

	#region Set Values
	// Profile details
	public void SetValues()
	{					
		levelText.text = "LEVEL " + SaveManager.Instance.state.playerLevel;
		coinsText.text = SaveManager.Instance.state.coins.ToString();
		careerHighScoreText.text = "HIGHSCORE " + SaveManager.Instance.state.careerHighScore;
	}	
	#endregion
}
