using UnityEngine;
using UnityEngine.UI;

public class BackManager : MonoBehaviour {

	public Button[] backButtons;
	public bool buttonActive;

	void Update()
	{
		buttonActive = false;

		// Escape fires only the first active button in backButtons, so array order sets priority.
		// With none active, the app quits.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			for(int i = 0; i < backButtons.Length; i++)
			{
				if(backButtons[i].gameObject.activeInHierarchy)
				{
					buttonActive = true;

					backButtons[i].onClick.Invoke();
						
					break;
				}
			}

			// Quit
			if(!buttonActive)
			{
				Application.Quit();
			}
		}

	}

	/// <summary>
	/// On focus loss, opens the pause screen during play. It stays out before the tutorial ends or
	/// while extra-life or game over is showing.
	/// </summary>
	void OnApplicationFocus(bool focus)
	{
		// Pause when app out of focus
		if(!focus)
			{

			// Don't pause if tutorial hasn't completed
			if(!SaveManager.Instance.state.tutorialScreen)
			{
				return;
			}

			// Don't pause if pauseManager is not yet initialized
			// Don't pause if pause/gameover is already active
			if(PauseManager.instance == null || GameOver.instance.extraLife.activeInHierarchy || GameOver.instance.gameOverGo.activeInHierarchy)
			{
				return;
			}

			if(PauseManager.instance.pauseScreen.activeInHierarchy)
			{
				// Do nothing
			}
			else
			{
				PauseManager.instance.OnClickPause();
			}
		}
	}
}
