/*
 * Shows one step of the start countdown: ReadyControl.ReadyNum 1 to 4 selects sprite and sound, so
 * 1 shows "Ready_3" and 4 shows "Ready_Go". The sprite pulses to 1.2 and back, then grows toward 5
 * times its size while fading out, and the object is destroyed 0.7 s after it appears.
 */
using UnityEngine;
using System.Collections;

public class Ready : MonoBehaviour 
{
	private tk2dSprite ready;
	private string readyName;
	public AudioClip sound3, sound2, sound1, soundGo;
	private AudioClip sound;
	
	void Start ()
	{
		ready = GetComponent<tk2dSprite> ();
		switch (ReadyControl.ReadyNum)
		{
		case 1:
			readyName = "Ready_3";
			sound = sound3;
			break;
		case 2:
			readyName = "Ready_2";
			sound = sound2;
			break;
		case 3:
			readyName = "Ready_1";
			sound = sound1;
			break;
		case 4:
			readyName = "Ready_Go";
			sound = soundGo;
			break;
		}
		ready.SetSprite (readyName);
		StartCoroutine (ReadyAnimation ());
		// The clip plays only when sound is switched on in SoundManage.
		if (SoundManage.SoundOn)
		{
			tk2dUIAudioManager.Instance.Play (sound);
		}
	}
	
	/// <summary>
	/// Waits add up to 0.1 + 0.1 + 0.5 = 0.7 s before destroy, the same moment the 0.2 s delay plus
	/// 0.5 s fade in ColorChange ends.
	/// </summary>
	private IEnumerator ReadyAnimation ()
	{
		StartCoroutine(ColorChange ());
		iTween.ScaleTo (ready.gameObject, new Vector3 (1.2f, 1.2f, 1f), 0.2f);
		yield return new WaitForSeconds (0.1f);
		iTween.ScaleTo (ready.gameObject, new Vector3 (1f,1f,1f), 0.2f);
		yield return new WaitForSeconds (0.1f);
		iTween.ScaleTo (ready.gameObject, new Vector3 (5f, 5f, 1f), 1f);
		yield return new WaitForSeconds (0.5f);
		Destroy (ready.gameObject);
	}

	private IEnumerator ColorChange ()
	{
		yield return new WaitForSeconds (0.2f);
		float time = 0.5f;
		float beginTime = Time.time;
		Color startColor0 = new Color (ready.color.r, ready.color.g, ready.color.b, 1);
		Color lastColor0 = new Color (ready.color.r, ready.color.g, ready.color.b, 0);
		// Yielding any plain value waits one frame; alpha goes linearly from 1 to 0 over 0.5 s,
		// keeping the sprite's color.
		while (true) {
			yield return 1;
			float yTime = Time.time - beginTime;
			if (yTime > time)  {
				break;
			}
			float smoothval = yTime / time;
			ready.color = Color.Lerp (startColor0, lastColor0, smoothval);
		}
	}
}
