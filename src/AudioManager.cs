/*
 * Plays sound effects and fades the music in or out, skipping all of it when the saved sound
 * setting is off. Every effect goes through one shared AudioSource, and a new effect cuts off the
 * one already playing. The first instance persists across scenes and later copies destroy
 * themselves.
 */
using UnityEngine;
using System.Collections;

public class AudioManager : MonoBehaviour 
{
	public static AudioManager instance;

	public AudioSource music;
	public AudioSource sfxSource;
	public AudioClip coinCollect;
	public AudioClip lose;
	public AudioClip buttonClick;
	public AudioClip cool;
	public AudioSource slowMotion;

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
	}

	void Start () 
	{
		
	}

	public void PlayButtonClickSound()
	{
		if(!SaveManager.Instance.state.soundOn)
		{
			return;
		}

		PlaySfx(buttonClick, 0.5f);
	}

	public void PlayCoolSound()
	{
		PlaySfx(cool, 0.5f);
	}

	public void PlayCoinCollectSound()
	{
		PlaySfx(coinCollect, 0.5f);
	}

	public void PlayDieSound()
	{
		PlaySfx(lose, 1.0f);
	}
	
	public void PlaySlowMotionSound()
	{
		if(!SaveManager.Instance.state.soundOn)
		{
			return;
		}

		slowMotion.Play();
	}

	void PlaySfx(AudioClip audioClip, float vol)
	{
		if(!SaveManager.Instance.state.soundOn)
		{
			return;
		}

		// Stopping first means only one effect sounds at a time, since the new clip replaces the
		// old one on the same source.
		sfxSource.Stop();
		sfxSource.clip = audioClip;
		sfxSource.volume = vol;
		sfxSource.Play();
	}


	public void FadeInMusic()
	{
		// The null check lets this run before SaveManager exists, where reading state would throw.
		if(SaveManager.Instance == null)
		{
			return;
		}

		if(!SaveManager.Instance.state.soundOn)
		{
			return;
		}

		StartCoroutine(FadeInMusicCo());
	}

	public void FadeOutMusic()
	{
		if(!SaveManager.Instance.state.soundOn)
		{
			return;
		}

		StartCoroutine(FadeOutMusicCo());
	}

	IEnumerator FadeInMusicCo()
	{
		float timer = 0.0f;

		// The volume ramps linearly over 0.5 s of unscaled time, so after 0.25 s it is 0.5.
		// Unscaled time lets the fade work while the game is paused.
		while(timer < 0.5f)
		{
			timer += Time.unscaledDeltaTime;
			music.volume = timer / 0.5f;
			yield return null;
		}
	}

	IEnumerator FadeOutMusicCo()
	{
		float timer = 0.5f;

		// Mirrors the fade-in, starting at full volume and falling to zero over 0.5 s.
		while(timer > 0.0f)
		{
			timer -= Time.unscaledDeltaTime;
			music.volume = timer / 0.5f;
			yield return null;
		}
	}

	
}
