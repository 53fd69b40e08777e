/*
 * Moves between the title, level-select, level and end screens by activating one scene root at a
 * time, tracking the shown one in CurrentScene and the chosen level in the static LevelSceneNum, 1
 * to 11. Transitions fade the camera, start Recycle so spawned icons and badges destroy
 * themselves, wait briefly, swap the active roots and fire a GameEventManager event that the
 * timer, sound and data scripts react to. Restart and exit actions from a level run only while
 * TimeControl.isStart is true.
 */
using UnityEngine;
using System.Collections;

public class SceneControl : MonoBehaviour
{
	public AudioClip SoundStart;
	public GameObject level_1, level_2, level_3, level_4, level_5;
	public GameObject level_6, level_7, level_8, level_9, level_10, level_11;
	public GameObject titleScene, endScene, chooseScene;

	public static int LevelSceneNum;
	private string LevelSceneStr;
	private GameObject CurrentScene;
	public static bool recycle;

	void Awake ()
	{
		// Clears every saved score, unlock flag and total on each load, so progress starts empty
		// at each launch.
		PlayerPrefs.DeleteAll ();
		iTween.CameraFadeAdd ();
	}

	void OnEnable ()
	{
		GameEventManager.Select += LevelSelect;
		GameEventManager.GameOver += GameOver;
	}
	void OnDisable ()
	{
		GameEventManager.Select -= LevelSelect;
		GameEventManager.GameOver -= GameOver;
	}

	
	void Start ()
	{
		iTween.CameraFadeFrom (0.6f, 0.6f);
		CurrentScene = titleScene;
		CurrentScene.SetActive(true);
		GameEventManager.TriggerGameInit ();
	}

	void Update ()
	{
		// GetKey is true for every frame the key is held.
		if (Input.GetKey (KeyCode.Escape))
		{
			Application.Quit ();
		}
	}
	
	private void StartButton ()
	{
		if (SoundManage.SoundOn)
		{
			tk2dUIAudioManager.Instance.Play (SoundStart);
		}
		// SoundManage.Select skips changing music while ChangeMusic is true, so the flag is raised
		// only around the switch to the selection screen.
		SoundManage.ChangeMusic = true;
		ToChooseTransformScene ();
		SoundManage.ChangeMusic = false;
	}
	
	/// <summary>
	/// Codes: 0 title, 1 to 11 the matching level, 12 end screen, 13 selection; any other value
	/// returns null.
	/// </summary>
	private GameObject GetScene (int SceneLevel)
	{
		GameObject tempGameObj = null;
		switch (SceneLevel)
		{
		case 0: 
			tempGameObj = titleScene;
			break;
		case 1:
			tempGameObj = level_1;
			break;
		case 2:
			tempGameObj = level_2;
			break;
		case 3:
			tempGameObj = level_3;
			break;
		case 4:
			tempGameObj = level_4;
			break;
		case 5:
			tempGameObj = level_5;
			break;
		case 6:
			tempGameObj = level_6;
			break;
		case 7:
			tempGameObj = level_7;
			break;
		case 8:
			tempGameObj = level_8;
			break;
		case 9:
			tempGameObj = level_9;
			break;
		case 10:
			tempGameObj = level_10;
			break;
		case 11:
			tempGameObj = level_11;
			break;
		case 12:
			tempGameObj = endScene;
			break;
		case 13:
			tempGameObj = chooseScene;
			break;
		default:
			break;
		}
		return tempGameObj;
	}
	
	private IEnumerator RestartButton ()
	{
		if (TimeControl.isStart)
		{
			iTween.CameraFadeFrom (0.6f, 0.6f);
			StartCoroutine (Recycle ());
			if (TimeControl.instance.SoundTimer.isPlaying)
			{
				TimeControl.instance.SoundTimer.Stop ();
			}
			// The short wait lets spawned objects see recycle in their Update and destroy
			// themselves before the new game starts.
			yield return new WaitForSeconds(0.01f);
			GameEventManager.TriggerGameStart ();
		}
	}

	private IEnumerator ExitButton ()
	{
		if (TimeControl.isStart)
		{
			iTween.CameraFadeFrom (0.6f, 0.6f);
			StartCoroutine (Recycle ());
			TimeControl.isStart = false;
			if (TimeControl.instance.SoundTimer.isPlaying)
			{
				TimeControl.instance.SoundTimer.Stop ();
			}
			yield return new WaitForSeconds (0.01f);
			CurrentScene.SetActive (false);
			CurrentScene = chooseScene;
			CurrentScene.SetActive(true);
			GameEventManager.TriggerGameToSelect ();
		}
	}

	private IEnumerator LevelToSelectButton ()
	{
		if (TimeControl.isStart)
		{
			iTween.CameraFadeFrom (0.6f, 0.6f);
			StartCoroutine (Recycle ());
			TimeControl.isStart = false;
			if (TimeControl.instance.SoundTimer.isPlaying)
			{
				TimeControl.instance.SoundTimer.Stop ();
			}
			yield return new WaitForSeconds (0.01f);
			CurrentScene.SetActive (false);
			CurrentScene = chooseScene;
			CurrentScene.SetActive(true);
			GameEventManager.TriggerGameToSelect ();
		}
	}
	
	private void ToChooseTransformScene ()
	{
		iTween.CameraFadeFrom (0.6f, 0.6f);
		GameEventManager.TriggerGameToSelect ();
		CurrentScene.SetActive (false);
		CurrentScene = chooseScene;
		CurrentScene.SetActive(true);
	}
	
	private IEnumerator ChooseToLevelTransformScene ()
	{
		iTween.CameraFadeFrom (0.6f, 0.6f);
		StartCoroutine (Recycle ());
		yield return new WaitForSeconds (0.01f);
		// LevelSceneNum is read here, so it must already hold the chosen level when the Select
		// event fires.
		GameObject tempGameObj = GetScene (LevelSceneNum);
		tempGameObj.SetActive (true);
		GameEventManager.TriggerGameStart ();
		// The previous scene stays active for 0.1 s behind the newly started level before it is
		// hidden.
		yield return new WaitForSeconds (0.1f);
		CurrentScene.SetActive (false);
		CurrentScene = tempGameObj;
	}
	
	private IEnumerator LevelToEndTransformScene ()
	{
		yield return new WaitForSeconds (0.1f);//etc wait for some time do other things
		endScene.SetActive (true);
	}
	
	private IEnumerator EndToRestartTransformScene ()
	{
		iTween.CameraFadeFrom (0.6f, 0.6f);
		StartCoroutine (Recycle ());
		Debug.Log ("Restart");
		endScene.SetActive (false);
		yield return new WaitForSeconds (0.1f);
		GameEventManager.TriggerGameStart ();
	}
	
	private IEnumerator EndToSelectTransformScene ()
	{
		iTween.CameraFadeFrom (0.6f, 0.6f);
		StartCoroutine (Recycle ());
		yield return new WaitForSeconds (0.01f);
		endScene.SetActive (false);
		CurrentScene.SetActive (false);
		CurrentScene = chooseScene;
		CurrentScene.SetActive (true);
		GameEventManager.TriggerGameToSelect ();
	}

	private IEnumerator EndToNextTransformScene ()
	{
		// Level 11 has no next level, so this branch returns to selection instead.
		if (LevelSceneNum == 11)
		{
			iTween.CameraFadeFrom (0.6f, 0.6f);
			StartCoroutine (Recycle ());
			yield return new WaitForSeconds (0.01f);
			CurrentScene.SetActive (false);
			endScene.SetActive (false);
			CurrentScene = chooseScene;
			yield return new WaitForSeconds (0.1f);
			CurrentScene.SetActive (true);
			GameEventManager.TriggerGameToSelect ();
		}
		else if (DataControl.gamedata [LevelSceneNum].Unlocked)
		{
			iTween.CameraFadeFrom (0.6f, 0.6f);
			StartCoroutine (Recycle ());
			yield return new WaitForSeconds (0.01f);
			CurrentScene.SetActive (false);
			endScene.SetActive (false);
			// gamedata[LevelSceneNum] is the level after the current one: after level 4 it checks
			// slot 4, which is level 5, and the pre-increment then loads level 5's scene.
			CurrentScene = GetScene (++LevelSceneNum);
			yield return new WaitForSeconds (0.2f);
			CurrentScene.SetActive (true);
			GameEventManager.TriggerGameStart ();
		}
		else
		{
			// When the next level is still locked, the goal hint pulses and the scene does not
			// change.
			iTween.ScaleTo (TimeControl.instance.Hint2, new Vector3 (1.2f, 1.2f, 1f), 0.2f);
			yield return new WaitForSeconds (0.1f);
			iTween.ScaleTo (TimeControl.instance.Hint2, new Vector3 (1f, 1f, 1f), 0.2f);
		}
	}

	/// <summary>
	/// WaitForSeconds resumes no earlier than the next frame, so every active object's Update runs
	/// at least once while recycle is true.
	/// </summary>
	private IEnumerator Recycle ()
	{
		recycle = true;
		yield return new WaitForSeconds (0.01f);
		recycle = false;
	}

	private void LevelSelect ()
	{
		StartCoroutine (ChooseToLevelTransformScene ());
	}
	
	private void GameOver ()
	{
		StartCoroutine (LevelToEndTransformScene ());
	}
}
