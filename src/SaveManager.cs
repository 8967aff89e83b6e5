/*
 * Keeps the game's persistent SaveState in a single surviving object and stores it as encrypted
 * XML under one PlayerPrefs key. Awake loads the state, or creates and saves defaults. UpdateState
 * is the commit path: it saves, reloads, and refreshes the menu. Character unlocks are stored as
 * bit flags in one int. Update maps debug keys to reset, level and coin changes.
 */
using UnityEngine;

public class SaveManager : MonoBehaviour {

	public static SaveManager Instance { get; set; }

	public SaveState state;

	#region Awake

	void Awake()
	{			
		if(Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);			
		}
		else
		{
			Destroy(gameObject);
		}

		// Loading in Awake makes state ready before the Start of other objects in the scene, such
		// as Analytics incrementing count.
		Load();
	}

	#endregion

	#region Start

	void Start()
	{
		// directTutorial is forced true on every launch and saved straight away.
		state.directTutorial = true;
		UpdateState();

		Application.targetFrameRate = 60;
	}

	void Update()
	{
		// Reset for debugging
		if(Input.GetKeyDown(KeyCode.D))
		{
			Reset();
		}

		// Levelup for debugging
		if(Input.GetKeyDown(KeyCode.I))
		{
			state.playerLevel++;
			UpdateState();
		}

		// Coins for debugging
		if(Input.GetKeyDown(KeyCode.C))
		{
			state.coins += 1000;
			UpdateState();
		}

		// Leveldown for debugging
		if(Input.GetKeyDown(KeyCode.R))
		{
			state.playerLevel--;
			UpdateState();
		}
	}
	#endregion

	#region Save
	public void Save()
	{
		PlayerPrefs.SetString("system", SaveHelper.Encrypt(SaveHelper.Serialize<SaveState>(state)));		
	}
	#endregion

	#region Load
	public void Load()
	{

		if(PlayerPrefs.HasKey("system"))
		{
			// The reverse order of Save: decrypt first, then deserialize.
			state = SaveHelper.Deserialize<SaveState>(SaveHelper.Decrypt(PlayerPrefs.GetString("system")));
		}
		else
		{
			state = new SaveState();
			// On first run the defaults are written immediately, so the key exists from then on.
			Save();
		}
	}
	#endregion

	#region Update State
	public void UpdateState()
	{
		Save();
		// Reloading makes state a new object, so any reference to the old one held elsewhere no
		// longer sees changes.
		Load();

		MenuManager.instance.SetValues();
	}
	#endregion

	public void Reset()
	{
		if(PlayerPrefs.HasKey("system"))
		{
			PlayerPrefs.DeleteKey("system");
		}
		// Nothing is written here. The fresh defaults reach PlayerPrefs on the next Save.
		state = new SaveState();
	}

	#region Character Unlocking
	// Character unlocking
	public bool IsCharacterUnlocked(int index)
	{
		// Bit n marks character n, and OR leaves the value unchanged only if that bit is set. With
		// 5 (binary 101): index 2 gives 5 OR 4 = 5, so true; index 1 gives 5 OR 2 = 7, so false.
		int code = 1 << index;
		return state.characterUnlocked == (state.characterUnlocked | code);
	}

	public void UnlockCharacter(int index)
	{
		// This changes memory only. The unlock persists once Save or UpdateState runs.
		state.characterUnlocked = state.characterUnlocked | (1 << index);
	}
	#endregion
}

public class SaveState
{
	public bool soundOn = true;

	public int coins;
	public bool tutorialScreen;
	public bool fromSettings;
	public bool directTutorial;
	public int count;

	public int playerLevel = 1;
	public int totalCharactersUnlocked = 1;
	public int characterUnlocked = 1;
	public int characterSelected;

	// Player Progress
	public string playerID = string.Empty;
	public string userName = string.Empty;
	public string deviceToken = string.Empty;
	public int playCount;
	public int careerHighScore;

	public bool removeAds = false;
}
