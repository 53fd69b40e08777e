/*
 * Plays the background music for each game phase and holds the global sound switch. Every music
 * change stops the source, sets the new clip and fades the volume from 0 to the current target
 * over 0.2 s after a 0.3 s delay, where the target is 1 with sound on and 0 with it off. The
 * static SoundOn is read by other scripts before they play effect clips.
 */
using UnityEngine;

public class SoundManage : MonoBehaviour
{
	public static bool SoundOn;
	public static bool ChangeMusic;
	public tk2dSprite soundSprite;
	public AudioSource BgMusic;
	public AudioClip Title, Ingame, Result;
	private int volumes = 1;
	
	void OnEnable ()
	{
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += GameOver;
		GameEventManager.GameInit += GameInit;
		GameEventManager.ToSelect += Select;
	}

	void OnDisable ()
	{
		GameEventManager.GameStart -= GameStart;
		GameEventManager.GameOver -= GameOver;
		GameEventManager.GameInit -= GameInit;
		GameEventManager.ToSelect -= Select;
	}

	void Start ()
	{
		SoundOn = true;
	}

	void Update ()
	{

	}

	private void transformBgSound (AudioClip clipName)
	{
		BgMusic.Stop();
		// With sound off the target volume is 0, so a new clip starts and stays silent.
		BgMusic.volume = 0;
		BgMusic.clip = clipName;
		BgMusic.Play();
		iTween.AudioTo (BgMusic.gameObject,iTween.Hash("volume", volumes,"time", 0.2f,"delay", 0.3f));
	}

	/// <summary>
	/// Switching off fades only a playing source to 0; switching on restarts the fade from 0 to 1.
	/// </summary>
	private void SoundSwitch ()
	{
		if (SoundOn)
		{
			SoundOn = false;
			volumes = 0;
			soundSprite.SetSprite ("sound_off");
			if (BgMusic.isPlaying)
			{
				iTween.AudioTo (BgMusic.gameObject,iTween.Hash("volume", volumes,"time", 0.1f,"delay", 0.1f));
			}
		}
		else
		{
			SoundOn = true;
			volumes = 1;
			soundSprite.SetSprite ("sound_on");
			BgMusic.volume = 0;
			iTween.AudioTo (BgMusic.gameObject,iTween.Hash("volume", volumes,"time", 0.2f,"delay", 0.3f));
		}
	}

	private void Select ()
	{
		if (!ChangeMusic)
		transformBgSound(Title);
	}
	
	private void GameInit ()
	{
		transformBgSound(Title);
	}

	/// <summary>
	/// Both calls run in the same frame, so the in-game clip is the one left playing.
	/// </summary>
	private void GameStart ()
	{
		transformBgSound (Title);
		transformBgSound (Ingame);
	}
	
	private void GameOver ()
	{
		transformBgSound (Result);
	}
}
