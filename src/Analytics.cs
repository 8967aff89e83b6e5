/*
 * Counts app launches and session-length milestones and reports each one as a named event to the
 * web service at webURL. Every report is read-modify-write: DownloadData fetches the event's
 * stored value, adds one, then starts UploadData to write it back. Start bumps the saved launch
 * count and reports it. Update adds up unscaled time and fires the 5- and 10-minute events once
 * per run. The first instance persists across scenes and later copies destroy themselves.
 */
using UnityEngine;
using System.Collections;

public class Analytics : MonoBehaviour
{
	public static Analytics instance;

	private string privateCode = "YOUR_LEADERBOARD_PRIVATE_CODE";
	private string publicCode = "YOUR_LEADERBOARD_PUBLIC_CODE";
	[SerializeField] private string webURL = "http://dreamlo.com/lb/";

	float timer;
	bool mins5bool;
	bool mins10bool;

	#region Awake

	void Awake()
	{
		if(instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}

		mins5bool = false;
		mins10bool = false;
	}

	#endregion

	#region Update

	void Update()
	{
		// Unscaled, so the timer keeps counting while Time.timeScale is lowered or zero.
		timer += Time.unscaledDeltaTime;

		// 5 mins
		if(timer >= 300.0f && !mins5bool)
		{
			// Setting the flag first makes each milestone fire once per run (300 s is 5 minutes,
			// 600 s is 10).
			mins5bool = true;
			UpdateEvent("Mins5");
		}

		// 10 mins
		if(timer >= 600.0f && !mins10bool)
		{
			mins10bool = true;
			UpdateEvent("Mins10");
		}
	}

	#endregion

	#region Start
	void Start()
	{
		SaveManager.Instance.state.count += 1;
		SaveManager.Instance.UpdateState();

		UpdateAppStarted();
	}
	#endregion
	
	#region Get Event Details
	
	public void UpdateAppStarted()
	{
		// The launch number is part of the event name, so each launch number is its own counter:
		// the third launch reports AppStartedAndroid3.
		UpdateEvent("AppStartedAndroid" + SaveManager.Instance.state.count);	
	}

	#endregion

	#region Update Event Details

	public void UpdateEvent(string s)
	{
		UpdateData(s);
	}

	void UpdateData(string s)
	{
		StartCoroutine(DownloadData(s));
	}

	#endregion

	// ---------------------------------------------------------------------------

	#region Private Methods

	IEnumerator UploadData(string s ,int i)
	{
		// The event name and a trailing slash are URL-escaped together, and the new count is
		// appended after them.
		WWW www = new WWW(webURL +  privateCode + "/" + "add" + "/" + WWW.EscapeURL(s + "/") + (i));

		yield return www;
	}

	IEnumerator DownloadData(string s)
	{
		int i = 0;

		WWW www =new WWW(webURL + publicCode + "/" + "pipe-get" + "/" + s);

		yield return www;

		// An empty reply means the event has no stored value yet, so 1 is uploaded. Otherwise the
		// second pipe-separated field holds the count: a reply "x|4|..." uploads 5.
		if(www.text == string.Empty)
		{
			i++;
		}
		else
		{
			if(string.IsNullOrEmpty(www.error))
			{
				string[] temp = www.text.Split(char.Parse("|"));
				i = int.Parse(temp[1]);
				i++;
			}
		}
		
		// The upload starts only after the download has finished, because it needs the incremented
		// value.
		StartCoroutine(UploadData(s,i));
	}

	#endregion
}
